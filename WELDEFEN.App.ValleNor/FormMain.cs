/*
 * Builds the main window's behaviour around two FDS views, one for the LH side and one for the RH
 * side. The constructor wires logging, global state and the GUI, then opens the home tab. The
 * title-bar buttons switch tabs. The Database, Dashboard and Stat tabs each borrow the single
 * panelLHRH selector and load the query of whichever side's database btLH picks. A double-click on
 * the mode label toggles auto/manual, which is pushed to both FDS views and to Global. The single
 * LogView instance is reparented between the home tab's bottom panel and the Log tab.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Abeo.Controls;
using LotusAPI;
using LotusAPI.Controls;
using LotusAPI.Data;
using LotusAPI.Dialogs;
using LotusAPI.Utils;
using WELDEFEN.App.PositionQC3D.Properties;
using WELDEFEN.App.ValleNor.UI;

namespace WELDEFEN.App.ValleNor
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Auto mode has no separate flag here: the label's blink state is the source of truth, and
        /// Global.IsAuto is only a copy written by SetAuto.
        /// </summary>
        private bool IsAuto => lblAutoManual.BlinkEnable;

        private bool IsManual => !IsAuto;

        /// <summary>
        /// Throws instead of returning false, so callers must expect an exception when no model is
        /// loaded.
        /// </summary>
        public void AssertCrrModelNotNull()
        {
            if (_crrModel == null)
                throw new Exception("Current model is null!");
        }

        private void AssertCurrentResultNotNull()
        {
            if (_crrResult == null)
                throw new Exception("Current result is null!");
        }

        public CarModelConfig _crrModel = null;
        private Result _crrResult = null;
        /// <summary>
        /// One result window is created with the form and reused for every double-clicked row.
        /// </summary>
        private FormResultView _resultView = new FormResultView();

        public FormMain()
        {
            // InitializeComponent must run first, because lv, logFileWatcher and the other
            // controls used below are created there.
            InitializeComponent();

            Global.MainForm = this;

            Registry.SetApplicationName(@"WELDEFEN\App\ValleNor");
            Logger.Add(new LogViewLogger(lv));
            // Overrides the designer's directory before Start; the designer's one-hour interval
            // (3600000 ms) is kept.
            logFileWatcher.LogDirectory = Global.LogDir;
            logFileWatcher.LogFileChangedEvent += LogFileWatcher_LogFileChangedEvent;
            logFileWatcher.Start();

            lv.ShowDateTime = true;

            Logger.EnableDevDebug = true;
            // Library.Initialize runs before Global.Init, and both run before InitGUI, which reads
            // Global.Settings and the FDS ids.
            Library.Initialize();
            Global.Init();
            // The designer subscribed FormMain_FormClosed earlier, so on close Global.Terminate
            // runs before this Global.DisconnectAll.
            FormClosed += (o, e) => { Global.DisconnectAll(); };


            Registry.ReloadOnRead = true;

            InitGUI();

            // The designer puts lv in panelLOG; adding it here takes it out of that panel, since a
            // control has one parent.
            panelLogHolder.Controls.Add(lv);

            btHOME.Checked = true;
        }

        private void LogFileWatcher_LogFileChangedEvent()
        {
            // Empties the view whenever the watcher reports a change of log file.
            lv.Clear();
        }
        private void InitGUI()
        {
            pgridSetting.SelectedObject = Global.Settings;

            // Only the LH view's model changes drive the model label below.
            fds_LH.Init(Global.FDSID_LH);
            fds_RH.Init(Global.FDSID_RH);
            fds_LH.ModelChangedEvent += Fds_LH_ModelChangedEvent;

            //Db view
            dbview.DataView.ColorMaps = new List<ColorMap>()
            {
                new ColorMap()
                {
                    // Result cells valued "NG" are shown red and "SP" yellow; any other value
                    // keeps the default colours.
                    ColumnName =  "Result",
                    Value = "NG",
                    BackColor = SolarizedColorPalette.Red,
                    ForeColor = SolarizedColorPalette.Base03,
                },
                new ColorMap()
                {
                    ColumnName =  "Result",
                    Value = "SP",
                    BackColor = SolarizedColorPalette.Yellow,
                    ForeColor = SolarizedColorPalette.Base03,
                },
            };

            //DashBoard view
            dashboard.ChartColorMap = Global.ChartColorMap;

            //DB view
            dbview.DisplayColumns = MyDatabase.DisplayedColumns;

            //Stat view
            statview.ModelColumnName = "Model";

            
            //common
            btLH.Checked = true;

            // Registers an action with the login dialog under a code; it opens the type editor and
            // re-localizes only if that dialog returns true.
            DialogLogin.AddAction("ADMIN_CODE_PLACEHOLDER", () =>
            {
                if (TypeUtils.ShowTypeEditorDialog(false))
                    Global.Localize();
            });
        }

        private void SwitchDB()
        {
            try
            {
                // The chained assignment gives dbview and dashboard the same query, taken from LH
                // when btLH is checked and otherwise from RH; an exception from either side's DB
                // is logged, not thrown.
                dbview.Query = dashboard.Query = btLH.Checked ? fds_LH.DB.Query : fds_RH.DB.Query;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }            
        }

        private void Fds_LH_ModelChangedEvent(CarModelConfig model)
        {
            Action updateLabel = () =>
            {
                try
                {
                    // A null model shows "N/A" after the prefix instead of throwing.
                    lblCarName.Text = @"모델: " + ((model == null) ? "N/A" : model.ToString());
                }
                catch (Exception ex)
                {
                    Logger.Error(ex.Message);
                }
            };
            // The event may be raised off the UI thread, so the label update is queued with
            // BeginInvoke and does not block the caller.
            if (InvokeRequired)
                BeginInvoke(updateLabel);
            else
                updateLabel();
        }

        internal void GotoHome()
        {
            btHOME.Checked = true;
        }

        public Bitmap GetScreenShot()
        {
            // Switching to home first makes the capture show the home panel whatever tab was open.
            GotoHome();

            return ControlUtils.GetScreenCrop(this);
        }

        private void SetAuto(bool auto)
        {
            lblAutoManual.Text = auto ? @"AUTO" : @"MANUAL";
            lblAutoManual.Icon = auto ? Resources.run_24_1 : Resources.manual_24;

            // Both sides get the same mode, so LH and RH never run in different modes through this
            // path.
            fds_LH.SetAuto(auto);
            fds_RH.SetAuto(auto);

            lblAutoManual.BlinkEnable = auto;
            Global.IsAuto = auto;

            //설정 버튼 off
            btSETTINGS.Visible = !auto;

        }

        private void lblAutoManual_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // The toggle must come before the IsAuto read, because IsAuto returns the new
                // blink state; SetAuto then writes the same value back and syncs the text, icon,
                // views and Global.
                lblAutoManual.BlinkEnable ^= true;

                if (IsAuto)
                {
                    SetAuto(true);
                }
                else
                {
                    SetAuto(false);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        private void btSettingGeneral_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        private void btHOME_Click(object sender, EventArgs e)
        {
            try
            {
                // btSETTINGS also uses this handler but matches neither branch, so it leaves lv
                // where it is.
                FlatExclusiveCheckedButton btn = sender as FlatExclusiveCheckedButton;

                if (btn == btHOME)
                {
                    // Moves the shared log view back under the home tab; btLOG moves it into the
                    // full-size log tab.
                    panelLogHolder.Controls.Add(lv);
                }
                else if (btn == btLOG)
                {
                    panelLOG.Controls.Add(lv);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        private void btSettingGeneral_Click(object sender, EventArgs e)
        {
            try
            {
                FlatExclusiveCheckedButton btn = sender as FlatExclusiveCheckedButton;

                if (btn == btSettingGeneral)
                {
                    // Re-binds the grid so it shows the current Global.Settings object.
                    pgridSetting.SelectedObject = Global.Settings;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        private void btHOME_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void FormMain_Load(object sender, EventArgs e)
        {
            Cursor = Cursors.Default;
        }

        private void fdsView1_Load(object sender, EventArgs e)
        {

        }

        private void btSETTINGS_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                FlatExclusiveCheckedButton btn = sender as FlatExclusiveCheckedButton;

                // Runs only when Settings is being checked, not when it is unchecked.
                if (btn == btSETTINGS && btn.Checked)
                {
                    if (!DialogUtils.AskForPermission())
                    {
                        // Checking home moves the exclusive selection away from Settings, so a
                        // refused permission leaves the settings panel hidden.
                        GotoHome();
                        return;
                    }

                    // Selects the General page so its property grid is brought to front.
                    btSettingGeneral.Checked = true;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        private void flatTitlePanel1_Paint(object sender, PaintEventArgs e)
        {

        }

        private void btDatabase_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (btDatabase.Checked)
                {
                    // panelLHRH is one instance shared by the three data tabs; each handler moves
                    // it into its own panel when that tab opens.
                    panelDATABASE.Controls.Add(panelLHRH);
                    dbview.Query = btLH.Checked ? fds_LH.DB.Query : fds_RH.DB.Query;
                    // Refresh happens only on check; unchecking the tab does nothing.
                    dbview.Update();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        private void btDashboard_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (btDashboard.Checked)
                {
                    panelDASHBOARD.Controls.Add(panelLHRH);
                    dashboard.Query = btLH.Checked ? fds_LH.DB.Query : fds_RH.DB.Query;
                    dashboard.Update();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        private void btSTAT_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (btSTAT.Checked)
                {
                    panelSTAT.Controls.Add(panelLHRH);
                    statview.Query = btLH.Checked ? fds_LH.DB.Query : fds_RH.DB.Query;
                    statview.Update();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        private void label1_Click(object sender, EventArgs e)
        {

        }

        private void roundButton1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Shared by btLH and btRH; re-runs the handler of whichever data tab is open so it reloads
        /// from the newly chosen side. Passing null is accepted because those handlers ignore their
        /// arguments.
        /// </summary>
        private void btLH_CheckedChanged(object sender, EventArgs e)
        {
            if (btDatabase.Checked)
                btDatabase_CheckedChanged(null, null);
            else if (btDashboard.Checked)
                btDashboard_CheckedChanged(null, null);
            else if (btSTAT.Checked)
                btSTAT_CheckedChanged(null, null);
        }

        private void dbview_ItemDoubleClickEvent(FlatListView sender, FlatListView.ItemDoubleClickEventArgs e)
        {
            try
            {
                // The selected row must have a "ResultDir" column; if it is missing, the failure
                // is logged and no window opens.
                _resultView.SetResultPath(e.SelectedRow["ResultDir"]);
                _resultView.Show();
                _resultView.BringToFront();
                _resultView.Activate();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {

        }

        private void FormMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs before the constructor's DisconnectAll handler, since it was subscribed first.
            Global.Terminate();
        }

        /// <summary>
        /// These controls are created and laid out in InitializeComponent.
        /// </summary>
        private SplitContainer splitContainer1;

        private FDSView fds_LH;
        private FDSView fds_RH;

        private FlatExclusiveCheckedButton btDashboard;
        private FlatExclusiveCheckedButton btDatabase;

        private FlatPanel panelDASHBOARD;
        private FlatPanel panelDATABASE;

        private SimpleDatabaseView dbview;
        private SimpleDashboardView dashboard;
        private FlatPanel panelLHRH;
        private Abeo.Controls.Roundable.RoundButton btLH;
        private Abeo.Controls.Roundable.RoundButton btRH;
        private FlatExclusiveCheckedButton btSTAT;
        private SimpleStatView statview;
        private FlatPanel panelSTAT;
        private LogFileWatcher logFileWatcher;
    }
}
