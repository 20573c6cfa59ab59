/*
 * Drives one inspection station. Init builds its FDSProg, hands it the cloud and pin map views and
 * listens to its input poller. In MANUAL mode the command buttons reconnect the robot or scanner
 * and edit settings and models; SetAuto disables them and opens the input handler. In AUTO mode a
 * model pin starts a new Result, and each scan-position pin captures a cloud, measures hole
 * shifts, writes them to the robot if they are within limits and answers OK or NG. The last
 * position of a model saves the result together with a screenshot and a database row.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LotusAPI;
using LotusAPI.Controls;
using LotusAPI.Controls.Editors;
using LotusAPI.HW;
using LotusAPI.HW.UI;
using LotusAPI.Math;
using LotusAPI.Robotics;

namespace WELDEFEN.App.ValleNor.UI
{
    /// <summary>
    /// One station on the home page: owns its FDSProg, shows its cloud and pin map, offers the
    /// manual commands in MANUAL, and in AUTO runs the inspection that the robot's input signals ask for.
    /// </summary>
    public partial class FDSView : UserControl
    {
        public delegate void ModelChangedEventHandler(CarModelConfig model);
        public event ModelChangedEventHandler ModelChangedEvent;

        public FDSProg Prog { get; private set; }
        public MyDatabase DB => Prog?.DB;

        /// <summary>
        /// _auto gates the input handler. _model and _result are set together when a model pin
        /// arrives, and every scan position after it uses them.
        /// </summary>
        bool _auto = false;
        CarModelConfig _model = null;
        Result _result = null;

        public FDSView()
        {
            InitializeComponent();
        }

        public void Init(string id)
        {
            try
            {
                lblTitle.Text = id;
                Prog = new FDSProg(id);
                Prog.PinmapView = PinmapView;
                Prog.CloudViewer = CloudViewer;
                Prog.Init();
                // Any exception is logged and skips the remaining steps, so if Prog.Init throws,
                // the input handler is never attached.
                Prog.InputPoller.InputSignalReceivedEvent += InputPoller_InputSignalReceivedEvent;
                Prog.SetupInputPoller();
            }
            catch (Exception ex) { Logger.Error(ex.Message); }
        }

        public void SetAuto(bool auto)
        {
            _auto = auto;
            panelCommands.Enabled = !auto;
        }

        private void btRobot_Click(object sender, EventArgs e)
        {
            // ConnectRobot leaves the poller stopped, so it is set up again on the new connection.
            if (Prog.ConnectRobot()) Prog.SetupInputPoller();
        }

        private void btScanner_Click(object sender, EventArgs e)
        {
            Prog.ConnectScanner();
        }

        private void btSettings_Click(object sender, EventArgs e)
        {
            new FormObjectEditor(Prog.Settings).ShowDialog();
        }

        private void btModels_Click(object sender, EventArgs e)
        {
            try
            {
                var models = (List<CarModelConfig>)new ObjectListEditor_<CarModelConfig>().EditValue(null, null, Prog.Models);
                // Cancel gives the same list back.
                if (models == Prog.Models) return;
                Prog.Models = models;
                Prog.SaveModels();
                // Reloading initializes the edited models (hole templates) against the scanner.
                Prog.LoadModels();
            }
            catch (Exception ex) { Logger.Error(ex.Message); }
        }

        /// <summary>
        /// In AUTO, an input pin named after a model selects it; one named after a scan position of
        /// the current model runs that position.
        /// </summary>
        private void InputPoller_InputSignalReceivedEvent(PinInfo pin)
        {
            try
            {
                if (!_auto || pin == null) return;
                // Models are matched first, so a pin named like both a model and a scan position
                // selects the model.
                var model = Prog.Models.Find(x => x.Name == pin.Name);
                if (model != null)
                {
                    _model = model;
                    // A fresh Result is made per model selection, so the positions run afterwards
                    // fill a new record.
                    _result = new Result(Prog.Identifier, model);
                    ModelChangedEvent?.Invoke(model);
                    return;
                }
                // Before any model is selected, _model is null and the index stays -1, so
                // scan-position pins are ignored.
                int index = _model?.ScanPositions.FindIndex(x => x.Name == pin.Name) ?? -1;
                if (index >= 0) RunScanPosition(index);
            }
            catch (Exception ex) { Logger.Error(ex.Message); }
        }

        private void RunScanPosition(int index)
        {
            // This position's slot is replaced, so running the same position twice keeps only the
            // latest data.
            var data = _result.Data[index] = new Result.VisionData();
            try
            {
                data.Scene = Prog.CapturePointcloud();
                // The viewer is updated on the UI thread without waiting; BeginInvoke needs a
                // window handle, hence the check.
                if (IsHandleCreated) BeginInvoke((Action)(() => CloudViewer.Cloud = data.Scene));
                foreach (var roi in _model.ScanPositions[index].HoleLocatorConfig.ROIs)
                {
                    Point3f hole = roi.CalcHolePosition(Prog.Scanner, data.Scene).Point, taught = roi.HolePosition.Point;
                    // For example, hole (10.5, 20, 5) against taught (10, 20, 5) gives a
                    // difference of (0.5, 0, 0) in scanner coordinates. TransformVector maps it
                    // into robot axes, and with an identity matrix and an Xoffset of 0.1 the
                    // stored X shift is 0.6.
                    Vector3f shift = Prog.RobotScannerMatrix.TransformVector(new Vector3f(hole.X - taught.X, hole.Y - taught.Y, hole.Z - taught.Z));
                    // ShiftData keeps the measured hole position and ShiftAmount keeps the
                    // corrected shift, index for index.
                    data.ShiftData.Add(new RobotPose { X = hole.X, Y = hole.Y, Z = hole.Z });
                    data.ShiftAmount.Add(new RobotPose { X = shift.X + roi.Xoffset, Y = shift.Y + roi.Yoffset, Z = shift.Z + roi.Zoffset });
                    Logger.Info($"[{Prog.Identifier}] Hole {hole}, shift ({data.ShiftAmount.Last()})");
                }
                FDSProg.Limit lo = Prog.Settings.LowerShiftLimit, hi = Prog.Settings.UpperShiftLimit;
                // Limits are inclusive on all three axes. With no ROIs, All returns true and the
                // position is OK with nothing written.
                data.OK = data.ShiftAmount.All(s => s.X >= lo.X && s.X <= hi.X && s.Y >= lo.Y && s.Y <= hi.Y && s.Z >= lo.Z && s.Z <= hi.Z);
                if (data.OK)
                {
                    // Shift i goes to robot position variable ShiftVariableStartNumber + i; a
                    // start of 10 with three ROIs fills 10, 11 and 12.
                    for (int i = 0; i < data.ShiftAmount.Count; i++)
                        Prog.Robot.SetPositionValue(_model.ShiftVariableStartNumber + i, data.ShiftAmount[i]);
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"[{Prog.Identifier}] " + ex.Message);
                // Any failure, including one partway through the robot writes, reports NG.
                data.OK = false;
            }
            Prog.SendSignal(data.OK ? "OK" : "NG");

            // Only the model's last scan position saves the result; earlier positions just answer.
            if (index == _model.ScanPositions.Count - 1)
            {
                // Invoke runs the capture on the main form's thread and waits for the bitmap.
                _result.Screenshot = (Bitmap)Global.MainForm.Invoke((Func<Bitmap>)Global.MainForm.GetScreenShot);
                _result.SaveResult();
                _result.SaveDB(DB);
            }
        }
    }
}
