/*
 * Program is the entry point: it points logging at the log folder, refuses to start a second
 * instance, registers the unhandled exception handler, records the start, sets the registry
 * application name, and runs FormMain, which it creates through a splash window.
 */
using System;
using System.Windows.Forms;
using LotusAPI;
using Abeo.Controls;
using Abeo.Controls.Dialogs;

namespace WELDEFEN.App.ValleNor
{
    static class Program
    {
        /// <summary>
        /// 해당 응용 프로그램의 주 진입점입니다.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Log files go to the folder FormMain's log file watcher watches.
            Logger.LogDirectory = Global.LogDir;
            // This check runs before any other setup, so a second instance only shows a message
            // and exits.
            if (ThreadUtils.IsAppRunning())
            {
                DialogUtils.ShowErrMsg("App is running!");
                return;
            }
            AppUtils.RegisterUnhandledExceptionHandler();
            EventLog.Info("Starting app", 0);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            LotusAPI.Registry.SetApplicationName("WELDEFEN\\App\\ValleNor");
            // The main form is created through a splash window and then runs as the application's
            // message loop.
            var form = SplashWindow.CreateForm_<FormMain>(null, "WELDEFEN.App.FDS", true, 2000);

            Application.Run(form);
        }
    }
}
