using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using LotusAPI;
using LotusAPI.MV;

namespace WELDEFEN.App.ValleNor.UI
{
    /// <summary>
    /// Editor of a scan position's holes: ROI and SearchRegion are read-only in the grid, so they
    /// are dragged here on the model cloud's normal map.
    /// </summary>
    public class MultiHoleLocatorConfigEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) => UITypeEditorEditStyle.Modal;

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // A copy is edited, so Cancel leaves the config as it was.
            var config = JsonUtils.Read<MultiHoleLocatorConfig>(JsonUtils.ToJson(value ?? new MultiHoleLocatorConfig()));
            using (var form = new FormHoleLocator(config))
                return form.ShowDialog() == DialogResult.OK ? config : value;
        }

        class FormHoleLocator : Form
        {
            readonly MultiHoleLocatorConfig _config;
            readonly PictureBox _picture = new PictureBox { SizeMode = PictureBoxSizeMode.AutoSize };
            readonly ListBox _list = new ListBox { Dock = DockStyle.Top, Height = 150 };
            readonly PropertyGrid _grid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };
            readonly Label _hint = new Label { Dock = DockStyle.Top, Height = 40 };
            readonly Label _file = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };
            HoleROI _pending = null;
            Point _start;
            Rectangle _drag = Rectangle.Empty;

            public FormHoleLocator(MultiHoleLocatorConfig config)
            {
                _config = config;
                Text = "Holes";
                Size = new Size(1200, 800);
                var top = new Panel { Dock = DockStyle.Top, Height = 32 };
                var btFile = new Button { Text = "Model file...", Dock = DockStyle.Left, Width = 120 };
                btFile.Click += (o, e) => ChooseModelFile();
                top.Controls.AddRange(new Control[] { _file, btFile });

                var side = new Panel { Dock = DockStyle.Right, Width = 320 };
                var btRemove = new Button { Text = "Remove hole", Dock = DockStyle.Top };
                btRemove.Click += (o, e) => { if (_list.SelectedItem is HoleROI roi) _config.ROIs.Remove(roi); _pending = null; RefreshHoles(); };
                var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
                var btCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
                var btOK = new Button { Text = "OK", DialogResult = DialogResult.OK };
                buttons.Controls.AddRange(new Control[] { btCancel, btOK });
                side.Controls.AddRange(new Control[] { _grid, btRemove, _list, _hint, buttons });
                _list.SelectedIndexChanged += (o, e) => { _grid.SelectedObject = _list.SelectedItem; _picture.Invalidate(); };
                _grid.PropertyValueChanged += (o, e) => _picture.Invalidate();

                var view = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
                view.Controls.Add(_picture);
                _picture.MouseDown += (o, e) => { _start = e.Location; _drag = new Rectangle(e.Location, Size.Empty); };
                _picture.MouseMove += (o, e) => { if (e.Button == MouseButtons.Left) { _drag = Rect(_start, e.Location); _picture.Invalidate(); } };
                _picture.MouseUp += (o, e) => DragDone(Rect(_start, e.Location));
                _picture.Paint += Picture_Paint;
                Controls.AddRange(new Control[] { view, side, top });
                AcceptButton = btOK;
                CancelButton = btCancel;
                ShowModel();
                RefreshHoles();
            }

            static Rectangle Rect(Point a, Point b) => Rectangle.FromLTRB(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Max(a.X, b.X), Math.Max(a.Y, b.Y));

            void ChooseModelFile()
            {
                using (var dlg = new OpenFileDialog { Filter = "Organized cloud (*.asd)|*.asd|All files (*.*)|*.*" })
                {
                    if (dlg.ShowDialog() != DialogResult.OK) return;
                    _config.ModelFile = dlg.FileName;
                    ShowModel();
                }
            }

            void ShowModel()
            {
                _file.Text = _config.ModelFile;
                try
                {
                    _picture.Image = _config.ModelFile == "" ? null : new Pointcloud(GObject.ReadASD(_config.ModelFile)).NormalMat.ToBitmap();
                }
                catch (Exception ex) { Logger.Error(ex.Message); }
            }

            /// <summary>The first drag makes a new hole with that ROI; the next one is its search region.</summary>
            void DragDone(Rectangle rect)
            {
                _drag = Rectangle.Empty;
                if (rect.Width < 2 || rect.Height < 2) { _picture.Invalidate(); return; }
                if (_pending == null)
                {
                    _pending = new HoleROI { ROI = rect };
                    _config.ROIs.Add(_pending);
                }
                else
                {
                    _pending.SearchRegion = rect;
                    _pending = null;
                }
                RefreshHoles();
            }

            void RefreshHoles()
            {
                var selected = _pending ?? _list.SelectedItem;
                _list.Items.Clear();
                _config.ROIs.ForEach(x => _list.Items.Add(x));
                if (selected != null && _list.Items.Contains(selected)) _list.SelectedItem = selected;
                _hint.Text = _pending == null ? "Drag a hole's ROI on the normal map." : "Drag the search region of the new hole.";
                _grid.Refresh();
                _picture.Invalidate();
            }

            void Picture_Paint(object sender, PaintEventArgs e)
            {
                foreach (var roi in _config.ROIs)
                {
                    int width = roi == _list.SelectedItem ? 3 : 1;
                    using (var pen = new Pen(Color.Lime, width)) e.Graphics.DrawRectangle(pen, Rectangle.Round(roi.ROI));
                    using (var pen = new Pen(Color.Yellow, width)) e.Graphics.DrawRectangle(pen, Rectangle.Round(roi.SearchRegion));
                }
                if (!_drag.IsEmpty) e.Graphics.DrawRectangle(Pens.White, _drag);
            }
        }
    }
}
