namespace WELDEFEN.App.ValleNor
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.panelDATABASE = new Abeo.Controls.FlatPanel();
            this.dbview = new LotusAPI.Data.SimpleDatabaseView();
            this.panelLHRH = new Abeo.Controls.FlatPanel();
            this.btRH = new Abeo.Controls.Roundable.RoundButton();
            this.btLH = new Abeo.Controls.Roundable.RoundButton();
            this.panelSETTINGS = new Abeo.Controls.FlatPanel();
            this.pgridSetting = new Abeo.Controls.FlatPropertyGrid();
            this.flatSidePanel1 = new Abeo.Controls.ZeroCode.FlatSidePanel();
            this.btSettingGeneral = new Abeo.Controls.FlatExclusiveCheckedButton();
            this.themeTabButtons = new Abeo.Controls.FlatTheme(this.components);
            this.panelHOME = new Abeo.Controls.FlatPanel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panelBottom = new Abeo.Controls.FlatPanel();
            this.panelLogHolder = new Abeo.Controls.FlatPanel();
            this.flatPanel1 = new Abeo.Controls.FlatPanel();
            this.lblCarName = new Abeo.Controls.FlatLabel();
            this.panelDASHBOARD = new Abeo.Controls.FlatPanel();
            this.dashboard = new LotusAPI.Data.SimpleDashboardView();
            this.panelLOG = new Abeo.Controls.FlatPanel();
            this.flatTitlePanel1 = new Abeo.Controls.ZeroCode.FlatTitlePanel();
            this.btSETTINGS = new Abeo.Controls.FlatExclusiveCheckedButton();
            this.btLOG = new Abeo.Controls.FlatExclusiveCheckedButton();
            this.lblAutoManual = new Abeo.Controls.Roundable.RoundBlinkLabel();
            this.btDashboard = new Abeo.Controls.FlatExclusiveCheckedButton();
            this.btSTAT = new Abeo.Controls.FlatExclusiveCheckedButton();
            this.panelSTAT = new Abeo.Controls.FlatPanel();
            this.statview = new LotusAPI.Data.SimpleStatView();
            this.btDatabase = new Abeo.Controls.FlatExclusiveCheckedButton();
            this.btHOME = new Abeo.Controls.FlatExclusiveCheckedButton();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.flatFormButtonsHorizontal1 = new Abeo.Controls.ZeroCode.FlatFormButtonsHorizontal();
            this.flatStatusBar1 = new Abeo.Controls.ZeroCode.FlatStatusBar();
            this.themeRoundButtons = new Abeo.Controls.FlatTheme(this.components);
            this.logFileWatcher = new LotusAPI.Utils.LogFileWatcher(this.components);
            this.lv = new LotusAPI.Controls.LogView();
            this.fds_LH = new WELDEFEN.App.ValleNor.UI.FDSView();
            this.fds_RH = new WELDEFEN.App.ValleNor.UI.FDSView();
            this.panelDATABASE.SuspendLayout();
            this.panelLHRH.SuspendLayout();
            this.panelSETTINGS.SuspendLayout();
            this.flatSidePanel1.SuspendLayout();
            this.panelHOME.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.flatPanel1.SuspendLayout();
            this.panelDASHBOARD.SuspendLayout();
            this.panelLOG.SuspendLayout();
            this.flatTitlePanel1.SuspendLayout();
            this.panelSTAT.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // panelDATABASE
            // 
            this.panelDATABASE.BackColor = System.Drawing.Color.Transparent;
            this.panelDATABASE.Controls.Add(this.dbview);
            this.panelDATABASE.Controls.Add(this.panelLHRH);
            this.panelDATABASE.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDATABASE.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.panelDATABASE.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.panelDATABASE.Location = new System.Drawing.Point(0, 32);
            this.panelDATABASE.Name = "panelDATABASE";
            this.panelDATABASE.Padding = new System.Windows.Forms.Padding(0, 5, 0, 5);
            this.panelDATABASE.Size = new System.Drawing.Size(1570, 811);
            this.panelDATABASE.TabIndex = 1;
            // 
            // dbview
            // 
            this.dbview.BackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.dbview.ColumnNameMap = null;
            this.dbview.DisplayColumns = null;
            this.dbview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dbview.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.dbview.Location = new System.Drawing.Point(0, 40);
            this.dbview.ModelColumnName = "Model";
            this.dbview.Name = "dbview";
            this.dbview.Query = null;
            this.dbview.ResultColumnName = "Result";
            this.dbview.Size = new System.Drawing.Size(1570, 766);
            this.dbview.TabIndex = 0;
            this.dbview.ItemDoubleClickEvent += new Abeo.Controls.FlatListView.ItemDoubleClickEventHandler(this.dbview_ItemDoubleClickEvent);
            // 
            // panelLHRH
            // 
            this.panelLHRH.BackColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.panelLHRH.Controls.Add(this.btRH);
            this.panelLHRH.Controls.Add(this.btLH);
            this.panelLHRH.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelLHRH.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.panelLHRH.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.panelLHRH.Location = new System.Drawing.Point(0, 5);
            this.panelLHRH.Name = "panelLHRH";
            this.panelLHRH.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.panelLHRH.Size = new System.Drawing.Size(1570, 35);
            this.panelLHRH.TabIndex = 1;
            // 
            // btRH
            // 
            this.btRH.BackColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.btRH.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.btRH.BorderCorners = Abeo.Controls.Roundable.Corners.None;
            this.btRH.BorderRadius = 10;
            this.btRH.BorderThickness = 0;
            this.btRH.Checked = false;
            this.btRH.CheckEnable = true;
            this.btRH.ContentBackColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.btRH.ContentBackColorChecked = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btRH.ContentBackColorMouseDown = System.Drawing.Color.FromArgb(0, 44, 55);
            this.btRH.ContentBackColorMouseOver = System.Drawing.Color.FromArgb(0, 66, 77);
            this.btRH.ControlToBringToFront = null;
            this.btRH.DebugMode = false;
            this.btRH.Dock = System.Windows.Forms.DockStyle.Left;
            this.btRH.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.btRH.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.btRH.ForeColorChecked = System.Drawing.Color.FromArgb(0, 44, 55);
            this.btRH.ForeColorMouseDown = System.Drawing.Color.FromArgb(145, 161, 161);
            this.btRH.ForeColorMouseOver = System.Drawing.Color.FromArgb(145, 161, 161);
            this.btRH.Icon = null;
            this.btRH.IconPortion = 0.3F;
            this.btRH.IconSize = 24;
            this.btRH.IconVisible = false;
            this.btRH.Image = null;
            this.btRH.ImageSizeMode = Abeo.Controls.Roundable.SizeMode.Zoom;
            this.btRH.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            this.btRH.IsExclusive = true;
            this.btRH.Location = new System.Drawing.Point(90, 0);
            this.btRH.Margin = new System.Windows.Forms.Padding(0);
            this.btRH.Name = "btRH";
            this.btRH.Size = new System.Drawing.Size(90, 34);
            this.btRH.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            this.btRH.TabIndex = 1;
            this.btRH.TagColor = System.Drawing.Color.FromArgb(218, 66, 129);
            this.btRH.TagLocation = Abeo.Controls.Roundable.TagLocation.Left;
            this.btRH.TagOffset = 5;
            this.btRH.TagVisible = false;
            this.btRH.TagWidth = 5;
            this.btRH.Text = "RH";
            this.btRH.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.btRH.TextIconRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btRH.CheckedChanged += new System.EventHandler(this.btLH_CheckedChanged);
            // 
            // btLH
            // 
            this.btLH.BackColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.btLH.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.btLH.BorderCorners = Abeo.Controls.Roundable.Corners.None;
            this.btLH.BorderRadius = 10;
            this.btLH.BorderThickness = 0;
            this.btLH.Checked = false;
            this.btLH.CheckEnable = true;
            this.btLH.ContentBackColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.btLH.ContentBackColorChecked = System.Drawing.Color.FromArgb(0, 142, 212);
            this.btLH.ContentBackColorMouseDown = System.Drawing.Color.FromArgb(0, 44, 55);
            this.btLH.ContentBackColorMouseOver = System.Drawing.Color.FromArgb(0, 66, 77);
            this.btLH.ControlToBringToFront = null;
            this.btLH.DebugMode = false;
            this.btLH.Dock = System.Windows.Forms.DockStyle.Left;
            this.btLH.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.btLH.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.btLH.ForeColorChecked = System.Drawing.Color.FromArgb(0, 44, 55);
            this.btLH.ForeColorMouseDown = System.Drawing.Color.FromArgb(145, 161, 161);
            this.btLH.ForeColorMouseOver = System.Drawing.Color.FromArgb(145, 161, 161);
            this.btLH.Icon = null;
            this.btLH.IconPortion = 0.3F;
            this.btLH.IconSize = 24;
            this.btLH.IconVisible = false;
            this.btLH.Image = null;
            this.btLH.ImageSizeMode = Abeo.Controls.Roundable.SizeMode.Zoom;
            this.btLH.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            this.btLH.IsExclusive = true;
            this.btLH.Location = new System.Drawing.Point(0, 0);
            this.btLH.Margin = new System.Windows.Forms.Padding(0);
            this.btLH.Name = "btLH";
            this.btLH.Size = new System.Drawing.Size(90, 34);
            this.btLH.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            this.btLH.TabIndex = 0;
            this.btLH.TagColor = System.Drawing.Color.FromArgb(218, 66, 129);
            this.btLH.TagLocation = Abeo.Controls.Roundable.TagLocation.Left;
            this.btLH.TagOffset = 5;
            this.btLH.TagVisible = false;
            this.btLH.TagWidth = 5;
            this.btLH.Text = "LH";
            this.btLH.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.btLH.TextIconRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btLH.CheckedChanged += new System.EventHandler(this.btLH_CheckedChanged);
            this.btLH.Click += new System.EventHandler(this.roundButton1_Click);
            // 
            // panelSETTINGS
            // 
            this.panelSETTINGS.BackColor = System.Drawing.Color.Transparent;
            this.panelSETTINGS.Controls.Add(this.pgridSetting);
            this.panelSETTINGS.Controls.Add(this.flatSidePanel1);
            this.panelSETTINGS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSETTINGS.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.panelSETTINGS.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.panelSETTINGS.Location = new System.Drawing.Point(0, 32);
            this.panelSETTINGS.Name = "panelSETTINGS";
            this.panelSETTINGS.Padding = new System.Windows.Forms.Padding(0, 5, 0, 5);
            this.panelSETTINGS.Size = new System.Drawing.Size(1570, 811);
            this.panelSETTINGS.TabIndex = 8;
            // 
            // pgridSetting
            // 
            this.pgridSetting.BackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.pgridSetting.CategoryForeColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.pgridSetting.CategorySplitterColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.pgridSetting.CommandsActiveLinkColor = System.Drawing.Color.FromArgb(229, 59, 39);
            this.pgridSetting.CommandsBorderColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.pgridSetting.CommandsForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.pgridSetting.CommandsLinkColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.pgridSetting.DisabledItemForeColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.pgridSetting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pgridSetting.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.pgridSetting.HelpBackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.pgridSetting.HelpBorderColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.pgridSetting.HelpForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.pgridSetting.LineColor = System.Drawing.Color.FromArgb(0, 54, 66);
            this.pgridSetting.Location = new System.Drawing.Point(128, 5);
            this.pgridSetting.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pgridSetting.Name = "pgridSetting";
            this.pgridSetting.SelectedItemWithFocusBackColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.pgridSetting.SelectedItemWithFocusForeColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.pgridSetting.Size = new System.Drawing.Size(1442, 801);
            this.pgridSetting.TabIndex = 0;
            this.pgridSetting.ToolbarVisible = false;
            this.pgridSetting.ViewBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.pgridSetting.ViewBorderColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.pgridSetting.ViewForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            // 
            // flatSidePanel1
            // 
            this.flatSidePanel1.BackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.flatSidePanel1.Controls.Add(this.btSettingGeneral);
            this.flatSidePanel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.flatSidePanel1.FixedWidth = 128;
            this.flatSidePanel1.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatSidePanel1.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.flatSidePanel1.Location = new System.Drawing.Point(0, 5);
            this.flatSidePanel1.Name = "flatSidePanel1";
            this.flatSidePanel1.Size = new System.Drawing.Size(128, 801);
            this.flatSidePanel1.TabIndex = 0;
            // 
            // btSettingGeneral
            // 
            this.btSettingGeneral.Appearance = System.Windows.Forms.Appearance.Button;
            this.btSettingGeneral.BackColor = System.Drawing.Color.Transparent;
            this.btSettingGeneral.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.btSettingGeneral.BorderSize = 0;
            this.btSettingGeneral.Checked = true;
            this.btSettingGeneral.CheckedBackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.btSettingGeneral.CheckedForeColor = System.Drawing.Color.FromArgb(0, 43, 55);
            this.btSettingGeneral.ControlToBringToFront = this.pgridSetting;
            this.btSettingGeneral.Dock = System.Windows.Forms.DockStyle.Top;
            this.btSettingGeneral.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.btSettingGeneral.FlatAppearance.BorderSize = 0;
            this.btSettingGeneral.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.btSettingGeneral.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.btSettingGeneral.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 55, 66);
            this.btSettingGeneral.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btSettingGeneral.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btSettingGeneral.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.btSettingGeneral.Location = new System.Drawing.Point(0, 0);
            this.btSettingGeneral.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.btSettingGeneral.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 55, 66);
            this.btSettingGeneral.Name = "btSettingGeneral";
            this.btSettingGeneral.Size = new System.Drawing.Size(128, 31);
            this.btSettingGeneral.TabIndex = 0;
            this.btSettingGeneral.TabStop = true;
            this.btSettingGeneral.Text = "General";
            this.btSettingGeneral.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btSettingGeneral.UseVisualStyleBackColor = false;
            this.btSettingGeneral.Click += new System.EventHandler(this.btSettingGeneral_Click);
            // 
            // themeTabButtons
            // 
            this.themeTabButtons.BackColor = System.Drawing.Color.Transparent;
            this.themeTabButtons.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.themeTabButtons.BorderRadius = 10;
            this.themeTabButtons.BorderThickness = 0;
            this.themeTabButtons.ContentBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.themeTabButtons.ContentBackColorChecked = System.Drawing.Color.FromArgb(0, 44, 55);
            this.themeTabButtons.ContentBackColorMouseDown = System.Drawing.Color.FromArgb(0, 22, 33);
            this.themeTabButtons.ContentBackColorMouseOver = System.Drawing.Color.FromArgb(0, 55, 66);
            this.themeTabButtons.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.themeTabButtons.ForeColorChecked = System.Drawing.Color.FromArgb(0, 33, 44);
            this.themeTabButtons.ForeColorMouseDown = System.Drawing.Color.FromArgb(145, 161, 161);
            this.themeTabButtons.ForeColorMouseOver = System.Drawing.Color.FromArgb(239, 231, 212);
            this.themeTabButtons.ProgressBackColor = System.Drawing.Color.FromArgb(0, 55, 66);
            this.themeTabButtons.ProgressForeColor = System.Drawing.Color.FromArgb(134, 150, 0);
            // 
            // panelHOME
            // 
            this.panelHOME.BackColor = System.Drawing.Color.Transparent;
            this.panelHOME.Controls.Add(this.splitContainer1);
            this.panelHOME.Controls.Add(this.panelBottom);
            this.panelHOME.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelHOME.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.panelHOME.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.panelHOME.Location = new System.Drawing.Point(0, 32);
            this.panelHOME.Name = "panelHOME";
            this.panelHOME.Padding = new System.Windows.Forms.Padding(0, 5, 0, 5);
            this.panelHOME.Size = new System.Drawing.Size(1570, 811);
            this.panelHOME.TabIndex = 0;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 5);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.fds_LH);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.fds_RH);
            this.splitContainer1.Size = new System.Drawing.Size(1570, 526);
            this.splitContainer1.SplitterDistance = 744;
            this.splitContainer1.TabIndex = 9;
            // 
            // panelBottom
            // 
            this.panelBottom.BackColor = System.Drawing.Color.Transparent;
            this.panelBottom.Controls.Add(this.panelLogHolder);
            this.panelBottom.Controls.Add(this.flatPanel1);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.panelBottom.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.panelBottom.Location = new System.Drawing.Point(0, 531);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.panelBottom.Size = new System.Drawing.Size(1570, 275);
            this.panelBottom.TabIndex = 8;
            // 
            // panelLogHolder
            // 
            this.panelLogHolder.BackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.panelLogHolder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelLogHolder.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.panelLogHolder.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.panelLogHolder.Location = new System.Drawing.Point(380, 1);
            this.panelLogHolder.Margin = new System.Windows.Forms.Padding(0);
            this.panelLogHolder.Name = "panelLogHolder";
            this.panelLogHolder.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.panelLogHolder.Size = new System.Drawing.Size(1190, 274);
            this.panelLogHolder.TabIndex = 0;
            // 
            // flatPanel1
            // 
            this.flatPanel1.BackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.flatPanel1.Controls.Add(this.lblCarName);
            this.flatPanel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.flatPanel1.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatPanel1.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.flatPanel1.Location = new System.Drawing.Point(0, 1);
            this.flatPanel1.Name = "flatPanel1";
            this.flatPanel1.Padding = new System.Windows.Forms.Padding(5);
            this.flatPanel1.Size = new System.Drawing.Size(380, 274);
            this.flatPanel1.TabIndex = 0;
            // 
            // lblCarName
            // 
            this.lblCarName.BackColor = System.Drawing.Color.Transparent;
            this.lblCarName.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblCarName.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblCarName.Font = new System.Drawing.Font("Segoe UI", 24F, System.Drawing.FontStyle.Bold);
            this.lblCarName.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.lblCarName.Location = new System.Drawing.Point(5, 5);
            this.lblCarName.Name = "lblCarName";
            this.lblCarName.Size = new System.Drawing.Size(370, 45);
            this.lblCarName.TabIndex = 0;
            this.lblCarName.Text = "MODEL: ";
            this.lblCarName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelDASHBOARD
            // 
            this.panelDASHBOARD.BackColor = System.Drawing.Color.Transparent;
            this.panelDASHBOARD.Controls.Add(this.dashboard);
            this.panelDASHBOARD.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDASHBOARD.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.panelDASHBOARD.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.panelDASHBOARD.Location = new System.Drawing.Point(0, 32);
            this.panelDASHBOARD.Name = "panelDASHBOARD";
            this.panelDASHBOARD.Padding = new System.Windows.Forms.Padding(0, 5, 0, 5);
            this.panelDASHBOARD.Size = new System.Drawing.Size(1570, 811);
            this.panelDASHBOARD.TabIndex = 10;
            // 
            // dashboard
            // 
            this.dashboard.BackColor = System.Drawing.Color.Transparent;
            this.dashboard.ChartColorMap = ((System.Collections.Generic.Dictionary<string, System.Drawing.Color>)(resources.GetObject("dashboard.ChartColorMap")));
            this.dashboard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dashboard.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.dashboard.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.dashboard.Location = new System.Drawing.Point(0, 5);
            this.dashboard.Name = "dashboard";
            this.dashboard.Query = null;
            this.dashboard.Size = new System.Drawing.Size(1570, 801);
            this.dashboard.TabIndex = 0;
            // 
            // panelLOG
            // 
            this.panelLOG.BackColor = System.Drawing.Color.Transparent;
            this.panelLOG.Controls.Add(this.lv);
            this.panelLOG.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelLOG.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.panelLOG.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.panelLOG.Location = new System.Drawing.Point(0, 32);
            this.panelLOG.Name = "panelLOG";
            this.panelLOG.Padding = new System.Windows.Forms.Padding(0, 5, 0, 5);
            this.panelLOG.Size = new System.Drawing.Size(1570, 811);
            this.panelLOG.TabIndex = 9;
            // 
            // flatTitlePanel1
            // 
            this.flatTitlePanel1.BackColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.flatTitlePanel1.Controls.Add(this.btSETTINGS);
            this.flatTitlePanel1.Controls.Add(this.btLOG);
            this.flatTitlePanel1.Controls.Add(this.lblAutoManual);
            this.flatTitlePanel1.Controls.Add(this.btDashboard);
            this.flatTitlePanel1.Controls.Add(this.btSTAT);
            this.flatTitlePanel1.Controls.Add(this.btDatabase);
            this.flatTitlePanel1.Controls.Add(this.btHOME);
            this.flatTitlePanel1.Controls.Add(this.pictureBox1);
            this.flatTitlePanel1.Controls.Add(this.flatFormButtonsHorizontal1);
            this.flatTitlePanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.flatTitlePanel1.FixedHeight = 32;
            this.flatTitlePanel1.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatTitlePanel1.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.flatTitlePanel1.Location = new System.Drawing.Point(0, 0);
            this.flatTitlePanel1.Name = "flatTitlePanel1";
            this.flatTitlePanel1.Size = new System.Drawing.Size(1570, 32);
            this.flatTitlePanel1.TabIndex = 6;
            this.flatTitlePanel1.Paint += new System.Windows.Forms.PaintEventHandler(this.flatTitlePanel1_Paint);
            // 
            // btSETTINGS
            // 
            this.btSETTINGS.Appearance = System.Windows.Forms.Appearance.Button;
            this.btSETTINGS.BackColor = System.Drawing.Color.Transparent;
            this.btSETTINGS.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.btSETTINGS.BorderSize = 0;
            this.btSETTINGS.CheckedBackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.btSETTINGS.CheckedForeColor = System.Drawing.Color.FromArgb(0, 43, 55);
            this.btSETTINGS.ControlToBringToFront = this.panelSETTINGS;
            this.btSETTINGS.Dock = System.Windows.Forms.DockStyle.Left;
            this.btSETTINGS.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.btSETTINGS.FlatAppearance.BorderSize = 0;
            this.btSETTINGS.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.btSETTINGS.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.btSETTINGS.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 55, 66);
            this.btSETTINGS.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btSETTINGS.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btSETTINGS.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.btSETTINGS.Image = global::WELDEFEN.App.PositionQC3D.Properties.Resources.setting_24;
            this.btSETTINGS.Location = new System.Drawing.Point(384, 0);
            this.btSETTINGS.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.btSETTINGS.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 55, 66);
            this.btSETTINGS.Name = "btSETTINGS";
            this.btSETTINGS.Size = new System.Drawing.Size(64, 32);
            this.btSETTINGS.TabIndex = 4;
            this.btSETTINGS.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btSETTINGS.UseVisualStyleBackColor = false;
            this.btSETTINGS.CheckedChanged += new System.EventHandler(this.btSETTINGS_CheckedChanged);
            this.btSETTINGS.Click += new System.EventHandler(this.btHOME_Click);
            // 
            // btLOG
            // 
            this.btLOG.Appearance = System.Windows.Forms.Appearance.Button;
            this.btLOG.BackColor = System.Drawing.Color.Transparent;
            this.btLOG.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.btLOG.BorderSize = 0;
            this.btLOG.CheckedBackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.btLOG.CheckedForeColor = System.Drawing.Color.FromArgb(0, 43, 55);
            this.btLOG.ControlToBringToFront = this.panelLOG;
            this.btLOG.Dock = System.Windows.Forms.DockStyle.Left;
            this.btLOG.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.btLOG.FlatAppearance.BorderSize = 0;
            this.btLOG.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.btLOG.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.btLOG.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 55, 66);
            this.btLOG.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btLOG.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btLOG.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.btLOG.Image = global::WELDEFEN.App.PositionQC3D.Properties.Resources.log_24;
            this.btLOG.Location = new System.Drawing.Point(320, 0);
            this.btLOG.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.btLOG.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 55, 66);
            this.btLOG.Name = "btLOG";
            this.btLOG.Size = new System.Drawing.Size(64, 32);
            this.btLOG.TabIndex = 6;
            this.btLOG.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btLOG.UseVisualStyleBackColor = false;
            this.btLOG.Click += new System.EventHandler(this.btHOME_Click);
            // 
            // lblAutoManual
            // 
            this.lblAutoManual.BackColor = System.Drawing.Color.Transparent;
            this.lblAutoManual.BlinkEnable = false;
            this.lblAutoManual.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.lblAutoManual.BorderCorners = Abeo.Controls.Roundable.Corners.All;
            this.lblAutoManual.BorderRadius = 0;
            this.lblAutoManual.BorderThickness = 0;
            this.lblAutoManual.Checked = false;
            this.lblAutoManual.ContentBackColor = System.Drawing.Color.Transparent;
            this.lblAutoManual.ContentBackColorChecked = System.Drawing.Color.FromArgb(134, 150, 0);
            this.lblAutoManual.ContentBackColorMouseDown = System.Drawing.Color.FromArgb(0, 22, 33);
            this.lblAutoManual.ContentBackColorMouseOver = System.Drawing.Color.FromArgb(0, 55, 66);
            this.lblAutoManual.DebugMode = false;
            this.lblAutoManual.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblAutoManual.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.lblAutoManual.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.lblAutoManual.ForeColorChecked = System.Drawing.Color.FromArgb(0, 33, 44);
            this.lblAutoManual.ForeColorMouseDown = System.Drawing.Color.FromArgb(145, 161, 161);
            this.lblAutoManual.ForeColorMouseOver = System.Drawing.Color.FromArgb(239, 231, 212);
            this.lblAutoManual.Icon = global::WELDEFEN.App.PositionQC3D.Properties.Resources.manual_24;
            this.lblAutoManual.IconPortion = 0.3F;
            this.lblAutoManual.IconSize = 24;
            this.lblAutoManual.IconVisible = true;
            this.lblAutoManual.Image = null;
            this.lblAutoManual.ImageSizeMode = Abeo.Controls.Roundable.SizeMode.Zoom;
            this.lblAutoManual.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            this.lblAutoManual.Location = new System.Drawing.Point(1320, 0);
            this.lblAutoManual.Margin = new System.Windows.Forms.Padding(0);
            this.lblAutoManual.Name = "lblAutoManual";
            this.lblAutoManual.Size = new System.Drawing.Size(111, 32);
            this.lblAutoManual.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            this.lblAutoManual.TabIndex = 5;
            this.lblAutoManual.TagColor = System.Drawing.Color.FromArgb(218, 66, 129);
            this.lblAutoManual.TagLocation = Abeo.Controls.Roundable.TagLocation.Left;
            this.lblAutoManual.TagOffset = 5;
            this.lblAutoManual.TagVisible = false;
            this.lblAutoManual.TagWidth = 5;
            this.lblAutoManual.Text = "MANUAL";
            this.lblAutoManual.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblAutoManual.TextIconRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.lblAutoManual.DoubleClick += new System.EventHandler(this.lblAutoManual_DoubleClick);
            // 
            // btDashboard
            // 
            this.btDashboard.Appearance = System.Windows.Forms.Appearance.Button;
            this.btDashboard.BackColor = System.Drawing.Color.Transparent;
            this.btDashboard.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.btDashboard.BorderSize = 0;
            this.btDashboard.CheckedBackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.btDashboard.CheckedForeColor = System.Drawing.Color.FromArgb(0, 43, 55);
            this.btDashboard.ControlToBringToFront = this.panelDASHBOARD;
            this.btDashboard.Dock = System.Windows.Forms.DockStyle.Left;
            this.btDashboard.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.btDashboard.FlatAppearance.BorderSize = 0;
            this.btDashboard.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.btDashboard.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.btDashboard.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 55, 66);
            this.btDashboard.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btDashboard.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btDashboard.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.btDashboard.Image = global::WELDEFEN.App.PositionQC3D.Properties.Resources.pie_24;
            this.btDashboard.Location = new System.Drawing.Point(256, 0);
            this.btDashboard.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.btDashboard.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 55, 66);
            this.btDashboard.Name = "btDashboard";
            this.btDashboard.Size = new System.Drawing.Size(64, 32);
            this.btDashboard.TabIndex = 8;
            this.btDashboard.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btDashboard.UseVisualStyleBackColor = false;
            this.btDashboard.CheckedChanged += new System.EventHandler(this.btDashboard_CheckedChanged);
            // 
            // btSTAT
            // 
            this.btSTAT.Appearance = System.Windows.Forms.Appearance.Button;
            this.btSTAT.BackColor = System.Drawing.Color.Transparent;
            this.btSTAT.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.btSTAT.BorderSize = 0;
            this.btSTAT.CheckedBackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.btSTAT.CheckedForeColor = System.Drawing.Color.FromArgb(0, 43, 55);
            this.btSTAT.ControlToBringToFront = this.panelSTAT;
            this.btSTAT.Dock = System.Windows.Forms.DockStyle.Left;
            this.btSTAT.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.btSTAT.FlatAppearance.BorderSize = 0;
            this.btSTAT.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.btSTAT.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.btSTAT.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 55, 66);
            this.btSTAT.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btSTAT.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btSTAT.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.btSTAT.Image = global::WELDEFEN.App.PositionQC3D.Properties.Resources.cpk3_24;
            this.btSTAT.Location = new System.Drawing.Point(192, 0);
            this.btSTAT.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.btSTAT.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 55, 66);
            this.btSTAT.Name = "btSTAT";
            this.btSTAT.Size = new System.Drawing.Size(64, 32);
            this.btSTAT.TabIndex = 9;
            this.btSTAT.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btSTAT.UseVisualStyleBackColor = false;
            this.btSTAT.CheckedChanged += new System.EventHandler(this.btSTAT_CheckedChanged);
            // 
            // panelSTAT
            // 
            this.panelSTAT.BackColor = System.Drawing.Color.Transparent;
            this.panelSTAT.Controls.Add(this.statview);
            this.panelSTAT.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSTAT.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.panelSTAT.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.panelSTAT.Location = new System.Drawing.Point(0, 32);
            this.panelSTAT.Name = "panelSTAT";
            this.panelSTAT.Padding = new System.Windows.Forms.Padding(0, 5, 0, 5);
            this.panelSTAT.Size = new System.Drawing.Size(1570, 811);
            this.panelSTAT.TabIndex = 11;
            // 
            // statview
            // 
            this.statview.BinCount = 25;
            this.statview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.statview.Location = new System.Drawing.Point(0, 5);
            this.statview.ModelColumnName = "Model";
            this.statview.Name = "statview";
            this.statview.Query = null;
            this.statview.Size = new System.Drawing.Size(1570, 801);
            this.statview.TabIndex = 9;
            this.statview.XLabelFormat = "0.000";
            this.statview.YLabelFormat = "0.000";
            // 
            // btDatabase
            // 
            this.btDatabase.Appearance = System.Windows.Forms.Appearance.Button;
            this.btDatabase.BackColor = System.Drawing.Color.Transparent;
            this.btDatabase.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.btDatabase.BorderSize = 0;
            this.btDatabase.CheckedBackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.btDatabase.CheckedForeColor = System.Drawing.Color.FromArgb(0, 43, 55);
            this.btDatabase.ControlToBringToFront = this.panelDATABASE;
            this.btDatabase.Dock = System.Windows.Forms.DockStyle.Left;
            this.btDatabase.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.btDatabase.FlatAppearance.BorderSize = 0;
            this.btDatabase.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.btDatabase.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.btDatabase.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 55, 66);
            this.btDatabase.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btDatabase.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btDatabase.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.btDatabase.Image = global::WELDEFEN.App.PositionQC3D.Properties.Resources.db_24;
            this.btDatabase.Location = new System.Drawing.Point(128, 0);
            this.btDatabase.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.btDatabase.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 55, 66);
            this.btDatabase.Name = "btDatabase";
            this.btDatabase.Size = new System.Drawing.Size(64, 32);
            this.btDatabase.TabIndex = 7;
            this.btDatabase.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btDatabase.UseVisualStyleBackColor = false;
            this.btDatabase.CheckedChanged += new System.EventHandler(this.btDatabase_CheckedChanged);
            // 
            // btHOME
            // 
            this.btHOME.Appearance = System.Windows.Forms.Appearance.Button;
            this.btHOME.BackColor = System.Drawing.Color.Transparent;
            this.btHOME.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.btHOME.BorderSize = 0;
            this.btHOME.Checked = true;
            this.btHOME.CheckedBackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.btHOME.CheckedForeColor = System.Drawing.Color.FromArgb(0, 43, 55);
            this.btHOME.ControlToBringToFront = this.panelHOME;
            this.btHOME.Dock = System.Windows.Forms.DockStyle.Left;
            this.btHOME.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.btHOME.FlatAppearance.BorderSize = 0;
            this.btHOME.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.btHOME.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.btHOME.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 55, 66);
            this.btHOME.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btHOME.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btHOME.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.btHOME.Image = global::WELDEFEN.App.PositionQC3D.Properties.Resources.home_24;
            this.btHOME.Location = new System.Drawing.Point(64, 0);
            this.btHOME.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.btHOME.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 55, 66);
            this.btHOME.Name = "btHOME";
            this.btHOME.Size = new System.Drawing.Size(64, 32);
            this.btHOME.TabIndex = 2;
            this.btHOME.TabStop = true;
            this.btHOME.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btHOME.UseVisualStyleBackColor = false;
            this.btHOME.CheckedChanged += new System.EventHandler(this.btHOME_CheckedChanged);
            this.btHOME.Click += new System.EventHandler(this.btHOME_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBox1.Image = global::WELDEFEN.App.PositionQC3D.Properties.Resources.weldefen_x0;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(64, 32);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // flatFormButtonsHorizontal1
            // 
            this.flatFormButtonsHorizontal1.BackColor = System.Drawing.Color.Transparent;
            this.flatFormButtonsHorizontal1.CloseConfirmType = Abeo.Controls.ZeroCode.FlatCloseButton.CloseConfirmTypeEnum.Permission;
            this.flatFormButtonsHorizontal1.Dock = System.Windows.Forms.DockStyle.Right;
            this.flatFormButtonsHorizontal1.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatFormButtonsHorizontal1.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.flatFormButtonsHorizontal1.Location = new System.Drawing.Point(1431, 0);
            this.flatFormButtonsHorizontal1.Name = "flatFormButtonsHorizontal1";
            this.flatFormButtonsHorizontal1.Size = new System.Drawing.Size(139, 32);
            this.flatFormButtonsHorizontal1.TabIndex = 0;
            // 
            // flatStatusBar1
            // 
            this.flatStatusBar1.BackColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.flatStatusBar1.ClockColor = System.Drawing.Color.FromArgb(0, 141, 211);
            this.flatStatusBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flatStatusBar1.FixedHeight = 24;
            this.flatStatusBar1.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.flatStatusBar1.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.flatStatusBar1.FreeColor = System.Drawing.Color.FromArgb(0, 54, 66);
            this.flatStatusBar1.HighUseColor = System.Drawing.Color.FromArgb(229, 59, 39);
            this.flatStatusBar1.Location = new System.Drawing.Point(0, 843);
            this.flatStatusBar1.LowUseColor = System.Drawing.Color.FromArgb(134, 150, 0);
            this.flatStatusBar1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.flatStatusBar1.MediumUseColor = System.Drawing.Color.FromArgb(186, 135, 0);
            this.flatStatusBar1.Name = "flatStatusBar1";
            this.flatStatusBar1.Size = new System.Drawing.Size(1570, 24);
            // 
            // 
            // 
            this.flatStatusBar1.StatusItems.BackColorON = System.Drawing.Color.FromArgb(134, 150, 0);
            this.flatStatusBar1.StatusItems.BorderColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.flatStatusBar1.StatusItems.ForeColorON = System.Drawing.Color.FromArgb(0, 22, 33);
            this.flatStatusBar1.StatusItems.Items = "LH\r\nRH";
            this.flatStatusBar1.StatusItems.Location = new System.Drawing.Point(0, 0);
            this.flatStatusBar1.StatusItems.Name = "statusItems";
            this.flatStatusBar1.StatusItems.ShowBorder = true;
            this.flatStatusBar1.StatusItems.Size = new System.Drawing.Size(52, 150);
            this.flatStatusBar1.StatusItems.TabIndex = 8;
            this.flatStatusBar1.TabIndex = 0;
            // 
            // themeRoundButtons
            // 
            this.themeRoundButtons.BackColor = System.Drawing.Color.Transparent;
            this.themeRoundButtons.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.themeRoundButtons.BorderRadius = 10;
            this.themeRoundButtons.BorderThickness = 0;
            this.themeRoundButtons.ContentBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.themeRoundButtons.ContentBackColorChecked = System.Drawing.Color.FromArgb(0, 55, 66);
            this.themeRoundButtons.ContentBackColorMouseDown = System.Drawing.Color.FromArgb(0, 22, 33);
            this.themeRoundButtons.ContentBackColorMouseOver = System.Drawing.Color.FromArgb(0, 141, 211);
            this.themeRoundButtons.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.themeRoundButtons.ForeColorChecked = System.Drawing.Color.FromArgb(0, 33, 44);
            this.themeRoundButtons.ForeColorMouseDown = System.Drawing.Color.FromArgb(145, 161, 161);
            this.themeRoundButtons.ForeColorMouseOver = System.Drawing.Color.FromArgb(0, 33, 44);
            this.themeRoundButtons.ProgressBackColor = System.Drawing.Color.FromArgb(0, 55, 66);
            this.themeRoundButtons.ProgressForeColor = System.Drawing.Color.FromArgb(134, 150, 0);
            // 
            // logFileWatcher
            // 
            this.logFileWatcher.Interval = 3600000;
            this.logFileWatcher.LogDirectory = "./Logs/";
            // 
            // lv
            // 
            this.lv.BackColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.lv.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lv.ColorDateTime = System.Drawing.Color.FromArgb(85, 110, 118);
            this.lv.ColorDebug = System.Drawing.Color.FromArgb(98, 123, 131);
            this.lv.ColorError = System.Drawing.Color.FromArgb(229, 59, 39);
            this.lv.ColorFatal = System.Drawing.Color.FromArgb(218, 66, 129);
            this.lv.ColorInfo = System.Drawing.Color.FromArgb(0, 142, 212);
            this.lv.ColorNormal = System.Drawing.Color.FromArgb(239, 231, 212);
            this.lv.ColorTrace = System.Drawing.Color.FromArgb(98, 123, 131);
            this.lv.ColorWarning = System.Drawing.Color.FromArgb(186, 135, 0);
            this.lv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lv.Font = new System.Drawing.Font("Consolas", 9F);
            this.lv.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.lv.LineBuffer = 1000;
            this.lv.Location = new System.Drawing.Point(0, 5);
            this.lv.Name = "lv";
            this.lv.ReadOnly = true;
            this.lv.ShowDateTime = true;
            this.lv.Size = new System.Drawing.Size(1570, 801);
            this.lv.TabIndex = 8;
            this.lv.Text = "";
            this.lv.UpdateInterval = 100;
            // 
            // fds_LH
            // 
            this.fds_LH.BackColor = System.Drawing.Color.Transparent;
            this.fds_LH.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fds_LH.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.fds_LH.Location = new System.Drawing.Point(0, 0);
            this.fds_LH.Name = "fds_LH";
            this.fds_LH.Size = new System.Drawing.Size(744, 526);
            this.fds_LH.TabIndex = 0;
            this.fds_LH.Load += new System.EventHandler(this.fdsView1_Load);
            // 
            // fds_RH
            // 
            this.fds_RH.BackColor = System.Drawing.Color.Transparent;
            this.fds_RH.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fds_RH.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.fds_RH.Location = new System.Drawing.Point(0, 0);
            this.fds_RH.Name = "fds_RH";
            this.fds_RH.Size = new System.Drawing.Size(822, 526);
            this.fds_RH.TabIndex = 0;
            // 
            // FormMain
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(0, 55, 66);
            this.ClientSize = new System.Drawing.Size(1570, 867);
            this.Controls.Add(this.panelHOME);
            this.Controls.Add(this.panelSETTINGS);
            this.Controls.Add(this.panelDATABASE);
            this.Controls.Add(this.panelSTAT);
            this.Controls.Add(this.panelDASHBOARD);
            this.Controls.Add(this.panelLOG);
            this.Controls.Add(this.flatTitlePanel1);
            this.Controls.Add(this.flatStatusBar1);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormMain";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormMain_FormClosed);
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.panelDATABASE.ResumeLayout(false);
            this.panelLHRH.ResumeLayout(false);
            this.panelSETTINGS.ResumeLayout(false);
            this.flatSidePanel1.ResumeLayout(false);
            this.panelHOME.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.flatPanel1.ResumeLayout(false);
            this.panelDASHBOARD.ResumeLayout(false);
            this.panelLOG.ResumeLayout(false);
            this.flatTitlePanel1.ResumeLayout(false);
            this.panelSTAT.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        private Abeo.Controls.ZeroCode.FlatStatusBar flatStatusBar1;
        private Abeo.Controls.ZeroCode.FlatTitlePanel flatTitlePanel1;
        private Abeo.Controls.ZeroCode.FlatFormButtonsHorizontal flatFormButtonsHorizontal1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private Abeo.Controls.FlatExclusiveCheckedButton btHOME;
        private Abeo.Controls.FlatTheme themeTabButtons;
        private Abeo.Controls.FlatExclusiveCheckedButton btSETTINGS;
        private Abeo.Controls.Roundable.RoundBlinkLabel lblAutoManual;
        private Abeo.Controls.FlatPanel panelSETTINGS;
        private Abeo.Controls.FlatPanel panelHOME;
        private LotusAPI.Controls.LogView lv;
        private Abeo.Controls.FlatExclusiveCheckedButton btLOG;
        private Abeo.Controls.FlatPanel panelLOG;
        private Abeo.Controls.ZeroCode.FlatSidePanel flatSidePanel1;
        private Abeo.Controls.FlatExclusiveCheckedButton btSettingGeneral;
        private Abeo.Controls.FlatPropertyGrid pgridSetting;
        private Abeo.Controls.FlatTheme themeRoundButtons;
        private Abeo.Controls.FlatPanel panelBottom;
        private Abeo.Controls.FlatPanel panelLogHolder;
        private Abeo.Controls.FlatPanel flatPanel1;
        private Abeo.Controls.FlatLabel lblCarName;
    }
}
