// Stand-in for DevComponents DotNetBar (not served by NuGet): the style manager, which recolours
// every ribbon by the chosen style and tint, and the style enums and objects the designer sets.
using System;
using System.ComponentModel;
using System.Drawing;
using DevComponents.DotNetBar.Metro.ColorTables;

namespace DevComponents.DotNetBar
{
    public enum eStyle
    {
        Office2007Blue, Office2007Silver, Office2007Black, Office2007VistaGlass, Office2010Silver, Office2010Blue,
        Office2010Black, Windows7Blue, VisualStudio2010Blue, Office2013, VisualStudio2012Light, VisualStudio2012Dark, Metro
    }

    public enum eCornerType { Square, Rounded }
    public enum eStyleBorderType { None, Solid }
    public enum eStyleTextAlignment { Near, Center, Far }
    public enum eStyleBackgroundImage { Stretch, BottomRight }
    public enum eButtonColor { Blue, Orange, OrangeWithBackground }
    public enum eButtonStyle { Default, ImageAndText }
    public enum eImagePosition { Left, Top }
    public enum eOrientation { Horizontal, Vertical }
    public enum eMenuVisibility { VisibleAlways, VisibleIfRecentlyUsed }
    public enum eHotTrackingStyle { Default, Image }
    public enum eItemAlignment { Near, Far }
    public enum eTabStripAlignment { Top, Left }
    public enum eSuperTabStyle { Office2007, Office2010BackstageBlue }

    /// <summary>The look of a bar or container.</summary>
    public class ElementStyle
    {
        public eCornerType CornerType { get; set; }
        public int CornerDiameter { get; set; }
        public eStyleBorderType BorderTop { get; set; }
        public eStyleBorderType BorderBottom { get; set; }
        public eStyleBorderType BorderLeft { get; set; }
        public eStyleBorderType BorderRight { get; set; }
        public int BorderTopWidth { get; set; }
        public int BorderBottomWidth { get; set; }
        public int BorderLeftWidth { get; set; }
        public int BorderRightWidth { get; set; }
        public Color BorderColor { get; set; }
        public eColorSchemePart BorderColorSchemePart { get; set; }
        public eColorSchemePart BackColorSchemePart { get; set; }
        public eColorSchemePart BackColor2SchemePart { get; set; }
        public int BackColorGradientAngle { get; set; }
        public eColorSchemePart TextColorSchemePart { get; set; }
        public eStyleTextAlignment TextAlignment { get; set; }
        public eStyleTextAlignment TextLineAlignment { get; set; }
    }

    /// <summary>Left, right, top and bottom spacing of an item.</summary>
    public class Spacing
    {
        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
        public int Bottom { get; set; }
    }

    public class StyleManager : Component
    {
        private static eStyle style = eStyle.Office2010Blue;
        private static Color colorTint = Color.Empty;
        private static MetroColorGeneratorParameters metroParameters = MetroColorGeneratorParameters.Default;

        public StyleManager(IContainer container) { container.Add(this); }

        /// <summary>Raised after the style, the tint or the Metro colours change.</summary>
        public static event EventHandler StyleChanged;

        /// <summary>
        /// In this stub, ManagerStyle, MetroColorParameters and ManagerColorTint only store their
        /// values: they leave the static Style, ColorTint and MetroColorGeneratorParameters
        /// unchanged and raise no StyleChanged. In DotNetBar, setting them on the component changes
        /// the style of the controls the style manager controls.
        /// </summary>
        public eStyle ManagerStyle { get; set; }
        public MetroColorGeneratorParameters MetroColorParameters { get; set; }
        public Color ManagerColorTint { get; set; }

        public static eStyle Style { get { return style; } set { style = value; StyleChanged?.Invoke(null, EventArgs.Empty); } }

        public static Color ColorTint { get { return colorTint; } set { colorTint = value; StyleChanged?.Invoke(null, EventArgs.Empty); } }

        public static MetroColorGeneratorParameters MetroColorGeneratorParameters
        {
            get { return metroParameters; }
            set { metroParameters = value; StyleChanged?.Invoke(null, EventArgs.Empty); }
        }

        public static void ChangeStyle(eStyle newStyle, Color tint)
        {
            style = newStyle;
            ColorTint = tint;
        }

        public static bool IsMetro(eStyle s)
        {
            return s == eStyle.Metro || s == eStyle.Office2013 || s == eStyle.VisualStudio2012Light || s == eStyle.VisualStudio2012Dark;
        }

        /// <summary>The ribbon's colour under the current style: the Metro base colour, or the style's own colour tinted.</summary>
        public static Color GetBaseColor()
        {
            if (IsMetro(style)) return metroParameters.BaseColor;
            Color c = style.ToString().Contains("Black") || style == eStyle.VisualStudio2012Dark ? Color.FromArgb(90, 90, 90)
                : style.ToString().Contains("Silver") ? Color.FromArgb(208, 212, 221) : Color.FromArgb(191, 219, 255);
            if (colorTint.IsEmpty) return c;
            return Color.FromArgb((c.R + colorTint.R) / 2, (c.G + colorTint.G) / 2, (c.B + colorTint.B) / 2);
        }
    }
}

namespace DevComponents.DotNetBar.Metro.ColorTables
{
    public struct MetroColorGeneratorParameters
    {
        public MetroColorGeneratorParameters(Color canvasColor, Color baseColor)
        {
            CanvasColor = canvasColor;
            BaseColor = baseColor;
        }

        public Color CanvasColor { get; }
        public Color BaseColor { get; }

        public static MetroColorGeneratorParameters Default { get { return new MetroColorGeneratorParameters(Color.White, Color.FromArgb(43, 87, 154)); } }
        public static MetroColorGeneratorParameters DarkBlue { get { return new MetroColorGeneratorParameters(Color.White, Color.FromArgb(0, 51, 102)); } }
    }
}
