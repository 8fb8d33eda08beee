/*
 * Shows a fixed-layout about dialog whose text the constructor fills in after the designer code
 * runs. The version label comes from the running assembly, and the user and company labels from
 * values under the current user's registry. A missing value leaves a label with only its prefix,
 * and a failure while reading is shown in a message box without stopping the dialog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;

namespace GalvoNor.FunctionDlg
{
	/// <summary>
	/// Summary description for About.
	/// </summary>
    public class AboutDlg : EUControl.BaseDialog
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is disposed only when Dispose is called with disposing true; the base
			// dialog's own cleanup runs in both cases.
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label labUserName;
        private System.Windows.Forms.Label labCompanyName;
        private System.Windows.Forms.Label labVersion;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label version;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.labUserName = new System.Windows.Forms.Label();
            this.labCompanyName = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.labVersion = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.version = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Enabled = false;
            this.btnCancel.Location = new System.Drawing.Point(12, 298);
            this.btnCancel.Visible = false;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(458, 179);
            // 
            // labUserName
            // 
            this.labUserName.AutoSize = true;
            this.labUserName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labUserName.Location = new System.Drawing.Point(202, 50);
            this.labUserName.Name = "labUserName";
            this.labUserName.Size = new System.Drawing.Size(89, 16);
            this.labUserName.TabIndex = 20;
            this.labUserName.Text = "User Name : ";
            // 
            // labCompanyName
            // 
            this.labCompanyName.AutoSize = true;
            this.labCompanyName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labCompanyName.Location = new System.Drawing.Point(202, 80);
            this.labCompanyName.Name = "labCompanyName";
            this.labCompanyName.Size = new System.Drawing.Size(121, 16);
            this.labCompanyName.TabIndex = 21;
            this.labCompanyName.Text = "Company Name : ";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::GalvoNor.Properties.Resources.SynoRel_PNG;
            this.pictureBox1.Location = new System.Drawing.Point(12, 37);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(184, 165);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 19;
            this.pictureBox1.TabStop = false;
            // 
            // labVersion
            // 
            this.labVersion.AutoSize = true;
            this.labVersion.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labVersion.Location = new System.Drawing.Point(202, 110);
            this.labVersion.Name = "labVersion";
            this.labVersion.Size = new System.Drawing.Size(68, 16);
            this.labVersion.TabIndex = 22;
            this.labVersion.Text = "Version : ";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(9, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(401, 16);
            this.label1.TabIndex = 22;
            this.label1.Text = "COPYRIGHT(C) 2012  Synorel Electric & Engineering Corporation";
            // 
            // version
            // 
            this.version.AutoSize = true;
            this.version.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.version.Location = new System.Drawing.Point(276, 110);
            this.version.Name = "version";
            this.version.Size = new System.Drawing.Size(41, 16);
            this.version.TabIndex = 22;
            this.version.Text = " 1.0.0";
            // 
            // AboutDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(534, 213);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.labUserName);
            this.Controls.Add(this.labCompanyName);
            this.Controls.Add(this.labVersion);
            this.Controls.Add(this.version);
            this.Name = "AboutDlg";
            this.Text = "關於 CalmeLor";
            this.Controls.SetChildIndex(this.version, 0);
            this.Controls.SetChildIndex(this.labVersion, 0);
            this.Controls.SetChildIndex(this.labCompanyName, 0);
            this.Controls.SetChildIndex(this.labUserName, 0);
            this.Controls.SetChildIndex(this.pictureBox1, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.btnOk, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        /// <summary>
        /// The base constructor receives the dialog name, the current language and the language
        /// file, and it runs before InitializeComponent sets up the layout below.
        /// </summary>
        public AboutDlg() 
            : base("AboutDlg", GlobalVariable.CurrentLanguage, GlobalVariable.LanguageFilePath)
		{
            //
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            #region 讀取註冊表
            Microsoft.Win32.RegistryKey registryKeyPath = Microsoft.Win32.Registry.CurrentUser;

            // Major.minor.build of the executing assembly replaces the designer's placeholder
            // text.
            version.Text = Assembly.GetExecutingAssembly().GetName().Version.ToString(3);

            if (registryKeyPath != null)
            {
                Microsoft.Win32.RegistryKey registryKey = null;
                try
                {
                    registryKey = registryKeyPath.OpenSubKey("Software\\Synorel Electric\\CalmeLor");

                    if (registryKey != null)
                    {
                        // A missing value comes back as null and formats as an empty string.
                        labUserName.Text = string.Format("User Name : {0}", registryKey.GetValue("UserName"));
                        labCompanyName.Text = string.Format("Company Name : {0}", registryKey.GetValue("CompanyName"));
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message, GlobalVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                finally
                {
                    // The finally block closes the subkey and the CurrentUser root whether or not
                    // reading succeeded.
                    if (registryKey != null)
                    {
                        registryKey.Close();
                    }

                    registryKeyPath.Close();
                }
            }

            #endregion
        }
	}
}
