using System;
using System.Globalization;
using System.Windows.Forms;
using System.Drawing;

using Vintasoft.Imaging.UI;
using Vintasoft.Imaging.UI.VisualTools;

using DemosCommonCode;
using DemosCommonCode.Imaging;

/// <summary>
/// Represents a ToolStrip visual tool command, that allows
/// to use a VisualTool.
/// This class is used for <see cref="RectangularSelectionTool"/> tool.
/// </summary>
internal sealed class RectangleSelectionToolInfo : ToolStripVisualToolInfo
{

    #region Fields

    ImageViewerToolStrip _imageViewerToolStrip;

    #endregion



    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="RectangleSelectionToolInfo"/> class.
    /// </summary>
    /// <param name="tool">VisualTool.</param>
    /// <param name="menu">Tool, which activates a VisualTool.</param>
    /// <param name="imageViewerToolStrip">Tool, that contains a list of image viewer commands.</param>
    internal RectangleSelectionToolInfo(RectangularSelectionTool tool,
        ToolStripItem menu, ImageViewerToolStrip imageViewerToolStrip)
        : base(tool, menu)
    {
        this._imageViewerToolStrip = imageViewerToolStrip;
    }

    #endregion



    #region Methods

    /// <summary>
    /// Allows the visual tool to do additional work after tool was selected.
    /// </summary>
    /// <param name="e">The event data.</param>
    protected internal override void OnSelected(EventArgs e)
    {
        // Subscribing here and unsubscribing in OnDeselected means the handler runs only while
        // this tool is active.
        base.OnSelected(e);
        ((RectangularSelectionTool)this.Tool).SelectionChanged += new EventHandler<SelectionChangedEventArgs>(tool_SelectionChanged);
        // Shows the plain label until the first selection change reports coordinates.
        _imageViewerToolStrip.VisualToolText = "selectedArea";
    }

    /// <summary>
    /// Allows the visual tool to do additional work after tool was deselected.
    /// </summary>
    /// <param name="e">The event data.</param>
    protected internal override void OnDeselected(EventArgs e)
    {
        base.OnDeselected(e);
        RectangularSelectionTool tool = (RectangularSelectionTool)this.Tool;
        // A new delegate instance removes the earlier one, because delegates compare equal by
        // target and method.
        tool.SelectionChanged -= new EventHandler<SelectionChangedEventArgs>(tool_SelectionChanged);
        // The selection rectangle is cleared on every deselect.
        tool.Rectangle = Rectangle.Empty;
    }

    private void tool_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // Invariant culture keeps the numbers free of user-locale digit grouping or separators.
        _imageViewerToolStrip.VisualToolText = string.Format(CultureInfo.InvariantCulture,
            "selectedArea (X:{0} Y:{1} W:{2} H:{3})", e.Rectangle.X, e.Rectangle.Y,
            e.Rectangle.Width, e.Rectangle.Height);
    }

    #endregion

}
