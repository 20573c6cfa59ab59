/*
 * Starts the Windows Forms app: sets rendering defaults, installs the unhandled-exception handler
 * and registers the product name, then shows FormMain through a splash window and runs its message
 * loop.
 */
using Abeo.Controls.Dialogs;
using LotusAPI;
using System;
using System.Windows.Forms;

namespace WELDEFEN.App.PositionQC3D
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            AppUtils.RegisterUnhandledExceptionHandler();
            Registry.SetApplicationName(Application.ProductName);
            var f = SplashWindow.CreateForm_<FormMain>(null, Application.ProductName);
            EventLog.Info("Starting app.");
            Application.Run(f);
        }
    }
}
