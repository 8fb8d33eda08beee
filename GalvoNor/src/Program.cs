/*
 * Starts the main window unless another process of the same executable is already running; in that
 * case, that process's main window is brought forward and this one exits.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace GalvoNor
{
    static class Program
    {
        [DllImport("user32.dll")]
        static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int flags);

        [DllImport("user32.dll")]
        private static extern bool IsIconic(IntPtr hWnd);

        [STAThread]
        static void Main()
        {
            Process current = Process.GetCurrentProcess();

            // Processes are matched by name first, then by full executable path, so a program with
            // the same name elsewhere does not block startup.
            foreach (Process process in Process.GetProcessesByName(current.ProcessName))
            {
                string fileName = null;
                try
                {
                    // fileName stays null for processes whose module cannot be read, so they never
                    // match.
                    fileName = process.MainModule.FileName;
                }
                catch (System.ComponentModel.Win32Exception)
                {
                    // 其他使用者、權限較高或位元數不同的行程: 無法讀取其主模組, 不是這個程式
                }
                catch (InvalidOperationException)
                {
                    // 行程已結束
                }

                if ((process.Id != current.Id) && (fileName == current.MainModule.FileName))
                {
                    IntPtr mainWindowHandle = process.MainWindowHandle;
                    // With no main window handle, the call still returns without starting a second
                    // instance.
                    if (mainWindowHandle != IntPtr.Zero)
                    {
                        if (IsIconic(mainWindowHandle))
                        {
                            // Only a minimized window gets the ShowWindow call before being
                            // brought to the foreground.
                            ShowWindow(mainWindowHandle, 9);
                        }

                        SetForegroundWindow(mainWindowHandle);
                    }

                    return;
                }
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
