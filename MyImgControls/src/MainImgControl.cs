using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using DemosCommonCode;
using DemosCommonCode.Imaging;
using DemosCommonCode.Imaging.Codecs;
using Vintasoft.Imaging;
using Vintasoft.Imaging.Codecs.Encoders;
using Vintasoft.Imaging.ImageProcessing.Document;
using Vintasoft.Imaging.UI;
using Vintasoft.Imaging.UI.VisualTools;

namespace ImagingDemo
{
  /// <summary>
  /// The viewer with its visual tool strip: opens every page of an image file, navigates, zooms,
  /// edits the focused page or the whole document, and saves back to its source file.
  /// </summary>
  public class MainImgControl : UserControl
  {
    /// <summary>
    /// The viewer that shows the pages.
    /// </summary>
    public ImageViewer imageViewer1;

    private readonly ImageViewerToolStrip toolStrip;
    private ToolStripVisualToolInfo selectedTool;
    private string sourceFile = string.Empty;

    public MainImgControl()
    {
      imageViewer1 = new ImageViewer { Dock = DockStyle.Fill, Name = "imageViewer1" };
      toolStrip = new ImageViewerToolStrip { Dock = DockStyle.Top, Name = "toolStrip" };
      AddTool(new RectangleSelectionToolInfo(new RectangularSelectionTool(), NewToolButton("Rectangle selection"), toolStrip));
      AddTool(new CustomSelectionToolInfo(new CustomSelectionTool(), NewToolButton("Custom selection"), toolStrip, false));
      AddTool(new OverlayImageToolInfo { Tool = new OverlayImageTool(), MenuItem = NewToolButton("Overlay image") });
      Controls.Add(imageViewer1);
      Controls.Add(toolStrip);
      imageViewer1.FocusedIndexChanged += (s, e) => OnImageIndexChangeEventHandler?.Invoke(this,
        new PageIndexChangeArgs { PageIndex = imageViewer1.FocusedIndex, PageCount = imageViewer1.Images.Count });
      imageViewer1.ZoomChanged += (s, e) => OnZoomChangeEventHandler?.Invoke(this,
        new ZoomChangeArgs { ZoomValue = (int)Math.Round(imageViewer1.Zoom) });
    }

    public class PageIndexChangeArgs : EventArgs
    {
      public int PageIndex { get; set; }

      public int PageCount { get; set; }
    }

    public class ZoomChangeArgs : EventArgs
    {
      public int ZoomValue { get; set; }
    }

    /// <summary>
    /// Occurs when the focused page or the page count changes.
    /// </summary>
    public event EventHandler<PageIndexChangeArgs> OnImageIndexChangeEventHandler;

    /// <summary>
    /// Occurs when the zoom the page is shown at changes.
    /// </summary>
    public event EventHandler<ZoomChangeArgs> OnZoomChangeEventHandler;

    /// <summary>
    /// Gets or sets the form that owns the control.
    /// </summary>
    public Form ThisOwner { get; set; }

    /// <summary>
    /// Gets or sets whether the document was changed since it was opened or saved.
    /// </summary>
    public bool DokumentBolZmeneny { get; set; }

    /// <summary>
    /// Set by the caller after it saved the document itself; the next open or reload clears it.
    /// </summary>
    public bool __NEVOLAJ_DokumentBolZmeneny { get; set; }

    public int GetImgCount()
    {
      return imageViewer1.Images.Count;
    }

    public bool ImageNotIsSaved()
    {
      return DokumentBolZmeneny;
    }

    private ToolStripButton NewToolButton(string text)
    {
      return new ToolStripButton(text) { DisplayStyle = ToolStripItemDisplayStyle.Text };
    }

    private void AddTool(ToolStripVisualToolInfo info)
    {
      toolStrip.Items.Insert(toolStrip.Items.Count - 1, info.MenuItem);
      info.MenuItem.Click += (s, e) => SelectTool(info == selectedTool ? null : info);
    }

    /// <summary>
    /// Makes the tool the viewer's tool; the previous one is deselected first.
    /// </summary>
    private void SelectTool(ToolStripVisualToolInfo info)
    {
      if (selectedTool != null)
        selectedTool.OnDeselected(EventArgs.Empty);
      selectedTool = info;
      imageViewer1.VisualTool = info == null ? null : info.Tool;
      toolStrip.VisualToolText = string.Empty;
      if (info != null)
        info.OnSelected(EventArgs.Empty);
    }

    #region File

    public void OpenFileWithDialog()
    {
      using (OpenFileDialog dialog = new OpenFileDialog())
      {
        CodecsFileFilters.SetFilters(dialog);
        if (dialog.ShowDialog(ThisOwner) == DialogResult.OK)
          OpenImageFile(dialog.FileName);
      }
    }

    /// <summary>
    /// Replaces the pages by every page of the file; a file that can't be read is reported.
    /// </summary>
    public void OpenImageFile(string fileName)
    {
      try
      {
        imageViewer1.Images.ClearAndDisposeItems();
        imageViewer1.Images.Add(fileName);
        sourceFile = fileName;
        DokumentBolZmeneny = false;
        __NEVOLAJ_DokumentBolZmeneny = false;
      }
      catch (Exception ex)
      {
        DemosTools.ShowErrorMessage(ex);
      }
    }

    public void CloseImage()
    {
      imageViewer1.Images.ClearAndDisposeItems();
      sourceFile = string.Empty;
      DokumentBolZmeneny = false;
    }

    /// <summary>
    /// Discards the changes by reading the source file again; without one, the pages are closed.
    /// </summary>
    public void CancelChanges()
    {
      int index = imageViewer1.FocusedIndex;
      if (File.Exists(sourceFile))
        OpenImageFile(sourceFile);
      else
        CloseImage();
      imageViewer1.FocusedIndex = Math.Min(index, imageViewer1.Images.Count - 1);
    }

    /// <summary>
    /// Writes the pages back to the source file.
    /// </summary>
    public void SaveChanges()
    {
      if (sourceFile != string.Empty)
        SaveMMSChanges(sourceFile);
    }

    /// <summary>
    /// Writes the pages to the file, in the format its extension names (TIFF and PDF keep every
    /// page, JPEG and PNG the focused one), and makes it the source file.
    /// </summary>
    public void SaveMMSChanges(string fileName)
    {
      if (imageViewer1.Images.Count == 0)
        return;
      try
      {
        MemoryStream stream = new MemoryStream();
        string extension = Path.GetExtension(fileName).ToLowerInvariant();
        if (extension == ".pdf")
          new PdfEncoder().SaveImages(imageViewer1.Images, stream);
        else if (extension == ".tif" || extension == ".tiff")
          new TiffEncoder().SaveImages(imageViewer1.Images, stream);
        else if (extension == ".jpg" || extension == ".jpeg")
          new JpegEncoder().SaveImage(imageViewer1.Image, stream);
        else
          new PngEncoder().SaveImage(imageViewer1.Image, stream);
        File.WriteAllBytes(fileName, stream.ToArray());
        sourceFile = fileName;
        DokumentBolZmeneny = false;
      }
      catch (Exception ex)
      {
        DemosTools.ShowErrorMessage(ex);
      }
    }

    #endregion

    #region Acquire

    /// <summary>
    /// Adds a page after the focused one and focuses it.
    /// </summary>
    private void InsertPage(VintasoftImage image)
    {
      int index = imageViewer1.FocusedIndex + 1;
      imageViewer1.Images.Insert(index, image);
      imageViewer1.FocusedIndex = index;
      DokumentBolZmeneny = true;
    }

    public void CaptureFromCamera()
    {
      InsertPage(Vintasoft.Imaging.Media.ImageCaptureDevice.CaptureImage());
    }

    /// <summary>
    /// Acquires a page from the scanner; ver 32 asks for the 32-bit device, 0 for any.
    /// </summary>
    public void MMS_AcquireFromScannerCommon(int ver)
    {
      InsertPage(Vintasoft.Twain.DeviceManager.Acquire(ver));
    }

    #endregion

    #region Clipboard

    public void ClipboardCopy()
    {
      if (imageViewer1.Image == null)
        return;
      Bitmap bitmap = imageViewer1.Image.GetAsBitmap();
      MemoryStream png = new MemoryStream();
      bitmap.Save(png, ImageFormat.Png);
      DataObject data = new DataObject();
      data.SetImage(bitmap);
      data.SetData("PNG", false, png);
      Clipboard.SetDataObject(data, true);
    }

    public void ClipboardCut()
    {
      if (imageViewer1.Image == null)
        return;
      ClipboardCopy();
      DeletePage();
    }

    /// <summary>
    /// Inserts the clipboard's image after the focused page.
    /// </summary>
    public void InsertFromClipboard()
    {
      Image image = Clipboard.GetImage();
      Stream png = Clipboard.GetData("PNG") as Stream;
      if (image == null && png != null)
        image = Image.FromStream(png);
      if (image == null)
        return;
      using (Bitmap bitmap = new Bitmap(image))
        InsertPage(new VintasoftImage(bitmap));
    }

    #endregion

    #region Edit

    public void DeletePage()
    {
      int index = imageViewer1.FocusedIndex;
      if (index < 0)
        return;
      VintasoftImage image = imageViewer1.Image;
      imageViewer1.Images.RemoveAt(index);
      image.Dispose();
      DokumentBolZmeneny = true;
    }

    /// <summary>
    /// Runs the command on the focused page, or on every page, and shows the result.
    /// </summary>
    private void Process(Action<VintasoftImage> command, bool wholeDocument)
    {
      if (imageViewer1.Image == null)
        return;
      try
      {
        if (wholeDocument)
          imageViewer1.Images.ForEach(command);
        else
          command(imageViewer1.Image);
        DokumentBolZmeneny = true;
        imageViewer1.Images.OnChanged();
      }
      catch (Exception ex)
      {
        DemosTools.ShowErrorMessage(ex);
      }
    }

    public void DeskewImage()
    {
      Process(new DeskewCommand().ExecuteInPlace, false);
    }

    public void DeskewDocument()
    {
      Process(new DeskewCommand().ExecuteInPlace, true);
    }

    public void BorderClear()
    {
      Process(new BorderClearCommand().ExecuteInPlace, false);
    }

    public void BorderRemoval()
    {
      Process(new BorderRemovalCommand().ExecuteInPlace, false);
    }

    #endregion

    #region Navigation and zoom

    public void FirstPageClick()
    {
      imageViewer1.FocusedIndex = 0;
    }

    public void PreviousPageClick()
    {
      imageViewer1.FocusedIndex = imageViewer1.FocusedIndex - 1;
    }

    public void NextPageClick()
    {
      imageViewer1.FocusedIndex = imageViewer1.FocusedIndex + 1;
    }

    public void LastPageClick()
    {
      imageViewer1.FocusedIndex = imageViewer1.Images.Count - 1;
    }

    public void SetZoomTo(int zoomValue)
    {
      imageViewer1.Zoom = zoomValue;
    }

    public void ZoomMinus(int val)
    {
      imageViewer1.Zoom = (float)Math.Round(imageViewer1.Zoom) - val;
    }

    public void ZoomPlus(int val)
    {
      imageViewer1.Zoom = (float)Math.Round(imageViewer1.Zoom) + val;
    }

    public void Fit100()
    {
      imageViewer1.SizeMode = ImageSizeMode.PixelToPixel;
    }

    public void BestFit()
    {
      imageViewer1.SizeMode = ImageSizeMode.BestFit;
    }

    public void FitToWidth()
    {
      imageViewer1.SizeMode = ImageSizeMode.FitToWidth;
    }

    #endregion
  }
}
