/*
 * Runs the station's main window. The constructor routes Logger output to the log view, starts
 * Global and stops it again when the form closes, then binds the pages to MyDB and Global data.
 * The database, dashboard and Cpk buttons each refresh their own page when it becomes checked. The
 * Cpk page hands its inputs and the chart to Cpk.CalcStats and shows the table that comes back.
 * The models page edits Global.Models in place and rebinds the list after each change.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Abeo.Controls;
using LotusAPI;
using LotusAPI.Controls;

namespace WELDEFEN.App.PositionQC3D
{
    /// <summary>
    /// Main window: a title bar of exclusive buttons, each bringing its page to the front; the
    /// station is initialized on creation and terminated on close.
    /// </summary>
    public partial class FormMain : Form
    {
        public FormMain()
        {
            InitializeComponent();

            // Added before Global.Init so that messages logged during initialization can already
            // reach the log view.
            Logger.Add(new LogViewLogger(lv));
            Global.Init();
            FormClosed += (o, e) => { Global.Terminate(); };

            InitGUI();
            // Set last because its CheckedChanged handler refreshes dbview, which needs the query
            // that InitGUI binds; the change from unchecked to checked fills the first page.
            btDatabase.Checked = true;
        }

        private void InitGUI()
        {
            dbview.DisplayColumns = MyDB.DisplayColumns;
            // The database view and the dashboard are given the same query object.
            dbview.Query = dashboard.Query = MyDB.Query;
            dashboard.ChartColorMap = Global.ChartColorMap;
            pgridSetting.SelectedObject = Global.Setting;
            lbModels.DataSource = Global.Models;
        }

        private void btDatabase_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (btDatabase.Checked) dbview.Update();
            }
            catch (Exception ex) { Logger.Error(ex.Message); }
        }

        private void btDashboard_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (btDashboard.Checked) dashboard.Update();
            }
            catch (Exception ex) { Logger.Error(ex.Message); }
        }

        private void btCpk_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Car types come from the models, which the models page may have changed.
                if (btCpk.Checked) cbCarType.DataSource = Global.Models.Select(x => x.CarType).Distinct().ToList();
            }
            catch (Exception ex) { Logger.Error(ex.Message); }
        }

        private void btCalc_Click(object sender, EventArgs e)
        {
            try
            {
                // The count comes from the up-down, which allows 0 to 100000 and starts at 30.
                // cbUnit passes "days" or "samples" as text, or an empty string if nothing is
                // chosen.
                gridStats.DataSource = Cpk.CalcStats(chart, cbCarType.Text, cbPoint.Text, cbParameter.Text, (int)nudSampleCount.Value, cbUnit.Text);
            }
            catch (Exception ex) { Logger.Error(ex.Message); }
        }

        private void btSettingObject_Click(object sender, EventArgs e)
        {
            try
            {
                if (sender == btSettingGeneral) pgridSetting.SelectedObject = Global.Setting;
                else if (sender == btSettingPlc) pgridSetting.SelectedObject = Global.Plc.Setting;
                else if (sender == btSettingDotPin) pgridSetting.SelectedObject = Global.DotPin.Setting;
            }
            catch (Exception ex) { Logger.Error(ex.Message); }
        }

        private void lbModels_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With no selection, SelectedItem is null and the grid goes empty.
            pgridModel.SelectedObject = lbModels.SelectedItem;
        }

        private void btModelAdd_Click(object sender, EventArgs e)
        {
            Global.Models.Add(new ModelConfig());
            RefreshModels();
        }

        private void btModelRemove_Click(object sender, EventArgs e)
        {
            // If nothing is selected, nothing is removed, but the list is still rebound.
            if (lbModels.SelectedItem is ModelConfig m) Global.Models.Remove(m);
            RefreshModels();
        }

        private void btModelSave_Click(object sender, EventArgs e)
        {
            Global.SaveModels();
            RefreshModels();
        }

        private void RefreshModels()
        {
            // Clearing first forces a real rebind; assigning the same list again would leave the
            // list box showing the old items, since a List raises no change events.
            lbModels.DataSource = null;
            lbModels.DataSource = Global.Models;
        }
    }
}
