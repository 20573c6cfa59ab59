// Stand-in for the vendor's Abeo.Controls.Dialogs splash window shown while a program's main form is built.
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Abeo.Controls.Dialogs
{
    public static class SplashWindow
    {
        /// <summary>
        /// Shows a small borderless window with the title (and a running progress bar) while T is created,
        /// keeps it at least ms milliseconds in all, closes it and returns the new form.
        /// </summary>
        public static T CreateForm_<T>(Form owner, string title, bool showProgress = true, int ms = 1000) where T : Form, new()
        {
            var watch = Stopwatch.StartNew();
            using (var splash = new Form
            {
                FormBorderStyle = FormBorderStyle.None, StartPosition = FormStartPosition.CenterScreen, ShowInTaskbar = false,
                Size = new Size(420, 140), BackColor = SolarizedColorPalette.Base03, Text = title,
            })
            {
                splash.Controls.Add(new Label
                {
                    Text = title, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter,
                    ForeColor = Color.FromArgb(238, 232, 213), Font = new Font(FontFamily.GenericSansSerif, 16f),
                });
                if (showProgress) splash.Controls.Add(new ProgressBar { Dock = DockStyle.Bottom, Height = 8, Style = ProgressBarStyle.Marquee });
                splash.Show(owner);
                Application.DoEvents(); // lets the window map and paint before the form is built
                splash.Refresh();
                var form = new T();
                while (watch.ElapsedMilliseconds < ms) { Application.DoEvents(); Thread.Sleep(15); }
                splash.Close();
                return form;
            }
        }
    }
}
