using System;
using System.Windows.Forms;
using System.Globalization;
using System.Drawing;

using Vintasoft.Imaging.UI;
using Vintasoft.Imaging.UI.VisualTools;

using DemosCommonCode.Imaging;

/// <summary>
/// Represents a ToolStrip visual tool command, that allows 
/// to use a VisualTool.
/// This class is used for <see cref="CustomSelectionTool"/> tool.
/// </summary>
internal sealed class CustomSelectionToolInfo : ToolStripVisualToolInfo
{

    #region Fields

    ImageViewerToolStrip _imageViewerToolStrip;

    bool _galleryVisualTool;

    #endregion



    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="CustomSelectionToolInfo"/> class.
    /// </summary>
    /// <param name="tool">VisualTool.</param>
    /// <param name="menu">Tool, which activates a VisualTool.</param>
    /// <param name="imageViewerToolStrip">Tool, that contains a list of image viewer commands.</param>
    /// <param name="galleryVisualTool">Indicates that this visual tool is used in the image gallery.</param>
    internal CustomSelectionToolInfo(CustomSelectionTool tool, 
        ToolStripItem menu, ImageViewerToolStrip imageViewerToolStrip, bool galleryVisualTool)
        : base(tool, menu)
    {
        this._imageViewerToolStrip = imageViewerToolStrip;
        this._galleryVisualTool = galleryVisualTool;
    }

    #endregion



    #region Methods

    /// <summary>
    /// Allows the visual tool to do additional work after tool was selected.
    /// </summary>
    /// <param name="e">The event data.</param>
    protected internal override void OnSelected(EventArgs e)
    {
        // The handler is attached only between select and deselect, so coordinates are reported
        // only while this tool is active.
        base.OnSelected(e);
        ((CustomSelectionTool)this.Tool).SelectionChanged += new EventHandler<CustomSelectionChangedEventArgs>(tool_SelectionChanged);
    }

    /// <summary>
    /// Allows the visual tool to do additional work after tool was deselected.
    /// </summary>
    /// <param name="e">The event data.</param>
    protected internal override void OnDeselected(EventArgs e)
    {
        base.OnDeselected(e);
        CustomSelectionTool tool = (CustomSelectionTool)this.Tool;
        tool.SelectionChanged -= new EventHandler<CustomSelectionChangedEventArgs>(tool_SelectionChanged);
        // Only the gallery tool drops its selection on deselect; otherwise the selection is kept.
        if (_galleryVisualTool)
            tool.Selection = null;
    }

    private void tool_SelectionChanged(object sender, CustomSelectionChangedEventArgs e)
    {
        // The free-form selection is reported by its bounding box, with each of X, Y, Width and
        // Height rounded on its own. For example, X 10.6 and Width 20.4 become X 11 and Width 20.
        Rectangle bounds = Rectangle.Round(e.Selection.GetBoundingBox());
        string info = string.Format(CultureInfo.InvariantCulture, "selectedArea (X:{0} Y:{1} W:{2} H:{3})", 
            bounds.X, bounds.Y, bounds.Width, bounds.Height);
        _imageViewerToolStrip.VisualToolText = info;
    }

    #endregion

}
