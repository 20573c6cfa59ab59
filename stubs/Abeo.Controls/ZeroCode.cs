// Stand-in for the vendor's Abeo.Controls.ZeroCode: side and title panels, window buttons and status bar
// of a borderless form.
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic.Devices;

namespace Abeo.Controls.ZeroCode
{
    /// <summary>A side panel FixedWidth wide.</summary>
    public class FlatSidePanel : Panel
    {
        public int FixedWidth { get => Width; set => Width = value; }
    }

    /// <summary>A title bar FixedHeight high; dragging it moves its (borderless) form.</summary>
    public class FlatTitlePanel : Panel
    {
        Point _grab;
        public int FixedHeight { get => Height; set => Height = value; }

        protected override void OnMouseDown(MouseEventArgs e) { _grab = e.Location; base.OnMouseDown(e); }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            var f = FindForm();
            if (e.Button == MouseButtons.Left && f != null && f.WindowState == FormWindowState.Normal)
                f.Location += new Size(e.X - _grab.X, e.Y - _grab.Y);
        }
    }

    /// <summary>Holds only the close confirmation kinds used by FlatFormButtonsHorizontal.</summary>
    public class FlatCloseButton : Control
    {
        public enum CloseConfirmTypeEnum { None, Confirm, Permission }
    }

    /// <summary>
    /// Minimize, maximize/restore and close buttons for a borderless form, side by side. Close asks
    /// with a Yes/No box first unless CloseConfirmType is None.
    /// </summary>
    public class FlatFormButtonsHorizontal : Control
    {
        Rectangle? _normal;

        public FlatFormButtonsHorizontal()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
        }

        public FlatCloseButton.CloseConfirmTypeEnum CloseConfirmType { get; set; }

        int At(int x) => Math.Max(0, Math.Min(2, x * 3 / Math.Max(1, Width)));

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            var f = FindForm();
            if (f == null || e.Button != MouseButtons.Left) return;
            int i = At(e.X);
            if (i == 0) f.WindowState = FormWindowState.Minimized;
            else if (i == 1)
            {
                // Bounds rather than WindowState: it needs no window manager (none under Xvfb).
                if (_normal is Rectangle r) { f.Bounds = r; _normal = null; }
                else { _normal = f.Bounds; f.Bounds = Screen.FromControl(f).WorkingArea; }
            }
            else if (CloseConfirmType == FlatCloseButton.CloseConfirmTypeEnum.None
                || MessageBox.Show(f, "Close " + f.Text + "?", "Close", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                f.Close();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            int w = Width / 3, s = Math.Min(10, Height / 3);
            using (var p = new Pen(ForeColor, 1.5f))
                for (int i = 0; i < 3; i++)
                {
                    int x = i * w + (w - s) / 2, y = (Height - s) / 2;
                    if (i == 0) g.DrawLine(p, x, y + s, x + s, y + s);
                    else if (i == 1) g.DrawRectangle(p, x, y, s, s);
                    else { g.DrawLine(p, x, y, x + s, y + s); g.DrawLine(p, x, y + s, x + s, y); }
                }
        }
    }

    /// <summary>The Items lines (one per line of text) side by side, each a box in the ON colours.</summary>
    public class StatusItems : Control
    {
        string _items;

        public StatusItems() { ResizeRedraw = true; }

        public Color BackColorON { get; set; }
        public Color BorderColor { get; set; }
        public Color ForeColorON { get; set; }
        public string Items { get => _items; set { _items = value; Invalidate(); } }
        public bool ShowBorder { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            var lines = (_items ?? "").Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            if (lines.Length == 0) return;
            int w = Width / lines.Length;
            using (var back = new SolidBrush(BackColorON))
            using (var pen = new Pen(BorderColor))
                for (int i = 0; i < lines.Length; i++)
                {
                    var r = new Rectangle(i * w + 1, 2, w - 2, Height - 5);
                    e.Graphics.FillRectangle(back, r);
                    if (ShowBorder) e.Graphics.DrawRectangle(pen, r);
                    Draw.Text(e.Graphics, lines[i], Font, ForeColorON, r, ContentAlignment.MiddleCenter);
                }
        }
    }

    /// <summary>
    /// A bottom bar of FixedHeight: StatusItems on the left, then on the right the physical memory in use
    /// (a bar in the low/medium/high use colours over FreeColor) and the clock, refreshed every second.
    /// </summary>
    public class FlatStatusBar : Control
    {
        readonly Timer _timer = new Timer { Interval = 1000 };
        readonly ComputerInfo _info = new ComputerInfo();
        double _used;

        public FlatStatusBar()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            StatusItems.Dock = DockStyle.Left;
            Controls.Add(StatusItems);
            _timer.Tick += (s, e) => Refresh_();
            Refresh_();
            _timer.Start();
            Disposed += (s, e) => _timer.Dispose();
        }

        public Color ClockColor { get; set; }
        public Color FreeColor { get; set; }
        public Color HighUseColor { get; set; }
        public Color LowUseColor { get; set; }
        public Color MediumUseColor { get; set; }
        public int FixedHeight { get => Height; set => Height = value; }
        public StatusItems StatusItems { get; } = new StatusItems();

        void Refresh_()
        {
            _used = 1 - (double)_info.AvailablePhysicalMemory / Math.Max(1UL, _info.TotalPhysicalMemory);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            string clock = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            int cw = (int)g.MeasureString(clock, Font).Width + 10;
            Draw.Text(g, clock, Font, ClockColor, new Rectangle(Width - cw, 0, cw, Height), ContentAlignment.MiddleCenter);
            var bar = new Rectangle(Width - cw - 160, 3, 150, Height - 6);
            using (var b = new SolidBrush(FreeColor)) g.FillRectangle(b, bar);
            using (var b = new SolidBrush(_used < 0.5 ? LowUseColor : _used < 0.8 ? MediumUseColor : HighUseColor))
                g.FillRectangle(b, bar.X, bar.Y, (int)(bar.Width * _used), bar.Height);
            Draw.Text(g, "RAM " + _used.ToString("P0"), Font, ForeColor, bar, ContentAlignment.MiddleCenter);
        }
    }
}
