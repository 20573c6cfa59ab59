using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LotusAPI;

namespace WELDEFEN.App.ValleNor.UI
{
    /// <summary>
    /// Shows one saved result folder: the screenshot and the result_XX.json of each scan position.
    /// </summary>
    public partial class FormResultView : Form
    {
        public FormResultView()
        {
            InitializeComponent();
        }

        public void SetResultPath(object path)
        {
            try
            {
                string dir = path?.ToString() ?? "";
                Text = dir;
                pictureBox.Image?.Dispose();
                pictureBox.Image = null;
                // Read through a copy so the file is not kept locked.
                if (File.Exists(dir + "/screenshot.png"))
                    using (var image = Image.FromFile(dir + "/screenshot.png")) pictureBox.Image = new Bitmap(image);
                tbResult.Text = string.Join(Environment.NewLine, Directory.GetFiles(dir, "result_*.json").OrderBy(x => x)
                    .Select(x => Path.GetFileName(x) + Environment.NewLine + File.ReadAllText(x)));
                tbResult.Select(0, 0);
            }
            catch (Exception ex) { Logger.Error(ex.Message); }
        }

        private void FormResultView_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The main form shows the same window again for the next result, so closing only hides it.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }
    }
}
