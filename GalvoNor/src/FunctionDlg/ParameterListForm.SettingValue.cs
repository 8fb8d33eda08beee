/*
 * Edits one parameter's setting value through a text box laid over the row of a parameter table,
 * and loads parameter values from an opened file. The box learns its bounds and number type from
 * the owner's range string, filters keystrokes, and is validated on commit; a good value is
 * written into settingValues, its row turns red and its changed flag is set. The show and select
 * methods both place the box from the row index, row height, scroll offset and header height,
 * clipping the panel or scrolling the table so the row stays visible. File values pass the same
 * kind of range check into tempSettingValues, falling back to initial values and logging message
 * codes. Other helpers build a hex quick-reference text, restore row colors after initial values
 * are refreshed, and read the servo state from the DSP.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Text;

namespace GalvoNor.FunctionDlg
{
	/// <summary>
	/// ParameterListForm 的摘要描述。
	/// </summary>
	internal partial class ParameterListForm : FunctionForm
	{
		/* ----- begin for PC/DSP communication ----- */
		private delegate bool ParameterCommunicationDelegate(CommunicationType type, out int _pa42); // 取得數值設定的代理人定義
		private enum CommunicationType {None, ReadAllParameter, WriteChangedParameter, WriteAllParameter, RefreshInitialValue, CompareParameter}
		/* ----- end for PC/DSP communication ----- */
		/* ----- begin for enum using ----- */
		private enum NumericalType {Decimalism, Hexadecimal}		// 數值的型態
		/* ----- end for enum using ----- */
		/* ----- begin for private variable ----- */
		private struct Parameter
		{
			private int group;		// 參數群組號碼
			private int number;		// 參數號碼
			public int Group		// 參數群組號碼
			{
				get {return group;}
				set {group = value;}
			}
			public int Number		// 參數號碼
			{
				get {return number;}
				set {number = value;}
			}
			public Parameter(int _group, int _number)
			{
				group = _group;
				number = _number;
			}
		}
		/* ----- end for private variable ----- */
		/* ----- SetValueTextBox the begin ----- */
		private class SetValueTextBox : TextBox
		{
			#region 事件宣告
			public event EventHandler ParameterChanged; // 參數改變時的事件
			#endregion
			/// <summary>
			/// (-1, -1) is the empty state: AssignParameter, OnKeyPress and ValidataSettingValue
			/// all test Group against -1.
			/// </summary>
			private Parameter parameter = new Parameter(-1, -1);	// 指定的參數
			private ParameterListForm owner;		// 擁有者
			private int parameterIndex;				// 參數的排列號碼
			private NumericalType numericalType;	// 數值型態
			/// <summary>
			/// Hex bounds are kept digit by digit, because hex values are checked one position at a
			/// time, not as whole numbers.
			/// </summary>
			private char[] chMinValues = new char[4];		// 最小十六進位數
			private char[] chMaxValues = new char[4];		// 最大十六進位數
			private long minValue;					// 最小值
			private long maxValue;					// 最大值
			/// <summary>
			/// Set only for decimal ranges, from a leading minus sign in the range string.
			/// </summary>
			private bool canNagative;				// 可以是負數
		 
			#region 屬性宣告
			public bool AssignParameter		// 傳回產生的參數
			{
				get {return parameter.Group != -1;}
			}
			public Parameter Parameter						// 指定的參數
			{
				get {return parameter;}
				set
				{ 
					// A negative group or number clears both fields to the empty state instead of
					// throwing.
					if(value.Group < 0 || value.Number < 0)
					{
						value.Group = -1;
						value.Number = -1;
					}
					else if(value.Group >= 8)
					{
						throw(new Exception("SetValueTextBox的Parameter屬性的Group不能大於或等於" + 8));
					}
					else if(value.Group != -1 && value.Number >= owner.ParameterNumbers[value.Group])
					{
						throw(new Exception("SetValueTextBox的Parameter屬性的Number不能大於或等於指定參數群組的參數的個數(" + owner.ParameterNumbers[value.Group] + ")"));
					}
					// Setting the same group and number again changes nothing: Text is not
					// reloaded and ParameterChanged is not raised, so typed edits survive.
					if(value.Group != parameter.Group || value.Number != parameter.Number)	// 有必要更新時
					{
						parameter = value;
						if(parameter.Group >= 0)	// 有參數時
						{
							string range = owner.Ranges[parameter.Group][parameter.Number];
							// The range is "min-max", with a trailing 'h' for hex. The search
							// starts at index 1 so a negative minimum's sign is not taken as the
							// separator: "-100-200" gives ptr 4, min "-100", max "200".
							int ptr = range.IndexOf('-', 1);
							string strMinValue = range.Substring(0, ptr);
							char cType = range[range.Length - 1];
							if(cType == 'h')	// 十六進位數值
							{
								numericalType = NumericalType.Hexadecimal;		// 十六進位數值
								this.MaxLength = 4;
								// The extra -1 drops the trailing 'h': "0000-FFFFh" gives max
								// "FFFF". Both bounds need at least four characters or the copy
								// loop throws.
								string strMaxValue = range.Substring(ptr + 1, range.Length - (ptr + 1 + 1));
								for(int i=0; i<4; i++)
								{
									chMinValues[i] = strMinValue[i];
									chMaxValues[i] = strMaxValue[i];
								}
							}
							else				// 十進位數值
							{
								numericalType = NumericalType.Decimalism;
								this.MaxLength = 10;
								string strMaxValue = range.Substring(ptr + 1, range.Length - (ptr + 1));
								// long.Parse throws if a bound in the range string is not a
								// number.
								minValue = long.Parse(strMinValue);
								maxValue = long.Parse(strMaxValue);
								if(range[0] == '-')
								{
									canNagative = true;
								}
								else
								{
									canNagative = false;
								}
							}
							this.Text = owner.settingValues[parameter.Group][parameter.Number];
						}
						else						// 沒有參數時
						{
							this.Text = "";
						}
						// Raised after Text is reloaded, so handlers see the new parameter's
						// value.
						if(ParameterChanged != null)
						{
							ParameterChanged(this, EventArgs.Empty);
						}
					}
				}
			}
			public int ParameterIndex		// 參數的排列號碼
			{
				get {return parameterIndex;}
				set {parameterIndex = value;}
			}
			public NumericalType ParameterType
			{
				get {return numericalType;}
			}
			#endregion

			public SetValueTextBox(ParameterListForm _owner)
			{
				owner = _owner;
				// Typed hex letters show in upper case, although the key filter accepts both
				// cases.
				this.CharacterCasing = CharacterCasing.Upper;
				this.TextAlign = HorizontalAlignment.Right;
			}

			/// <summary>
			/// Returning keeps the keystroke, and falling through to the end swallows it. Backspace
			/// and digits always pass. '-' passes only for decimal ranges that allow negatives, and
			/// its position is left to the parse at validation. a-f and A-F pass only for hex.
			/// </summary>
			protected override void OnKeyPress(KeyPressEventArgs e)		// KeyPress 事件的處理函式
			{
				base.OnKeyPress (e);

				// With no parameter assigned, no key is filtered.
				if(parameter.Group == -1)		// Empty
				{
					return;
				}
				else if(e.KeyChar == 0x08)		// BackSpace
				{
					return;
				}
				else if(e.KeyChar >= '0' && e.KeyChar <= '9')	// 0 ~ 9
				{
					return;
				}
				else
				{
					switch(numericalType)
					{
						case NumericalType.Decimalism:
							if(canNagative && e.KeyChar =='-')			// -
							{
								return;
							}
							break;
						case NumericalType.Hexadecimal:
							if((e.KeyChar >= 'a' && e.KeyChar <= 'f') ||
								(e.KeyChar >= 'A' && e.KeyChar <= 'F'))	// a ~ f || A ~ F
							{
								return;
							}
							break;
					}
				}
				// Any other character, control keys included, is suppressed here.
				e.Handled = true;
			}
			/// <summary>
			/// Returns true with an empty message when no parameter is assigned. A blank box
			/// restores the stored value and also counts as valid.
			/// </summary>
			public bool ValidataSettingValue(out string errorMsg)
			{
				errorMsg = "";
				if(parameter.Group == -1)		// Empty
				{
					return true;
				}
				else if(this.Text == "")		// Text empty
				{
					this.Text = owner.settingValues[parameter.Group][parameter.Number];
					return true;
				}
				else
				{
					switch(numericalType)
					{
						case NumericalType.Decimalism:
						{
							long longv;
							if(long.TryParse(this.Text, out longv))
							{
								// The text is rewritten in canonical form before the range check,
								// so "007" becomes "7" even if the check then fails. The bounds
								// are inclusive.
								this.Text = longv.ToString();
								if(longv < minValue || longv > maxValue)
								{
									errorMsg = GlobalVariable.MessageString[18];
									return false;
								}
							}
							else
							{
								errorMsg = GlobalVariable.MessageString[46];
								return false;
							}
							break;
						}
						case NumericalType.Hexadecimal:
						{
							if(this.Text.Length != 4)
							{
								errorMsg = GlobalVariable.MessageString[19];
								return false;
							}
							else
							{
								// Hex needs exactly four characters. Each digit must lie between
								// the bound digits at the same position: with bounds 0000 and
								// 0F1F, 0A10 passes but 0A20 fails at the third digit.
								this.Text = this.Text.ToUpperInvariant();
								for(int i=0; i<4; i++)
								{
									if(this.Text[i] < chMinValues[i] || this.Text[i] > chMaxValues[i])
									{
										errorMsg = GlobalVariable.MessageString[18];
										return false;
									}
								}
							}
							break;
						}
					}
				}
				return true;
			}
		}
		/* ----- SetValueTextBox the end ----- */

		#region 顯示或隱藏設定數值欄位
		private void ShowSettingValueTextBox(Point scrollPos)
		{
			// Row top in table coordinates: index 3, row height 20, scroll Y -40 and header 24
			// give y = 60 - 40 + 24 = 44.
			int y = settingValueTextBox.ParameterIndex * excelTable1.RowStyles.Height + scrollPos.Y + excelTable1.HeaderStyles.Height;
			// The editor is hidden when its bottom is at or above the header edge, or its top is
			// at or below the client bottom.
			if(y + settingValueTextBox.Height <= excelTable1.HeaderStyles.Height || 
				y >= excelTable1.ClientSize.Height)	// 上端或下端欄位超出顯示範圍
			{
				settingValuePanel.Visible = false;
			}
			else					// 欄位出現在顯示範圍內
			{
				// The row is partly under the header. The panel starts at the header edge, shrinks
				// by the hidden part, and shifts the box up inside itself. With y 14 and header
				// 24, the offset is 10, so Top is -10 and the panel is 10 shorter.
				if(y < excelTable1.HeaderStyles.Height)	// 上端欄位超出顯示範圍
				{
					int offset = excelTable1.HeaderStyles.Height - y;
					settingValuePanel.Top = excelTable1.HeaderStyles.Height;
					settingValuePanel.Height = settingValueTextBox.Height - offset;
					settingValueTextBox.Top = -offset;
				}
				else					// 下端欄位超出顯示範圍或全部都在顯示範圍內
				{
					settingValuePanel.Top = y;
					settingValuePanel.Height = settingValueTextBox.Height;
					settingValueTextBox.Top = 0;
				}
				settingValuePanel.Visible = true;
			}
			// Writing a single parameter is allowed only while the Online setting is true, checked
			// each time the editor is shown.
			btnWriteSingleParameter.Enabled = Properties.Settings.Default.Online;
		}
		#endregion

		/// <summary>
		/// Brings the editor fully into view, scrolling the table if needed, then focuses it.
		/// Decimal text is fully selected so typing replaces it, and hex puts the caret at the end.
		/// </summary>
		private void SelectSettingValueTextBox()	// 選取設定數值欄位
		{
			// 根據顯示與否來控制設定數值欄位
            Point scrollPos = excelTable1.ScrollPosition;
			if(settingValuePanel.Visible)							// 欄位有顯示
			{
				// A panel shorter than the box means ShowSettingValueTextBox clipped it under the
				// header. Full height is restored and the table scrolls back by the clipped
				// amount.
				if(settingValuePanel.Height < settingValueTextBox.Height)	// 出現捲軸時
				{
					int offset = settingValueTextBox.Height - settingValuePanel.Height;
					settingValuePanel.Height = settingValueTextBox.Height;
					settingValueTextBox.Location = new Point(0, 0);
					excelTable1.ScrollPosition = new Point(-scrollPos.X, -scrollPos.Y - offset);
				}
				else													// 沒出現捲軸時
				{
					int y = settingValueTextBox.ParameterIndex * excelTable1.RowStyles.Height + scrollPos.Y + excelTable1.HeaderStyles.Height;
					if(y + excelTable1.RowStyles.Height > excelTable1.ClientSize.Height)
					{
						// The row's bottom passes the client bottom. The table scrolls by that
						// overflow and the panel moves up the same amount to stay on its row.
						int offset = y + excelTable1.RowStyles.Height - excelTable1.ClientSize.Height;
						excelTable1.ScrollPosition = new Point(-scrollPos.X, -scrollPos.Y + offset);
						settingValuePanel.Top -= offset;
					}
				}
			}
			else													// 欄位不顯示
			{
				settingValuePanel.Height = settingValueTextBox.Height;
				settingValueTextBox.Location = new Point(0, 0);
				int y = settingValueTextBox.ParameterIndex * excelTable1.RowStyles.Height + scrollPos.Y + excelTable1.HeaderStyles.Height;
				// A hidden editor whose row lies above the visible area is scrolled to sit just
				// under the header.
				if(y < excelTable1.HeaderStyles.Height)				// 欄位已部份超過可看範圍
				{
					excelTable1.ScrollPosition = new Point(-scrollPos.X, -scrollPos.Y - (excelTable1.HeaderStyles.Height - y));
					settingValuePanel.Top = excelTable1.HeaderStyles.Height;
				}
				else												// 欄位在可看範圍內
				{
					// Otherwise the row is scrolled to the last full row slot, and the panel is
					// placed there.
					int bottomStayY = excelTable1.ClientSize.Height - excelTable1.RowStyles.Height;
					excelTable1.ScrollPosition = new Point(-scrollPos.X, -scrollPos.Y + (y - bottomStayY));
					settingValuePanel.Top = bottomStayY;
				}
				settingValuePanel.Visible = true;
			}
			settingValueTextBox.Focus();
			if(settingValueTextBox.ParameterType == NumericalType.Decimalism)
			{
				settingValueTextBox.SelectionStart = 0;
				settingValueTextBox.SelectionLength = settingValueTextBox.TextLength;
			}
			else
			{
				settingValueTextBox.SelectionStart = settingValueTextBox.TextLength;
			}
		}

		/// <summary>
		/// The editor is hidden only after a successful check. On failure a warning is shown and
		/// the editor is reselected with the rejected text still in it. Returns the check result.
		/// </summary>
		private bool ValidataSettingValue()			// 驗證設定數值
		{
			string strMsg;
			bool bRet;
			if(bRet = settingValueTextBox.ValidataSettingValue(out strMsg))	// 驗證成功
			{
				if(settingValues[settingValueTextBox.Parameter.Group][settingValueTextBox.Parameter.Number] != settingValueTextBox.Text)	// 設定數值改變
				{
					settingValues[settingValueTextBox.Parameter.Group][settingValueTextBox.Parameter.Number] = settingValueTextBox.Text;	// 記錄設定資料
					// Column 5 shows the current value. Red marks a changed value, and
					// ProcessAfterRefreshInitialValue relies on that color.
					SDAControl.ExcelTable.ExcelTableItem.ExcelTableSubItem subitem = excelTable1.Items[settingValueTextBox.ParameterIndex].SubItems[5];		// 目前顯示的數值
					subitem.UseVisualStyleForeColor = false;
					subitem.ForeColor = Color.Red;
					subitem.Text = settingValueTextBox.Text;
					parameterChangedFlags[settingValueTextBox.Parameter.Group][settingValueTextBox.Parameter.Number] = true;
				}
				HideSettingValueTextBox();
			}
			else		// 驗證失敗
			{
				MessageBox.Show(this, strMsg, GlobalVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				SelectSettingValueTextBox();
			}
			return bRet;
		}
		
		/// <summary>
		/// Only an assigned hex parameter gets a quick reference. It is shown only when the check
		/// box is on and the editor panel is visible.
		/// </summary>
		private void UpdateSmallHelper()				// 更新快速參考
		{
			if(!settingValueTextBox.AssignParameter || settingValueTextBox.ParameterType == NumericalType.Decimalism)
			{
				smallHelper.Message = "";
				smallHelper.Visible = false;
			}
			else
			{
				StringBuilder strValue = new StringBuilder(256);
				StringBuilder strHelper = new StringBuilder();
				strHelper.Append(ParameterGroupSymbols[settingValueTextBox.Parameter.Group] + "-" + (settingValueTextBox.Parameter.Number+1).ToString("D2") + Environment.NewLine);
				strHelper.Append(strInitialValue + ": 0x" + InitialValues[settingValueTextBox.Parameter.Group][settingValueTextBox.Parameter.Number] + Environment.NewLine);
				// Keys are numbered from 0. For group symbol S and Number 4 they read
				// HelperS-05_0, HelperS-05_1 and so on, until the lookup returns false.
				string strKey = "Helper" + ParameterGroupSymbols[settingValueTextBox.Parameter.Group] + "-" + (settingValueTextBox.Parameter.Number+1).ToString("D2") + "_";
				for(int i=0; GlobalVariable.GetPrivateProfileString("ParameterHelper", strKey + i, "", strValue, strValue.Capacity, GlobalVariable.LanguageFilePath); ++i)
				{
					// A value of the literal two characters \n adds a blank line.
					if(strValue.ToString() == "\\n")
					{
						strHelper.Append(Environment.NewLine);
					}
					else
					{
						strHelper.Append(strValue.ToString() + Environment.NewLine);
					}
					strValue.Remove(0, strValue.Length);
				}
				smallHelper.Message = strHelper.ToString();
				smallHelper.Visible = ckSmallHelper.Checked && settingValuePanel.Visible;
			}
		}
		
		/// <summary>
		/// Returns false only on a format error, and then leaves tempSettingValues unwritten. An
		/// out-of-range value is replaced by the initial value, logged with code 8, and still
		/// returns true.
		/// </summary>
		private bool SettingValueFromOpenParameterFile(int groupIndex, int number, string strPrRange, string strVal)
		{ // 從開啟檔案讀入參數設定數值
			int val;
			if(strPrRange[strPrRange.Length - 1] == 'h')	// 十六進位數值
			{
				strVal = strVal.ToUpper();
				// After upper-casing, hex must be "0X" plus four hex digits: "0x1a2b" gives the
				// core "1A2B". Anything else logs code 6.
				if(strVal.Length != 6 || strVal[0] != '0' || strVal[1] != 'X')	// 數值格式錯誤
				{
					listOpenMsgCode.Add(0x0006);
					tbOpenFileMessage.AppendText(ParameterGroupSymbols[groupIndex] + '-' + (number+1).ToString("D2") + ": " + strHexFormatFalse + Environment.NewLine);
					return false;
				}
				string strCore = strVal.Substring(2, 4);
				for(int i=0; i<4; i++)
				{
					if(!((strCore[i] >= '0' && strCore[i] <= '9') || (strCore[i] >= 'A' && strCore[i] <= 'F')))
					{
						listOpenMsgCode.Add(0x0006);
						tbOpenFileMessage.AppendText(ParameterGroupSymbols[groupIndex] + '-' + (number+1).ToString("D2") + ": " + strHexFormatFalse + Environment.NewLine);
						return false;
					}
				}
				if(CheckParameterSetValueRange(strPrRange, strCore))	// 數值在參數設定範圍之內
				{
					tempSettingValues[groupIndex][number] = strCore;
				}
				else											// 數值超出參數設定範圍
				{
					tempSettingValues[groupIndex][number] = InitialValues[groupIndex][number];
					listOpenMsgCode.Add(0x0008);
					tbOpenFileMessage.AppendText(ParameterGroupSymbols[groupIndex] + '-' + (number+1).ToString("D2") + ": " + strParameterOverRange + " (0x" + strCore + " ==> 0x" + InitialValues[groupIndex][number] + ")" + Environment.NewLine);
				}
			}
			else if(int.TryParse(strVal, out val))		// 十進位數值
			{
				if(CheckParameterSetValueRange(strPrRange, val))		// 數值在參數設定範圍之內
				{
					// val.ToString() stores the canonical form, so "+05" is stored as "5".
					tempSettingValues[groupIndex][number] = val.ToString();
				}
				else											// 數值超出參數設定範圍
				{
					tempSettingValues[groupIndex][number] = InitialValues[groupIndex][number];
					listOpenMsgCode.Add(0x0008);
					tbOpenFileMessage.AppendText(ParameterGroupSymbols[groupIndex] + '-' + (number+1).ToString("D2") + ": " + strParameterOverRange + " (" + val + " ==> " + InitialValues[groupIndex][number] + ")" + Environment.NewLine);
				}
			}
			else										// 數值格式錯誤
			{
				// Text that is neither valid hex nor an int logs code 7.
				listOpenMsgCode.Add(0x0007);
				tbOpenFileMessage.AppendText(ParameterGroupSymbols[groupIndex] + '-' + (number+1).ToString("D2") + ": " + strDecFormatFalse + Environment.NewLine);
				return false;
			}
			return true;
		}

		#region 參數檔的範圍判斷
		/// <summary>
		/// Uses the same per-digit rule as the editor box. The trailing 'h' is stripped, and strVal
		/// must have at least four characters.
		/// </summary>
		private bool CheckParameterSetValueRange(string _strRange, string strVal)	// 參數檔是十六進位
		{
			int minusIndex = _strRange.IndexOf('-', 1);
			string _strMin = _strRange.Substring(0, minusIndex);
			string _strMax = _strRange.Substring(minusIndex + 1, _strRange.Length - (minusIndex+1+1));
			char[] minC = new char[4], maxC = new char[4];
			for(int i=0; i<4; i++)
			{
				minC[i] = _strMin[i];
				maxC[i] = _strMax[i];
			}
			for(int i=0; i<4; i++)
			{
				if(strVal[i] < minC[i] || strVal[i] > maxC[i])
				{
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Bounds are parsed as int here, so a bound outside the int range throws.
		/// </summary>
		private bool CheckParameterSetValueRange(string _strRange, int val)		// 參數檔是十進位
		{
			int minusIndex = _strRange.IndexOf('-', 1);
			string _strMin = _strRange.Substring(0, minusIndex);
			string _strMax = _strRange.Substring(minusIndex + 1, _strRange.Length - (minusIndex+1));
			int strMin = int.Parse(_strMin);
			int strMax = int.Parse(_strMax);
			if(val < strMin || val > strMax)
			{
				return false;
			}
			return true;
		}
		#endregion
		#region 更新初值後續的作業
		/// <summary>
		/// Runs only for the basic groups. parameters[i] must match table row i. Only value cells
		/// showing the default or red color are recolored: red if the changed flag is set, default
		/// otherwise.
		/// </summary>
		private void ProcessAfterRefreshInitialValue()					// 更新初值後續的作業
		{
			if(curParGroupIndex < basicParameterGroupNumber)			// 基本功能群組
			{
				Parameter[] parameters = GetParameterArray();
				for(int i=0; i<excelTable1.Items.Count; i++)
				{
					SDAControl.ExcelTable.ExcelTableItem.ExcelTableSubItem subitem = excelTable1.Items[i].SubItems[5];
					if(subitem.UseVisualStyleForeColor || subitem.ForeColor == Color.Red)
					{
						if(parameterChangedFlags[parameters[i].Group][parameters[i].Number])	// 數值被改變
						{
							subitem.UseVisualStyleForeColor = false;
							subitem.ForeColor = Color.Red;
						}
						else                                                                    // 數值沒被改變
						{
							subitem.UseVisualStyleForeColor = true;
						}
					}
				}
			}
		}
		#endregion
		/// <summary>
		/// Returns true only when the four bytes read are ASCII "0001", and false for "0000". Any
		/// other content or a failed read shows a warning and also returns false, so false means
		/// off or unknown. The errMsg field is overwritten.
		/// </summary>
		private bool Check_ServoOnStatus()					// 檢查 Servo On 狀態
		{
			byte[] buffer = new byte[4];
			if(Communication.DSPtoPC(0x0002, 0x0000, buffer, 0, 4, out errMsg))	// 讀取成功
			{
				if(buffer[0] == '0' && buffer[1] == '0' && buffer[2] == '0' && buffer[3] == '0')	// Servo OFF
				{
					return false;
				}
				else if(buffer[0] == '0' && buffer[1] == '0' && buffer[2] == '0' && buffer[3] == '1')	// Servo On
				{
					return true;
				}
				else
				{
					errMsg = GlobalVariable.MessageString[3] + errMsg;
					MessageBox.Show(this, errMsg, GlobalVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
			else
			{
				errMsg = GlobalVariable.MessageString[11] + errMsg;
				MessageBox.Show(this, errMsg, GlobalVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			return false;
		}

		#region FunctionForm mambers
		protected override string Help_Path
		{
			get 
			{ 
				return "servo_manual_parameter";
			}
		}
		#endregion

		/// <summary>
		/// Any wired control's click closes the popup managed by popManager.
		/// </summary>
		private void Control_Click(object sender, EventArgs e)	// 控制物件的 Click 事件
		{
			popManager.Hide();
		}
	}
}
