/*
 * Demonstrates OscilloscopeScreen with two channels. A 50 ms WinForms timer feeds them a sine wave
 * and a square wave. The PropertyGrid on the right edits the screen object directly, so property
 * changes show at once. The buttons toggle Stop and the cursor, clear, save, open, and load a
 * language file from the Language folder beside the executable.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using Oscilloscope;

namespace OscilloscopeExample
{
    /// <summary>
    /// 示波器控制項的範例: 兩個通道由計時器送入數值, 可停止/開始、清除、顯示游標、儲存、讀取及切換語系
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new ExampleForm());
        }
    }

    class ExampleForm : Form
    {
        /// <summary>
        /// The same value is used as the timer interval in milliseconds and as screen.Sampling. The
        /// time t below assumes each tick is 50 ms apart.
        /// </summary>
        private const Int32 Sampling = 50;
        private OscilloscopeScreen screen = new OscilloscopeScreen();
        private Channel channel1 = new Channel();
        private Channel channel2 = new Channel();
        private PropertyGrid propertyGrid = new PropertyGrid();
        private Timer timer = new Timer();
        private Button buttonStop;
        private Int32 tick = 0;

        public ExampleForm()
        {
            Text = "OscilloscopeScreen 範例";
            ClientSize = new Size(1000, 560);
            channel1.Description = "通道1";
            channel2.Description = "通道2";
            channel2.SeriesStyle.SeriesLinePenProperty.PenColor = Color.Cyan;
            screen.ChannelCollection.Add(channel1);
            screen.ChannelCollection.Add(channel2);
            screen.Sampling = Sampling;
            screen.Dock = DockStyle.Fill;
            propertyGrid.Dock = DockStyle.Right;
            propertyGrid.Width = 300;
            propertyGrid.SelectedObject = screen;
            FlowLayoutPanel panel = new FlowLayoutPanel();
            panel.Dock = DockStyle.Top;
            panel.AutoSize = true;
            // The handler reads buttonStop, which is assigned when AddButton returns, before any
            // click can happen. The caption always names the next action.
            buttonStop = AddButton(panel, "停止", delegate { screen.Stop = !screen.Stop; buttonStop.Text = screen.Stop ? "開始" : "停止"; });
            AddButton(panel, "清除", delegate { screen.ClearScreen(); });
            AddButton(panel, "游標", delegate { screen.ShowCursor = !screen.ShowCursor; propertyGrid.Refresh(); });
            AddButton(panel, "儲存", delegate { screen.Save(); });
            AddButton(panel, "讀取", delegate { screen.Open(); });
            AddButton(panel, "中文", delegate { ChangeLanguage("zh-TW.ini"); });
            AddButton(panel, "English", delegate { ChangeLanguage("en-US.ini"); });
            Controls.Add(screen);
            Controls.Add(propertyGrid);
            Controls.Add(panel);
            // The screen is running before the timer starts. AddValue is called with bCompulsory
            // false, so values are kept only while a channel accepts data.
            screen.Stop = false;
            timer.Interval = Sampling;
            timer.Tick += delegate
            {
                // Time in seconds; for example, tick 10 gives 10 * 50 / 1000 = 0.5 s.
                Double t = tick++ * Sampling / 1000d;
                // A 2 s period sine with amplitude 30; at t = 0.5 the value is 30 * sin(π/2) = 30.
                channel1.AddValue(30 * Math.Sin(2 * Math.PI * t / 2), false);
                // A 0.8 s square wave. Sign gives +1 or −1, so the values are 5 or −25, and −10 at
                // exact zero crossings such as t = 0.
                channel2.AddValue(15 * Math.Sign(Math.Sin(2 * Math.PI * t / 0.8)) - 10, false);
            };
            timer.Start();
        }

        /// <summary>
        /// Appends the button to the flow panel in call order. It is returned so the Stop button's
        /// caption can be changed later.
        /// </summary>
        private Button AddButton(FlowLayoutPanel panel, String text, EventHandler click)
        {
            Button button = new Button();
            button.Text = text;
            button.Click += click;
            panel.Controls.Add(button);
            return button;
        }

        private void ChangeLanguage(String fileName)
        {
            // Passes the file and the "OscilloscopeScreen" application name to the screen. The
            // grid is then refreshed so it shows any renamed labels.
            screen.LanguageChanged(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Language", fileName), "OscilloscopeScreen");
            propertyGrid.Refresh();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Stops the timer so that no tick feeds the channels after the form has closed.
            timer.Stop();
            base.OnFormClosed(e);
        }
    }
}
