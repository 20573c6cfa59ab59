// Stand-in for the vendor's Abeo.Controls: flat and round controls, list view, theme, splash window.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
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

    public class FlatExclusiveCheckedButton : RadioButton
    {
        public Color BorderColor { get; set; }
        public int BorderSize { get; set; }
        public Color CheckedBackColor { get; set; }
        public Color CheckedForeColor { get; set; }
        public Color MouseDownBackColor { get; set; }
        public Color MouseOverBackColor { get; set; }
        public Control ControlToBringToFront { get; set; }
    }

    public class FlatPropertyGrid : PropertyGrid
    {
        public new Color SelectedItemWithFocusBackColor { get; set; }
        public new Color CategorySplitterColor { get; set; }
        public new Color DisabledItemForeColor { get; set; }
        public new Color CommandsBorderColor { get; set; }
        public new Color HelpBorderColor { get; set; }
        public new Color ViewBorderColor { get; set; }
        public new Color SelectedItemWithFocusForeColor { get; set; }
    }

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
}

namespace Abeo.Controls.Common
{
    /// <summary>Placeholder: the programs import this namespace but use nothing in it.</summary>
    internal static class Placeholder { }
}

namespace Abeo.Controls.Roundable
{
    public enum Corners { None, All }
    public enum SizeMode { Normal, Stretch, Zoom }
    public enum TagLocation { Left, Right, Top, Bottom }

    public class RoundLabel : Control
    {
        public Color BorderColor { get; set; }
        public Corners BorderCorners { get; set; }
        public int BorderRadius { get; set; }
        public int BorderThickness { get; set; }
        public bool Checked { get; set; }
        public Color ContentBackColor { get; set; }
        public Color ContentBackColorChecked { get; set; }
        public Color ContentBackColorMouseDown { get; set; }
        public Color ContentBackColorMouseOver { get; set; }
        public bool DebugMode { get; set; }
        public Color ForeColorChecked { get; set; }
        public Color ForeColorMouseDown { get; set; }
        public Color ForeColorMouseOver { get; set; }
        public Image Icon { get; set; }
        public float IconPortion { get; set; }
        public int IconSize { get; set; }
        public bool IconVisible { get; set; }
        public Image Image { get; set; }
        public SizeMode ImageSizeMode { get; set; }
        public InterpolationMode InterpolationMode { get; set; }
        public SmoothingMode SmoothingMode { get; set; }
        public Color TagColor { get; set; }
        public TagLocation TagLocation { get; set; }
        public int TagOffset { get; set; }
        public bool TagVisible { get; set; }
        public int TagWidth { get; set; }
        public ContentAlignment TextAlignment { get; set; }
        public TextImageRelation TextIconRelation { get; set; }
    }

    public class RoundButton : RoundLabel
    {
        public event EventHandler CheckedChanged;
        public bool CheckEnable { get; set; }
        public bool IsExclusive { get; set; }
        public Control ControlToBringToFront { get; set; }
    }

    public class RoundBlinkLabel : RoundLabel
    {
        public bool BlinkEnable { get; set; }
    }
}

namespace Abeo.Controls.ZeroCode
{
    public class FlatSidePanel : Panel
    {
        public int FixedWidth { get; set; }
    }

    public class FlatTitlePanel : Panel
    {
        public int FixedHeight { get; set; }
    }

    public class FlatCloseButton : Control
    {
        public enum CloseConfirmTypeEnum { None, Confirm, Permission }
    }

    public class FlatFormButtonsHorizontal : Control
    {
        public FlatCloseButton.CloseConfirmTypeEnum CloseConfirmType { get; set; }
    }

    public class StatusItems : Control
    {
        public Color BackColorON { get; set; }
        public Color BorderColor { get; set; }
        public Color ForeColorON { get; set; }
        public string Items { get; set; }
        public bool ShowBorder { get; set; }
    }

    public class FlatStatusBar : Control
    {
        public Color ClockColor { get; set; }
        public Color FreeColor { get; set; }
        public Color HighUseColor { get; set; }
        public Color LowUseColor { get; set; }
        public Color MediumUseColor { get; set; }
        public int FixedHeight { get; set; }
        public StatusItems StatusItems { get; } = new StatusItems();
    }
}

namespace Abeo.Controls.Dialogs
{
    public static class SplashWindow
    {
        /// <summary>Shows a splash window with the title while T is created, at least ms milliseconds.</summary>
        public static T CreateForm_<T>(Form owner, string title, bool showProgress = true, int ms = 1000) where T : Form, new() => throw new NotImplementedException();
    }
}
