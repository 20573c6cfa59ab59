namespace WELDEFEN.App.PositionQC3D
{
    partial class FormMain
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
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.flatTitlePanel1 = new Abeo.Controls.ZeroCode.FlatTitlePanel();
            this.flatFormButtonsHorizontal1 = new Abeo.Controls.ZeroCode.FlatFormButtonsHorizontal();
            this.btDatabase = new Abeo.Controls.FlatExclusiveCheckedButton();
            this.btDashboard = new Abeo.Controls.FlatExclusiveCheckedButton();
            this.btCpk = new Abeo.Controls.FlatExclusiveCheckedButton();
            this.btModels = new Abeo.Controls.FlatExclusiveCheckedButton();
            this.btSETTINGS = new Abeo.Controls.FlatExclusiveCheckedButton();
            this.btLOG = new Abeo.Controls.FlatExclusiveCheckedButton();
            this.panelDATABASE = new Abeo.Controls.FlatPanel();
            this.panelDASHBOARD = new Abeo.Controls.FlatPanel();
            this.panelCPK = new Abeo.Controls.FlatPanel();
            this.panelCpkInput = new Abeo.Controls.FlatPanel();
            this.panelMODELS = new Abeo.Controls.FlatPanel();
            this.panelModelButtons = new Abeo.Controls.FlatPanel();
            this.panelSETTINGS = new Abeo.Controls.FlatPanel();
            this.panelLOG = new Abeo.Controls.FlatPanel();
            this.dbview = new LotusAPI.Data.SimpleDatabaseView();
            this.dashboard = new LotusAPI.Data.SimpleDashboardView();
            this.chart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.gridStats = new System.Windows.Forms.DataGridView();
            this.cbCarType = new System.Windows.Forms.ComboBox();
            this.cbPoint = new System.Windows.Forms.ComboBox();
            this.cbParameter = new System.Windows.Forms.ComboBox();
            this.cbUnit = new System.Windows.Forms.ComboBox();
            this.nudSampleCount = new System.Windows.Forms.NumericUpDown();
            this.btCalc = new System.Windows.Forms.Button();
            this.lbModels = new System.Windows.Forms.ListBox();
            this.pgridModel = new System.Windows.Forms.PropertyGrid();
            this.btModelAdd = new System.Windows.Forms.Button();
            this.btModelRemove = new System.Windows.Forms.Button();
            this.btModelSave = new System.Windows.Forms.Button();
            this.flatSidePanel1 = new Abeo.Controls.ZeroCode.FlatSidePanel();
            this.btSettingGeneral = new Abeo.Controls.FlatExclusiveCheckedButton();
            this.btSettingPlc = new Abeo.Controls.FlatExclusiveCheckedButton();
            this.btSettingDotPin = new Abeo.Controls.FlatExclusiveCheckedButton();
            this.pgridSetting = new Abeo.Controls.FlatPropertyGrid();
            this.lv = new LotusAPI.Controls.LogView();
            this.SuspendLayout();
            // 
            // flatTitlePanel1
            // 
            this.flatTitlePanel1.Controls.Add(this.btLOG);
            this.flatTitlePanel1.Controls.Add(this.btSETTINGS);
            this.flatTitlePanel1.Controls.Add(this.btModels);
            this.flatTitlePanel1.Controls.Add(this.btCpk);
            this.flatTitlePanel1.Controls.Add(this.btDashboard);
            this.flatTitlePanel1.Controls.Add(this.btDatabase);
            this.flatTitlePanel1.Controls.Add(this.pictureBox1);
            this.flatTitlePanel1.Controls.Add(this.flatFormButtonsHorizontal1);
            this.flatTitlePanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.flatTitlePanel1.FixedHeight = 32;
            this.flatTitlePanel1.Name = "flatTitlePanel1";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBox1.Image = global::WELDEFEN.App.PositionQC3D.Properties.Resources.weldefen_x0;
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.Size = new System.Drawing.Size(120, 32);
            this.pictureBox1.TabStop = false;
            // 
            // flatFormButtonsHorizontal1
            // 
            this.flatFormButtonsHorizontal1.CloseConfirmType = Abeo.Controls.ZeroCode.FlatCloseButton.CloseConfirmTypeEnum.Permission;
            this.flatFormButtonsHorizontal1.Dock = System.Windows.Forms.DockStyle.Right;
            // 
            // btDatabase
            // 
            this.btDatabase.Appearance = System.Windows.Forms.Appearance.Button;
            this.btDatabase.ControlToBringToFront = this.panelDATABASE;
            this.btDatabase.Dock = System.Windows.Forms.DockStyle.Left;
            this.btDatabase.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btDatabase.Image = global::WELDEFEN.App.PositionQC3D.Properties.Resources.db_24;
            this.btDatabase.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btDatabase.Name = "btDatabase";
            this.btDatabase.Size = new System.Drawing.Size(120, 32);
            this.btDatabase.Text = "Database";
            this.btDatabase.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btDashboard
            // 
            this.btDashboard.Appearance = System.Windows.Forms.Appearance.Button;
            this.btDashboard.ControlToBringToFront = this.panelDASHBOARD;
            this.btDashboard.Dock = System.Windows.Forms.DockStyle.Left;
            this.btDashboard.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btDashboard.Image = global::WELDEFEN.App.PositionQC3D.Properties.Resources.pie_24;
            this.btDashboard.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btDashboard.Name = "btDashboard";
            this.btDashboard.Size = new System.Drawing.Size(120, 32);
            this.btDashboard.Text = "Dashboard";
            this.btDashboard.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btCpk
            // 
            this.btCpk.Appearance = System.Windows.Forms.Appearance.Button;
            this.btCpk.ControlToBringToFront = this.panelCPK;
            this.btCpk.Dock = System.Windows.Forms.DockStyle.Left;
            this.btCpk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btCpk.Image = global::WELDEFEN.App.PositionQC3D.Properties.Resources.cpk3_24;
            this.btCpk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btCpk.Name = "btCpk";
            this.btCpk.Size = new System.Drawing.Size(120, 32);
            this.btCpk.Text = "Cpk";
            this.btCpk.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btModels
            // 
            this.btModels.Appearance = System.Windows.Forms.Appearance.Button;
            this.btModels.ControlToBringToFront = this.panelMODELS;
            this.btModels.Dock = System.Windows.Forms.DockStyle.Left;
            this.btModels.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btModels.Image = global::WELDEFEN.App.PositionQC3D.Properties.Resources.model_24;
            this.btModels.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btModels.Name = "btModels";
            this.btModels.Size = new System.Drawing.Size(120, 32);
            this.btModels.Text = "Models";
            this.btModels.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btSETTINGS
            // 
            this.btSETTINGS.Appearance = System.Windows.Forms.Appearance.Button;
            this.btSETTINGS.ControlToBringToFront = this.panelSETTINGS;
            this.btSETTINGS.Dock = System.Windows.Forms.DockStyle.Left;
            this.btSETTINGS.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btSETTINGS.Image = global::WELDEFEN.App.PositionQC3D.Properties.Resources.setting_24;
            this.btSETTINGS.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btSETTINGS.Name = "btSETTINGS";
            this.btSETTINGS.Size = new System.Drawing.Size(120, 32);
            this.btSETTINGS.Text = "Settings";
            this.btSETTINGS.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btLOG
            // 
            this.btLOG.Appearance = System.Windows.Forms.Appearance.Button;
            this.btLOG.ControlToBringToFront = this.panelLOG;
            this.btLOG.Dock = System.Windows.Forms.DockStyle.Left;
            this.btLOG.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btLOG.Image = global::WELDEFEN.App.PositionQC3D.Properties.Resources.log_24;
            this.btLOG.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btLOG.Name = "btLOG";
            this.btLOG.Size = new System.Drawing.Size(120, 32);
            this.btLOG.Text = "Log";
            this.btLOG.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btDatabase.CheckedChanged += new System.EventHandler(this.btDatabase_CheckedChanged);
            this.btDashboard.CheckedChanged += new System.EventHandler(this.btDashboard_CheckedChanged);
            this.btCpk.CheckedChanged += new System.EventHandler(this.btCpk_CheckedChanged);
            // 
            // panelDATABASE
            // 
            this.panelDATABASE.Controls.Add(this.dbview);
            this.panelDATABASE.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDATABASE.Name = "panelDATABASE";
            // 
            // panelDASHBOARD
            // 
            this.panelDASHBOARD.Controls.Add(this.dashboard);
            this.panelDASHBOARD.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDASHBOARD.Name = "panelDASHBOARD";
            // 
            // panelCPK
            // 
            this.panelCPK.Controls.Add(this.chart);
            this.panelCPK.Controls.Add(this.gridStats);
            this.panelCPK.Controls.Add(this.panelCpkInput);
            this.panelCPK.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelCPK.Name = "panelCPK";
            // 
            // panelMODELS
            // 
            this.panelMODELS.Controls.Add(this.pgridModel);
            this.panelMODELS.Controls.Add(this.lbModels);
            this.panelMODELS.Controls.Add(this.panelModelButtons);
            this.panelMODELS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMODELS.Name = "panelMODELS";
            // 
            // panelSETTINGS
            // 
            this.panelSETTINGS.Controls.Add(this.pgridSetting);
            this.panelSETTINGS.Controls.Add(this.flatSidePanel1);
            this.panelSETTINGS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSETTINGS.Name = "panelSETTINGS";
            // 
            // panelLOG
            // 
            this.panelLOG.Controls.Add(this.lv);
            this.panelLOG.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelLOG.Name = "panelLOG";
            // 
            // dbview
            // 
            this.dbview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dbview.Name = "dbview";
            // 
            // dashboard
            // 
            this.dashboard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dashboard.Name = "dashboard";
            // 
            // chart
            // 
            this.chart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chart.Name = "chart";
            // 
            // pgridModel
            // 
            this.pgridModel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pgridModel.Name = "pgridModel";
            // 
            // pgridSetting
            // 
            this.pgridSetting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pgridSetting.Name = "pgridSetting";
            // 
            // lv
            // 
            this.lv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lv.Name = "lv";
            this.dbview.ModelColumnName = "MODEL";
            this.dbview.ResultColumnName = "RESULT";
            this.chart.Titles.Add(new System.Windows.Forms.DataVisualization.Charting.Title());
            this.lv.ReadOnly = true;
            this.lv.ShowDateTime = true;
            this.lv.LineBuffer = 1000;
            this.lv.UpdateInterval = 100;
            this.pgridSetting.ToolbarVisible = false;
            // 
            // gridStats
            // 
            this.gridStats.AllowUserToAddRows = false;
            this.gridStats.Dock = System.Windows.Forms.DockStyle.Right;
            this.gridStats.Name = "gridStats";
            this.gridStats.ReadOnly = true;
            this.gridStats.Size = new System.Drawing.Size(320, 400);
            // 
            // panelCpkInput
            // 
            this.panelCpkInput.Controls.Add(this.btCalc);
            this.panelCpkInput.Controls.Add(this.cbUnit);
            this.panelCpkInput.Controls.Add(this.nudSampleCount);
            this.panelCpkInput.Controls.Add(this.cbParameter);
            this.panelCpkInput.Controls.Add(this.cbPoint);
            this.panelCpkInput.Controls.Add(this.cbCarType);
            this.panelCpkInput.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelCpkInput.Name = "panelCpkInput";
            this.panelCpkInput.Size = new System.Drawing.Size(200, 400);
            // 
            // cbCarType
            // 
            this.cbCarType.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbCarType.Name = "cbCarType";
            this.cbCarType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCarType.TabIndex = 0;
            // 
            // cbPoint
            // 
            this.cbPoint.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbPoint.Name = "cbPoint";
            this.cbPoint.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPoint.TabIndex = 1;
            this.cbPoint.Items.AddRange(new object[] { "A", "B" });
            // 
            // cbParameter
            // 
            this.cbParameter.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbParameter.Name = "cbParameter";
            this.cbParameter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbParameter.TabIndex = 2;
            this.cbParameter.Items.AddRange(new object[] { "X", "Y", "Z", "Z0", "Z1", "Z2", "Z3" });
            // 
            // cbUnit
            // 
            this.cbUnit.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbUnit.Name = "cbUnit";
            this.cbUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbUnit.TabIndex = 4;
            this.cbUnit.Items.AddRange(new object[] { "days", "samples" });
            // 
            // nudSampleCount
            // 
            this.nudSampleCount.Dock = System.Windows.Forms.DockStyle.Top;
            this.nudSampleCount.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.nudSampleCount.Name = "nudSampleCount";
            this.nudSampleCount.TabIndex = 3;
            this.nudSampleCount.Value = new decimal(new int[] { 30, 0, 0, 0 });
            // 
            // btCalc
            // 
            this.btCalc.Dock = System.Windows.Forms.DockStyle.Top;
            this.btCalc.Name = "btCalc";
            this.btCalc.TabIndex = 5;
            this.btCalc.Size = new System.Drawing.Size(200, 40);
            this.btCalc.Text = "Cpk";
            this.btCalc.Click += new System.EventHandler(this.btCalc_Click);
            // 
            // lbModels
            // 
            this.lbModels.Dock = System.Windows.Forms.DockStyle.Left;
            this.lbModels.Name = "lbModels";
            this.lbModels.Size = new System.Drawing.Size(240, 400);
            this.lbModels.SelectedIndexChanged += new System.EventHandler(this.lbModels_SelectedIndexChanged);
            // 
            // panelModelButtons
            // 
            this.panelModelButtons.Controls.Add(this.btModelSave);
            this.panelModelButtons.Controls.Add(this.btModelRemove);
            this.panelModelButtons.Controls.Add(this.btModelAdd);
            this.panelModelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelModelButtons.Name = "panelModelButtons";
            this.panelModelButtons.Size = new System.Drawing.Size(400, 40);
            // 
            // btModelAdd
            // 
            this.btModelAdd.Dock = System.Windows.Forms.DockStyle.Left;
            this.btModelAdd.Name = "btModelAdd";
            this.btModelAdd.Size = new System.Drawing.Size(100, 40);
            this.btModelAdd.Text = "Add";
            this.btModelAdd.Click += new System.EventHandler(this.btModelAdd_Click);
            // 
            // btModelRemove
            // 
            this.btModelRemove.Dock = System.Windows.Forms.DockStyle.Left;
            this.btModelRemove.Name = "btModelRemove";
            this.btModelRemove.Size = new System.Drawing.Size(100, 40);
            this.btModelRemove.Text = "Remove";
            this.btModelRemove.Click += new System.EventHandler(this.btModelRemove_Click);
            // 
            // btModelSave
            // 
            this.btModelSave.Dock = System.Windows.Forms.DockStyle.Left;
            this.btModelSave.Name = "btModelSave";
            this.btModelSave.Size = new System.Drawing.Size(100, 40);
            this.btModelSave.Text = "Save";
            this.btModelSave.Click += new System.EventHandler(this.btModelSave_Click);
            // 
            // flatSidePanel1
            // 
            this.flatSidePanel1.Controls.Add(this.btSettingDotPin);
            this.flatSidePanel1.Controls.Add(this.btSettingPlc);
            this.flatSidePanel1.Controls.Add(this.btSettingGeneral);
            this.flatSidePanel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.flatSidePanel1.FixedWidth = 128;
            this.flatSidePanel1.Name = "flatSidePanel1";
            // 
            // btSettingGeneral
            // 
            this.btSettingGeneral.Appearance = System.Windows.Forms.Appearance.Button;
            this.btSettingGeneral.Dock = System.Windows.Forms.DockStyle.Top;
            this.btSettingGeneral.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btSettingGeneral.Name = "btSettingGeneral";
            this.btSettingGeneral.Size = new System.Drawing.Size(128, 40);
            this.btSettingGeneral.Text = "General";
            this.btSettingGeneral.Click += new System.EventHandler(this.btSettingObject_Click);
            // 
            // btSettingPlc
            // 
            this.btSettingPlc.Appearance = System.Windows.Forms.Appearance.Button;
            this.btSettingPlc.Dock = System.Windows.Forms.DockStyle.Top;
            this.btSettingPlc.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btSettingPlc.Name = "btSettingPlc";
            this.btSettingPlc.Size = new System.Drawing.Size(128, 40);
            this.btSettingPlc.Text = "PLC";
            this.btSettingPlc.Click += new System.EventHandler(this.btSettingObject_Click);
            // 
            // btSettingDotPin
            // 
            this.btSettingDotPin.Appearance = System.Windows.Forms.Appearance.Button;
            this.btSettingDotPin.Dock = System.Windows.Forms.DockStyle.Top;
            this.btSettingDotPin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btSettingDotPin.Name = "btSettingDotPin";
            this.btSettingDotPin.Size = new System.Drawing.Size(128, 40);
            this.btSettingDotPin.Text = "DotPin";
            this.btSettingDotPin.Click += new System.EventHandler(this.btSettingObject_Click);
            this.btSettingGeneral.Checked = true;
            // 
            // FormMain
            // 
            this.ClientSize = new System.Drawing.Size(1280, 800);
            this.Controls.Add(this.panelDATABASE);
            this.Controls.Add(this.panelDASHBOARD);
            this.Controls.Add(this.panelCPK);
            this.Controls.Add(this.panelMODELS);
            this.Controls.Add(this.panelSETTINGS);
            this.Controls.Add(this.panelLOG);
            this.Controls.Add(this.flatTitlePanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PositionQC3D";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.PictureBox pictureBox1;
        private Abeo.Controls.ZeroCode.FlatTitlePanel flatTitlePanel1;
        private Abeo.Controls.ZeroCode.FlatFormButtonsHorizontal flatFormButtonsHorizontal1;
        private Abeo.Controls.FlatExclusiveCheckedButton btDatabase;
        private Abeo.Controls.FlatExclusiveCheckedButton btDashboard;
        private Abeo.Controls.FlatExclusiveCheckedButton btCpk;
        private Abeo.Controls.FlatExclusiveCheckedButton btModels;
        private Abeo.Controls.FlatExclusiveCheckedButton btSETTINGS;
        private Abeo.Controls.FlatExclusiveCheckedButton btLOG;
        private Abeo.Controls.FlatPanel panelDATABASE;
        private Abeo.Controls.FlatPanel panelDASHBOARD;
        private Abeo.Controls.FlatPanel panelCPK;
        private Abeo.Controls.FlatPanel panelCpkInput;
        private Abeo.Controls.FlatPanel panelMODELS;
        private Abeo.Controls.FlatPanel panelModelButtons;
        private Abeo.Controls.FlatPanel panelSETTINGS;
        private Abeo.Controls.FlatPanel panelLOG;
        private LotusAPI.Data.SimpleDatabaseView dbview;
        private LotusAPI.Data.SimpleDashboardView dashboard;
        private System.Windows.Forms.DataVisualization.Charting.Chart chart;
        private System.Windows.Forms.DataGridView gridStats;
        private System.Windows.Forms.ComboBox cbCarType;
        private System.Windows.Forms.ComboBox cbPoint;
        private System.Windows.Forms.ComboBox cbParameter;
        private System.Windows.Forms.ComboBox cbUnit;
        private System.Windows.Forms.NumericUpDown nudSampleCount;
        private System.Windows.Forms.Button btCalc;
        private System.Windows.Forms.ListBox lbModels;
        private System.Windows.Forms.PropertyGrid pgridModel;
        private System.Windows.Forms.Button btModelAdd;
        private System.Windows.Forms.Button btModelRemove;
        private System.Windows.Forms.Button btModelSave;
        private Abeo.Controls.ZeroCode.FlatSidePanel flatSidePanel1;
        private Abeo.Controls.FlatExclusiveCheckedButton btSettingGeneral;
        private Abeo.Controls.FlatExclusiveCheckedButton btSettingPlc;
        private Abeo.Controls.FlatExclusiveCheckedButton btSettingDotPin;
        private Abeo.Controls.FlatPropertyGrid pgridSetting;
        private LotusAPI.Controls.LogView lv;
    }
}
