// Stand-in for the vendor's Abeo.Controls: colour palette, flat panel/label/button, property grid, theme.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Abeo.Controls
{
    public static class SolarizedColorPalette
    {
        public static Color Base03 = Color.FromArgb(0, 43, 54);
        public static Color Yellow = Color.FromArgb(181, 137, 0);
        public static Color Orange = Color.FromArgb(203, 75, 22);
        public static Color Red = Color.FromArgb(220, 50, 47);
        public static Color Blue = Color.FromArgb(38, 139, 210);
        public static Color Green = Color.FromArgb(133, 153, 0);
    }

    /// <summary>Colours a list row whose ColumnName cell equals Value.</summary>
    public class ColorMap
    {
        public string ColumnName { get; set; }
        public string Value { get; set; }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
    }

    public class FlatPanel : Panel { }

    public class FlatLabel : Label { }

    /// <summary>
    /// A flat button that stays checked. Checking it unchecks the other such buttons of its parent and
    /// brings ControlToBringToFront to the front (pages are stacked Dock=Fill panels).
    /// </summary>
    public class FlatExclusiveCheckedButton : RadioButton
    {
        readonly Mouse _m;

        public FlatExclusiveCheckedButton()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            _m = new Mouse(this);
        }

        public Color BorderColor { get; set; }
        public int BorderSize { get; set; }
        public Color CheckedBackColor { get; set; }
        public Color CheckedForeColor { get; set; }
        public Color MouseDownBackColor { get; set; }
        public Color MouseOverBackColor { get; set; }
        public Control ControlToBringToFront { get; set; }

        protected override void OnCheckedChanged(EventArgs e)
        {
            // Siblings are unchecked and the page raised before the handlers run, so a handler may
            // check another button (e.g. go back home) and that one wins.
            if (Checked)
            {
                if (Parent != null)
                    foreach (var b in Parent.Controls.OfType<FlatExclusiveCheckedButton>().Where(b => b != this).ToList())
                        b.Checked = false;
                ControlToBringToFront?.BringToFront();
            }
            Invalidate();
            base.OnCheckedChanged(e);
        }

        // Checked set in the designer comes before the page is in the form: raise it when shown.
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (Checked) ControlToBringToFront?.BringToFront();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            var back = _m.Down ? MouseDownBackColor : _m.Over ? MouseOverBackColor : Checked ? CheckedBackColor : Color.Empty;
            if (back.A > 0) using (var b = new SolidBrush(back)) g.FillRectangle(b, ClientRectangle);
            var r = Rectangle.Inflate(ClientRectangle, -2, -2);
            if (Image != null) g.DrawImage(Image, Draw.Align(r, Image.Size, ImageAlign));
            Draw.Text(g, Text, Font, Checked && CheckedForeColor != Color.Empty ? CheckedForeColor : ForeColor, r, TextAlign);
            if (BorderSize > 0)
                using (var p = new Pen(BorderColor, BorderSize))
                    g.DrawRectangle(p, BorderSize / 2, BorderSize / 2, Width - BorderSize, Height - BorderSize);
        }
    }

    /// <summary>
    /// Mono's PropertyGrid lacks these colour properties (checked by reflection), so they are declared
    /// here and only kept: Mono draws the grid in its own colours for these parts.
    /// </summary>
    public class FlatPropertyGrid : PropertyGrid
    {
        public new Color SelectedItemWithFocusBackColor { get; set; }
        public new Color SelectedItemWithFocusForeColor { get; set; }
        public new Color CategorySplitterColor { get; set; }
        public new Color DisabledItemForeColor { get; set; }
        public new Color CommandsBorderColor { get; set; }
        public new Color HelpBorderColor { get; set; }
        public new Color ViewBorderColor { get; set; }
    }

    /// <summary>A set of colours and border sizes that the designer keeps for a group of controls.</summary>
    public class FlatTheme : Component
    {
        public FlatTheme(IContainer container) { container?.Add(this); }
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
        public Color ContentBackColor { get; set; }
        public Color ContentBackColorChecked { get; set; }
        public Color ContentBackColorMouseDown { get; set; }
        public Color ContentBackColorMouseOver { get; set; }
        public Color ForeColor { get; set; }
        public Color ForeColorChecked { get; set; }
        public Color ForeColorMouseDown { get; set; }
        public Color ForeColorMouseOver { get; set; }
        public Color ProgressBackColor { get; set; }
        public Color ProgressForeColor { get; set; }
        public int BorderRadius { get; set; }
        public int BorderThickness { get; set; }
    }

    /// <summary>Whether the mouse is over or pressed (left button) on a control, which is redrawn on change.</summary>
    internal class Mouse
    {
        public bool Over, Down;
        public Mouse(Control c)
        {
            c.MouseEnter += (s, e) => { Over = true; c.Invalidate(); };
            c.MouseLeave += (s, e) => { Over = Down = false; c.Invalidate(); };
            c.MouseDown += (s, e) => { Down = e.Button == MouseButtons.Left; c.Invalidate(); };
            c.MouseUp += (s, e) => { Down = false; c.Invalidate(); };
        }
    }

    /// <summary>Placing and drawing by ContentAlignment, shared by the controls here.</summary>
    internal static class Draw
    {
        static StringAlignment H(ContentAlignment a) =>
            ((int)a & 0x111) != 0 ? StringAlignment.Near : ((int)a & 0x222) != 0 ? StringAlignment.Center : StringAlignment.Far;
        static StringAlignment V(ContentAlignment a) =>
            (int)a < 0x10 ? StringAlignment.Near : (int)a < 0x100 ? StringAlignment.Center : StringAlignment.Far;
        static int Pos(StringAlignment s, int start, int room, int len) =>
            start + (s == StringAlignment.Near ? 0 : s == StringAlignment.Center ? (room - len) / 2 : room - len);

        public static Rectangle Align(Rectangle r, Size s, ContentAlignment a) =>
            new Rectangle(Pos(H(a), r.X, r.Width, s.Width), Pos(V(a), r.Y, r.Height, s.Height), s.Width, s.Height);

        public static void Text(Graphics g, string text, Font font, Color color, Rectangle r, ContentAlignment a)
        {
            if (string.IsNullOrEmpty(text)) return;
            using (var b = new SolidBrush(color))
            using (var f = new StringFormat { Alignment = H(a), LineAlignment = V(a), Trimming = StringTrimming.EllipsisCharacter })
                g.DrawString(text, font, b, r, f);
        }
    }
}

namespace Abeo.Controls.Common
{
    /// <summary>Placeholder: the programs import this namespace but use nothing in it.</summary>
    internal static class Placeholder { }
}
