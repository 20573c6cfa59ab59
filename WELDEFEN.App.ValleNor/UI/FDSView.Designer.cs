namespace WELDEFEN.App.ValleNor.UI
{
    partial class FDSView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblTitle = new Abeo.Controls.FlatLabel();
            this.panelCommands = new System.Windows.Forms.FlowLayoutPanel();
            this.btRobot = new System.Windows.Forms.Button();
            this.btScanner = new System.Windows.Forms.Button();
            this.btSettings = new System.Windows.Forms.Button();
            this.btModels = new System.Windows.Forms.Button();
            this.CloudViewer = new LotusAPI.Controls.PointcloudViewer();
            this.PinmapView = new LotusAPI.HW.UI.IOPinmapView();
            this.panelCommands.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(600, 28);
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelCommands
            // 
            this.panelCommands.Controls.Add(this.btRobot);
            this.panelCommands.Controls.Add(this.btScanner);
            this.panelCommands.Controls.Add(this.btSettings);
            this.panelCommands.Controls.Add(this.btModels);
            this.panelCommands.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelCommands.Name = "panelCommands";
            this.panelCommands.Size = new System.Drawing.Size(600, 36);
            // 
            // btRobot
            // 
            this.btRobot.Name = "btRobot";
            this.btRobot.Size = new System.Drawing.Size(120, 30);
            this.btRobot.Text = "Robot";
            this.btRobot.Click += new System.EventHandler(this.btRobot_Click);
            // 
            // btScanner
            // 
            this.btScanner.Name = "btScanner";
            this.btScanner.Size = new System.Drawing.Size(120, 30);
            this.btScanner.Text = "Scanner";
            this.btScanner.Click += new System.EventHandler(this.btScanner_Click);
            // 
            // btSettings
            // 
            this.btSettings.Name = "btSettings";
            this.btSettings.Size = new System.Drawing.Size(120, 30);
            this.btSettings.Text = "FDS settings";
            this.btSettings.Click += new System.EventHandler(this.btSettings_Click);
            // 
            // btModels
            // 
            this.btModels.Name = "btModels";
            this.btModels.Size = new System.Drawing.Size(120, 30);
            this.btModels.Text = "Models";
            this.btModels.Click += new System.EventHandler(this.btModels_Click);
            // 
            // CloudViewer
            // 
            this.CloudViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CloudViewer.Name = "CloudViewer";
            // 
            // PinmapView
            // 
            this.PinmapView.Dock = System.Windows.Forms.DockStyle.Right;
            this.PinmapView.Name = "PinmapView";
            this.PinmapView.Size = new System.Drawing.Size(240, 400);
            // 
            // FDSView
            // 
            this.Controls.Add(this.CloudViewer);
            this.Controls.Add(this.PinmapView);
            this.Controls.Add(this.panelCommands);
            this.Controls.Add(this.lblTitle);
            this.Name = "FDSView";
            this.Size = new System.Drawing.Size(600, 500);
            this.panelCommands.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private Abeo.Controls.FlatLabel lblTitle;
        private System.Windows.Forms.FlowLayoutPanel panelCommands;
        private System.Windows.Forms.Button btRobot;
        private System.Windows.Forms.Button btScanner;
        private System.Windows.Forms.Button btSettings;
        private System.Windows.Forms.Button btModels;
        private LotusAPI.Controls.PointcloudViewer CloudViewer;
        private LotusAPI.HW.UI.IOPinmapView PinmapView;
    }
}
