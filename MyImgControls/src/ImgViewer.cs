using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using ImagingDemo;
using Vintasoft.Imaging;
using Vintasoft.Imaging.Codecs.Encoders;
using Vintasoft.Imaging.UI;

namespace MyImgControls
{
  /// <summary>
  /// Представляет образ, просмотреть и редактироать который можно при помощи подключенного к данному проекту элемента управления MainImgControl и другх вспомогательных элементов
  /// </summary>
  public class ImgViewer : System.Windows.Forms.UserControl
  {
    private Form thisOwner;
    private SaveComponent saveImageControl;

    /// <summary>
    /// When false, WithDialog, CloseImage, OpenImageFile, InsertFromClipboard, DeletePage, Save,
    /// SaveMMS and AcquireFromScannerCommon return without doing anything and without reporting it.
    /// The other public methods run whatever this flag holds.
    /// </summary>
    private bool okNas = false;

    /// <summary>
    /// Gets or sets the form thats owner of the control.
    /// </summary>
    public Form ThisOwner
    {
      get { return thisOwner; }
      set 
      { 
        thisOwner = value;
        // The owner is passed straight to the inner control. This replaces the null that
        // InitializeComponent assigns to it.
        mainImgControl1.ThisOwner = thisOwner;
      }
    }

    /// <summary>
    /// Gets or sets the save image control.
    /// </summary>
    public SaveComponent SaveImageControl
    {
      get { return saveImageControl; }
      set { saveImageControl = value; }
    }

    /// <summary>
    /// Устанавливает свойство, указывающее, что код обрабатывается в соответствии с пользовательской схемой защиты
    /// </summary>
    /// <param name="str">Код программы</param>
    [Obfuscation(Feature = "virtualization", Exclude = false)]
    public void SetId(string str)
    {
      MyId = str;
      okNas = true;
      // okNas becomes true only when str equals this constant exactly. The comparison is ordinal
      // and case-sensitive, so a differently cased copy, null or any other value leaves it false.
      // Each call re-evaluates the flag, so a later call with a different value turns the gated
      // methods off again.
      if (str != "6B1862B6-D6B9-4EDA-9C26-33165502E5C4")
      {
        okNas = false;
      }
    }

    private System.ComponentModel.IContainer components;

    private DevComponents.DotNetBar.PanelEx panelEx1;
    private DevComponents.DotNetBar.PanelEx panelEx2;
    private DevComponents.DotNetBar.PanelEx panelEx3;
    private DevComponents.DotNetBar.PanelEx panelEx4;
    public ImagingDemo.MainImgControl mainImgControl1;

    /// <summary>
    /// Represents a method that will handle the ImageIndexChangeEventHandler event.
    /// </summary>
    public delegate void ImageIndexChangeEventHandler(object sender, PageIndexChangeArgs e);

    /// <summary>
    /// Represents a method that will handle the ZoomChangeEventHandler event.
    /// </summary>
    public delegate void ZoomChangeEventHandler(object sender, ZoomChangeArgs e);

    /// <summary>
    /// The page index change events argument.
    /// </summary>
    public class PageIndexChangeArgs : EventArgs
    {
      /// <summary>
      /// Gets or sets the page count.
      /// </summary>
      /// <value>The page count.</value>
      public int PageCount { get; set; }

      /// <summary>
      /// Gets or sets the index of the page.
      /// </summary>
      /// <value>The index of the page.</value>
      public int PageIndex { get; set; }
    }

    /// <summary>
    /// The zoom change events argument.
    /// </summary>
    public class ZoomChangeArgs : EventArgs
    {
      /// <summary>
      /// Gets or sets the zoom value.
      /// </summary>
      /// <value>The zoom value.</value>
      public int ZoomValue { get; set; }
    }

    /// <summary>
    /// Occurs when image focused index changed.
    /// </summary>
    public event ImageIndexChangeEventHandler OnImageIndexChangeEventHandler;

    /// <summary>
    /// Converts the inner control's page change into this control's PageIndexChangeArgs. The inner
    /// control is passed on as sender, not this viewer, and nothing is built when there are no
    /// subscribers.
    /// </summary>
    private void MMS_ImageIndexChangeEventHandler(object sender, int index, int count)
    {
      // Check event subscribers
      if (OnImageIndexChangeEventHandler != null)
      {
        PageIndexChangeArgs args = new PageIndexChangeArgs();
        args.PageIndex = index;
        args.PageCount = count;

        OnImageIndexChangeEventHandler(sender, args);
      }
    }

    /// <summary>
    /// Occurs when image zoom value changed.
    /// </summary>
    public event ZoomChangeEventHandler OnZoomChangeEventHandler;

    /// <summary>
    /// Converts the inner zoom change into ZoomChangeArgs, keeping the inner control as sender.
    /// </summary>
    private void MMS_ZoomChangeEventHandler(object sender, int zoom)
    {
      if (OnZoomChangeEventHandler != null)
      {
        ZoomChangeArgs args = new ZoomChangeArgs();
        args.ZoomValue = zoom;

        OnZoomChangeEventHandler(sender, args);
      }
    }

    private string MyId = string.Empty;

    // Has opened document, if any:
    private bool hasDocumentOpened = false;

    // Is this document is saved or not:
    private bool documentIsNotSaved = false;

    /// <summary>
    /// Возвращает признак того, что изображение загружено
    /// </summary>
    public bool HasImageOpened
    {
      // The field is overwritten on every read, so each read asks mainImgControl1 again. It is 0
      // images that makes this false.
      get
      {
        hasDocumentOpened = mainImgControl1.GetImgCount() > 0;
        return hasDocumentOpened;
      }
    }

    /// <summary>
    /// Возвращает признак того, что изображение не было сохранено после изменения
    /// </summary>
    public bool ImageIsNotSaved
    {
      // Recomputed from mainImgControl1 on every read, like HasImageOpened.
      get
      {
        documentIsNotSaved = mainImgControl1.ImageNotIsSaved();
        return documentIsNotSaved;
      }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ImgViewer"/> component.
    /// </summary>
    public ImgViewer()
    {
      InitializeComponent();

      // Subscribe
      mainImgControl1.OnImageIndexChangeEventHandler += OnImageIndexChange;
      // These subscriptions follow InitializeComponent because mainImgControl1 is created there
      // and is null before it.
      mainImgControl1.OnZoomChangeEventHandler += OnZoomChanged;
    }

    /// <summary>
    /// Метод для открытия файла с заранее введенными параметрами
    /// </summary>
    public void WithDialog()
    {
      if (okNas)
        mainImgControl1.OpenFileWithDialog();
    }

    /// <summary>
    /// Метод для закрытия файла с заранее введенными параметрами
    /// </summary>
    public void CloseImage()
    {
      if (okNas)
        mainImgControl1.CloseImage();
    }

    /// <summary>
    /// Метод для открытия файла определенного вида <see cref="ImgViewer"/> component.
    /// </summary>
    /// <param name="fileName">Полнок имя файла в среде виндовс</param>
    public void OpenImageFile(string fileName)
    {
      if (okNas)
        mainImgControl1.OpenImageFile(fileName);
    }

    /// <summary>
    /// Метод для открытия определенного видаб после захвата с видеокамеры
    /// </summary>
    /// <param name="fileName">Полнок имя файла в среде виндовс</param>
    public void OpenImageFileX(string fileName)
    {
      // This path does not check okNas, so it opens a file even before SetId has been called.
      mainImgControl1.OpenImageFile(fileName);
    }

    /// <summary>
    /// Метод для захвата изображения с видеокамеры
    /// </summary>
    public void CaptureFromCamera()
    {
      mainImgControl1.CaptureFromCamera();
    }

    /// <summary>
    /// Метод для вставки изображения с буфера обмена
    /// </summary>
    public void InsertFromClipboard()
    {
      if (okNas)
        mainImgControl1.InsertFromClipboard();
    }

    /// <summary>
    /// Метод для вырезки изображения в буфер обмена
    /// </summary>
    public void ClipboardCut()
    {
      mainImgControl1.ClipboardCut();
    }

    /// <summary>
    /// Метод для скопирования изображения в буфер обмена
    /// </summary>
    public void ClipboardCopy()
    {
      mainImgControl1.ClipboardCopy();
    }

    /// <summary>
    /// Метод для удаления изображения
    /// </summary>
    public void DeletePage()
    {
      if (okNas)
        mainImgControl1.DeletePage();
    }

    /// <summary>
    /// Метод для процесса выравнивания изображения
    /// </summary>
    public void DeskewImage()
    {
      mainImgControl1.DeskewImage();
    }

    /// <summary>
    /// Метод для процесса выравнивания документа
    /// </summary>
    public void DeskewDocument()
    {
      mainImgControl1.DeskewDocument();
    }

    /// <summary>
    /// Метод для процесса очистки рамки с изображения 
    /// </summary>
    public void BorderClear()
    {
      mainImgControl1.BorderClear();
    }

    /// <summary>
    /// Метод для процесса удаления рамки
    /// </summary>
    public void RemoveBorder()
    {
      mainImgControl1.BorderRemoval();
    }

    /// <summary>
    /// Метод для процесса сохранения
    /// </summary>
    public void Save()
    {
      if (okNas)
        mainImgControl1.SaveChanges();
    }

    /// <summary>
    /// Метод для процесса сохранения
    /// </summary>
    /// <param name="fileName">Полное имя файла</param>
    public void SaveMMS(string fileName)
    {
      if (okNas)
        mainImgControl1.SaveMMSChanges(fileName);
    }

    #region Обработка события изменения активного изображения

    private void OnImageIndexChange(object sender, MainImgControl.PageIndexChangeArgs e)
    {
      // A null argument is dropped instead of being forwarded as an event.
      if (e != null)
      {
        MMS_ImageIndexChangeEventHandler(sender, e.PageIndex, e.PageCount);
      }
    }

    /// <summary>
    /// Метод для сделать первую страницу текущей
    /// </summary>
    public void FirstPageClick()
    {
      mainImgControl1.FirstPageClick();
    }

    /// <summary>
    /// Метод для сделать предыдущую страницу текущей
    /// </summary>
    public void PreviousPageClick()
    {
      mainImgControl1.PreviousPageClick();
    }

    /// <summary>
    /// Метод для сделать следующую страницу текущей
    /// </summary>
    public void NextPageClick()
    {
      mainImgControl1.NextPageClick();
    }

    /// <summary>
    /// Метод для сделать последнюю страницу текущей
    /// </summary>
    public void LastPageClick()
    {
      mainImgControl1.LastPageClick();
    }

    #endregion

    #region Обработка изменения zoom

    /// <summary>
    /// Метод для установки значения zoom в заранее выбранное значение
    /// </summary>
    /// <param name="zoomValue">Выбранное значение</param>
    public void SetZoomTo(int zoomValue)
    {
      mainImgControl1.SetZoomTo(zoomValue);
    }

    /// <summary>
    /// Метод для установки значения zoom в меньшую сторону
    /// </summary>
    /// <param name="val">Выбранное значение</param>
    public void ZoomMinus(int val)
    {
      mainImgControl1.ZoomMinus(val);
    }

    /// <summary>
    /// Метод для установки значения zoom в большую сторону
    /// </summary>
    /// <param name="val">Выбранное значение</param>
    public void ZoomPlus(int val)
    {
      mainImgControl1.ZoomPlus(val);
    }

    #endregion

    #region Обработка события изменения значения zoom

    private void OnZoomChanged(object sender, MainImgControl.ZoomChangeArgs e)
    {
      if (e != null)
      {
        MMS_ZoomChangeEventHandler(sender, e.ZoomValue);
      }
    }

    /// <summary>
    /// Метод для выбора значения Fit100
    /// </summary>
    public void Fit100()
    {
      mainImgControl1.Fit100();
    }

    /// <summary>
    /// Метод для выбора значения BestFit
    /// </summary>
    public void BestFit()
    {
      mainImgControl1.BestFit();
    }

    /// <summary>
    /// Метод для выбора значения FitToWidth
    /// </summary>
    public void FitToWidth()
    {
      mainImgControl1.FitToWidth();
    }

    /// <summary>
    /// Метод для отмены внесенных изменений
    /// </summary>
    public void CancelChanges()
    {
      mainImgControl1.CancelChanges();
    }

    #endregion

    /// <summary>
    /// Метод для процесса распознавания путем перебора версий сканирования. Мнгогоплатформенное решение.
    /// </summary>
    /// <param name="ver">Версия сканера 32 либо 64 битная</param>
    public void AcquireFromScannerCommon(int ver)
    {
      if (okNas)
        mainImgControl1.MMS_AcquireFromScannerCommon(ver);
    }

    /// <summary>
    /// Used to free unmanaged resources.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Child controls in Controls are disposed by base.Dispose. components only holds non-control
      // components.
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImgViewer));
      this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
      this.panelEx2 = new DevComponents.DotNetBar.PanelEx();
      this.panelEx3 = new DevComponents.DotNetBar.PanelEx();
      this.panelEx4 = new DevComponents.DotNetBar.PanelEx();
      this.mainImgControl1 = new ImagingDemo.MainImgControl();
      this.SuspendLayout();
      // 
      // panelEx1
      // 
      this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
      this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
      this.panelEx1.DisabledBackColor = System.Drawing.Color.Empty;
      resources.ApplyResources(this.panelEx1, "panelEx1");
      this.panelEx1.Name = "panelEx1";
      this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
      this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
      this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
      this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
      this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
      this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
      this.panelEx1.Style.GradientAngle = 90;
      // 
      // panelEx2
      // 
      this.panelEx2.CanvasColor = System.Drawing.SystemColors.Control;
      this.panelEx2.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
      this.panelEx2.DisabledBackColor = System.Drawing.Color.Empty;
      resources.ApplyResources(this.panelEx2, "panelEx2");
      this.panelEx2.Name = "panelEx2";
      this.panelEx2.Style.Alignment = System.Drawing.StringAlignment.Center;
      this.panelEx2.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
      this.panelEx2.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
      this.panelEx2.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
      this.panelEx2.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
      this.panelEx2.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
      this.panelEx2.Style.GradientAngle = 90;
      // 
      // panelEx3
      // 
      this.panelEx3.CanvasColor = System.Drawing.SystemColors.Control;
      this.panelEx3.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
      this.panelEx3.DisabledBackColor = System.Drawing.Color.Empty;
      resources.ApplyResources(this.panelEx3, "panelEx3");
      this.panelEx3.Name = "panelEx3";
      this.panelEx3.Style.Alignment = System.Drawing.StringAlignment.Center;
      this.panelEx3.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
      this.panelEx3.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
      this.panelEx3.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
      this.panelEx3.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
      this.panelEx3.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
      this.panelEx3.Style.GradientAngle = 90;
      // 
      // panelEx4
      // 
      this.panelEx4.CanvasColor = System.Drawing.SystemColors.Control;
      this.panelEx4.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
      this.panelEx4.DisabledBackColor = System.Drawing.Color.Empty;
      resources.ApplyResources(this.panelEx4, "panelEx4");
      this.panelEx4.Name = "panelEx4";
      this.panelEx4.Style.Alignment = System.Drawing.StringAlignment.Center;
      this.panelEx4.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
      this.panelEx4.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
      this.panelEx4.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
      this.panelEx4.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
      this.panelEx4.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
      this.panelEx4.Style.GradientAngle = 90;
      // 
      // mainImgControl1
      // 
      resources.ApplyResources(this.mainImgControl1, "mainImgControl1");
      this.mainImgControl1.Name = "mainImgControl1";
      this.mainImgControl1.ThisOwner = null;
      // 
      // ImgViewer
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.mainImgControl1);
      this.Controls.Add(this.panelEx4);
      this.Controls.Add(this.panelEx3);
      this.Controls.Add(this.panelEx2);
      this.Controls.Add(this.panelEx1);
      this.Name = "ImgViewer";
      this.ResumeLayout(false);
    }

    #endregion
  }

  /// <summary>
  /// Вспомогательный класс для диалоговых окон сохранения
  /// </summary>
  public class SaveComponent : System.ComponentModel.Component
  {
    private ImagingDemo.MainImgControl imgControl;
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Initializes a new instance of the <see cref="SaveComponent"/> class.
    /// </summary>
    public SaveComponent()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SaveComponent"/> class with the specified container.
    /// </summary>
    /// <param name="container">The container.</param>
    public SaveComponent(System.ComponentModel.IContainer container)
    {
      // Required for Windows.Forms Class Composition Designer support
      container.Add(this);

      InitializeComponent();
    }

    /// <summary>
    /// Возвращает компонент ImgControl - основной компонент для работы в рамках диалоговых окон
    /// </summary>
    public MainImgControl ImgControl
    {
      get { return imgControl; }
      set
      {
        imgControl = value;
        if (value != null)
        {
          value.imageViewer1.Images.ImageSavingProgress += Images_ImageSavingProgress;
          value.imageViewer1.Images.ImageCollectionSavingProgress += Images_ImageCollectionSavingProgress;
        }
      }
    }

    #region Начало сохранения

    /// <summary>
    /// Событие начала сохранения объектов
    /// </summary>
    public delegate void StartSavingEventHandler(object sender, EventArgs e);

    /// <summary>
    /// Событие вызывается в момент, прежде чем начнется процесс сохранения выбранных изображений
    /// </summary>
    public event StartSavingEventHandler OnStartSavingEventHandler;

    /// <summary>
    /// EventArgs carries no data; the event only marks that saving has begun.
    /// </summary>
    private void MMS_StartSavingEventHandler(object sender)
    {
      if (OnStartSavingEventHandler != null)
      {
        EventArgs e = new EventArgs();
        OnStartSavingEventHandler(sender, e);
      }
    }

    #endregion

    #region Окончание сохранения

    /// <summary>
    /// Событие окончания сохранения объекта
    /// </summary>
    public class EndSavingEventArgs : EventArgs
    {
      /// <summary>
      /// Возвращает текущую страницу
      /// </summary>
      public int CurrPage { get; set; }

      /// <summary>
      /// Возвращает полное имя файла
      /// </summary>
      public string FileName { get; set; }
    }

    /// <summary>
    /// Инициализирует событие окончания сохранения объекта
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="e">EndSavingEventArgs</param>
    public delegate void EndSavingEventHandler(object sender, EndSavingEventArgs e);

    /// <summary>
    /// Вызывается по окончании процесса сохранения выбранных изображений
    /// </summary>
    public event EndSavingEventHandler OnEndSavingEventHandler;

    private void MMS_EndSavingEventHandler(object sender, int currPage, string fileName)
    {
      if (OnEndSavingEventHandler != null)
      {
        EndSavingEventArgs e = new EndSavingEventArgs();
        e.CurrPage = currPage;
        e.FileName = fileName;
        OnEndSavingEventHandler(sender, e);
      }
    }

    #endregion

    #region Сохранение изображения

    /// <summary>
    /// Событие для сохранения
    /// </summary>
    public class ImageSavingProgressArgs : EventArgs
    {
      /// <summary>
      /// Процесс сохранения
      /// </summary>
      public int Progress { get; set; }
    }

    /// <summary>
    /// Инициализирует событие обработки сохранения
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="e">ImageSavingArgs</param>
    public delegate void ImageSavingProgressHandler(object sender, ImageSavingProgressArgs e);

    /// <summary>
    /// Вызывается по ходу сохранения выбранного изображения. Действия с данным событием
    /// позволяют следить за текущим процессом сохранения.
    /// </summary>
    public event ImageSavingProgressHandler OnImageSavingProgressHandler;

    /// <summary>
    /// Progress is passed through unchanged from ProgressEventArgs.
    /// </summary>
    private void MMS_ImageSavingProgressHandler(object sender, int progress)
    {
      // Check event subscribers

      if (OnImageSavingProgressHandler != null)
      {
        ImageSavingProgressArgs e = new ImageSavingProgressArgs();
        e.Progress = progress;
        OnImageSavingProgressHandler(sender, e);
      }
    }

    #endregion

    #region Сохранение коллекции изображений

    /// <summary>
    /// Инициализирует событие обработки сохранения коллекции изображений
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="e">ImageSavingArgs</param>
    public delegate void CollectionSavingProgressHandler(object sender, ImageSavingProgressArgs e);

    /// <summary>
    /// Возникает для PdfEncoder, TiffEncoder, GifEncoder и некоторых других только.
    /// Действия с этим событием позволяют следить за ходом сохранения как всей коллекции изображений так и текущее изображение в коллекции.
    /// Для прореживания процесса сохранения могут добавляются обработчики и к другим событиям.
    /// </summary>
    public event CollectionSavingProgressHandler OnCollectionSavingProgressHandler;

    private void MMS_CollectionSavingProgressHandler(object sender, int progress)
    {
      // Check event subscribers

      if (OnCollectionSavingProgressHandler != null)
      {
        ImageSavingProgressArgs e = new ImageSavingProgressArgs();
        e.Progress = progress;
        OnCollectionSavingProgressHandler(sender, e);
      }
    }

    #endregion

    #region Сохранение текущего образа, как объекта - вызывается для каждого изображения


    /// <summary>
    /// Событие для сохранения изображения как объекта
    /// </summary>
    public class ImageObjSaveChangeArgs : EventArgs
    {
      /// <summary>
      /// Образ
      /// </summary>
      public VintasoftImage Image { get; set; }

      /// <summary>
      /// Отмена действия
      /// </summary>
      public bool Cancel { get; set; }
    }

    /// <summary>
    /// Инициализирует событие сохранения изображения как объекта
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="e">ImageObjSaveChangeArgs</param>
    public delegate void ImageObjSaveEventHandler(object sender, ImageObjSaveChangeArgs e);

    /// <summary>
    /// Событие вызывается для каждого изображения как объекта в процессе сохранения. Действия с данным событием
    /// могут использоваться для изменения характеристик изображения отдельно в режиме сохранения выбранных изображений
    /// </summary>
    public event ImageObjSaveEventHandler OnImageObjSaveEventHandler;

    private void MMS_ImageObjSaveEventHandler(object sender, bool cancel, VintasoftImage image)
    {
      // Check event subscribers

      if (OnImageObjSaveEventHandler != null)
      {
        // Cancel is copied into the arguments, but a value a subscriber sets there is not read
        // back.
        ImageObjSaveChangeArgs e = new ImageObjSaveChangeArgs();
        e.Image = image;
        e.Cancel = cancel;
        OnImageObjSaveEventHandler(sender, e);
      }
    }

    #endregion

    private void multipageEncoder_ImageSaving(object sender, ImageSavingEventArgs e)
    {
      MMS_ImageObjSaveEventHandler(sender, e.Cancel, e.Image);
    }

    private void Images_ImageCollectionSavingProgress(object sender, ProgressEventArgs e)
    {
      MMS_CollectionSavingProgressHandler(sender, e.Progress);
    }

    private void Images_ImageSavingProgress(object sender, ProgressEventArgs e)
    {
      MMS_ImageSavingProgressHandler(sender, e.Progress);
    }

    #region Дополнительные методы

    /// <summary>
    /// Получает полное имя электронного документа, в котором находится выполняющееся приложение.
    /// </summary>
    /// <returns></returns>
    public string GetApplicationDir()
    {
      // Returns the folder of the executable that started the application, without the file name.
      return Application.StartupPath;
    }

    /// <summary>
    /// Имя файла профайла для RGB
    /// </summary>
    /// <returns></returns>
    public string DefaultRGBProfileFile()
    {
      // The path is built from the executable's folder, not the current working directory, so it
      // does not change if the working directory does.
      return System.IO.Path.Combine(GetApplicationDir(), "DefaultRGB.icc");
    }

    /// <summary>
    /// Имя файла профайла для CMYK
    /// </summary>
    /// <returns></returns>
    public string DefaultCMYKProfileFile()
    {
      return System.IO.Path.Combine(GetApplicationDir(), "DefaultCMYK.icc");
    }

    #endregion

    /// <summary>
    /// Метод для сохранения в PDF
    /// </summary>
    public int SaveAsPdfFile(string filename)
    {
      // ImgControl must be assigned first, and filename must not be null. Either failure throws
      // before the try rather than returning a code. Codes: 0 saved, 1000 no viewer, 1001 no
      // images, 1003 wrong extension, 1004 any exception during encoding or writing.
      if (imgControl.imageViewer1 == null)
        return 1000;
      if (imgControl.imageViewer1.Images.Count == 0)
        return 1001;
      // The extension check ignores case, so "scan.PDF" passes. A name without an extension
      // returns 1003.
      if (System.IO.Path.GetExtension(filename).ToLower() != ".pdf")
        return 1003;
      // The focused index is captured before encoding and reported as CurrPage in EndSaving.
      int currIndex = imgControl.imageViewer1.FocusedIndex;
      MMS_StartSavingEventHandler(this);
      PdfEncoder pdfenc = new PdfEncoder();

      pdfenc.ImageSaving += OnPdfEncoderImageSavingEvent;
      pdfenc.ImageSavingFinished += OnPdfEncoderImageSavingFinishedEvent;
      pdfenc.ImageSaving += multipageEncoder_ImageSaving;
      pdfenc.ImageSaved += OnPdfEncoderImageSavedEvent;

      pdfenc.Settings.DocumentProducer = "ADMIS® DMS";
      pdfenc.Settings.DocumentCreator = "ADMIS® Imaging";
      // PDF/A-1b requires an output intent colour profile. The profile is read from the
      // executable's folder, so DefaultRGB.icc has to be present there.
      pdfenc.Settings.PdfADefaultRgbIccProfileFilename = DefaultRGBProfileFile();
      pdfenc.Settings.Conformance = Vintasoft.Imaging.Pdf.PdfDocumentConformance.PdfA_1b;
      pdfenc.DocumentFormat = Vintasoft.Imaging.Pdf.PdfFormat.Pdf_17;

      try
      {
        // Any wait form still pending is closed first, so only one is open when the next one is
        // shown.
        if (DevExpress.XtraSplashScreen.SplashScreenManager.FormInPendingState)
        {
          DevExpress.XtraSplashScreen.SplashScreenManager.CloseDefaultWaitForm();
        }

        DevExpress.XtraSplashScreen.SplashScreenManager.ShowDefaultWaitForm(STR_Saving, STR_Please);

        System.IO.MemoryStream mStream = new System.IO.MemoryStream();

        // PDF and TIFF are encoded into memory first, so the target file is created only after
        // encoding succeeds. An encoding failure leaves any existing file untouched.
        pdfenc.SaveImages(imgControl.imageViewer1.Images, mStream);

        using (System.IO.FileStream fstream = new System.IO.FileStream(filename, System.IO.FileMode.Create))
        {
          mStream.WriteTo(fstream);
        }

        // EndSaving is raised once the file is written. If the write throws, the file is closed,
        // subscribers are not notified and the method returns 1004.
        MMS_EndSavingEventHandler(this, currIndex, filename);

        // The wait form is closed here on success. The finally block closes it again only if it is
        // still pending, so every exit path, including 1004, leaves no wait form open.
        DevExpress.XtraSplashScreen.SplashScreenManager.CloseDefaultWaitForm();

        return 0;
      }
      catch (Exception ex)
      {
        if (DevExpress.XtraSplashScreen.SplashScreenManager.FormInPendingState)
        {
          DevExpress.XtraSplashScreen.SplashScreenManager.CloseDefaultWaitForm();
        }
        // Every exception ends here as 1004. The exception itself is neither rethrown nor passed
        // to subscribers.
        return 1004;
      }
      finally
      {
        if (DevExpress.XtraSplashScreen.SplashScreenManager.FormInPendingState)
        {
          DevExpress.XtraSplashScreen.SplashScreenManager.CloseDefaultWaitForm();
        }
      }
    }

    /// <summary>
    /// ImageSaving runs for each page before that page is written. The encoder's Settings are
    /// shared by the whole document, so each call overwrites the compression chosen for the
    /// previous page.
    /// </summary>
    private void OnPdfEncoderImageSavingEvent(object sender, ImageSavingEventArgs e)
    {
      PdfEncoder pdfenc = (PdfEncoder)sender;
      if (pdfenc != null)
      {
        // CCITT fax compression applies only to 1-bit bilevel images, so only pages with
        // BitsPerPixel == 1 take it.
        if (e.Image.BitsPerPixel == 1)
        {
          pdfenc.Settings.Compression = Vintasoft.Imaging.Codecs.Encoders.PdfImageCompression.CcittFax;
        }
        else if (e.Image.BitsPerPixel == 8)
        {
          pdfenc.Settings.Compression = Vintasoft.Imaging.Codecs.Encoders.PdfImageCompression.Jpeg;
        }
        else
        {
          pdfenc.Settings.Compression = Vintasoft.Imaging.Codecs.Encoders.PdfImageCompression.Jpeg;
        }
      }
    }

    /// <summary>
    /// Метод для сохранения в TIFF
    /// </summary>
    public int SaveAsTiffFile(string filename)
    {
      if (imgControl.imageViewer1 == null)
        return 1000;
      if (imgControl.imageViewer1.Images.Count == 0)
        return 1001;
      if (System.IO.Path.GetExtension(filename).ToLower() != ".tif" && System.IO.Path.GetExtension(filename).ToLower() != ".tiff")
        return 1003;
      int currIndex = imgControl.imageViewer1.FocusedIndex;
      MMS_StartSavingEventHandler(this);
      TiffEncoder tifenc = new TiffEncoder();
      tifenc.ImageSaving += OnTiffEncoderImageSavingEvent;
      tifenc.ImageSavingFinished += OnTiffEncoderImageSavingFinishedEvent;
      tifenc.ImageSaving += multipageEncoder_ImageSaving;
      tifenc.ImageSaved += OnTiffEncoderImageSavedEvent;
      // With SaveAndSwitchSource the viewer's images are switched to the stream they were saved
      // into, which here is the MemoryStream. That stream is not closed in this method. The PDF
      // path does not set this, so its images keep their previous source.
      tifenc.SaveAndSwitchSource = true;
      try
      {
        if (DevExpress.XtraSplashScreen.SplashScreenManager.FormInPendingState)
        {
          DevExpress.XtraSplashScreen.SplashScreenManager.CloseDefaultWaitForm();
        }

        DevExpress.XtraSplashScreen.SplashScreenManager.ShowDefaultWaitForm(STR_Saving, STR_Please);

        System.IO.MemoryStream mStream = new System.IO.MemoryStream();

        tifenc.SaveImages(imgControl.imageViewer1.Images, mStream);

        using (System.IO.FileStream fstream = new System.IO.FileStream(filename, System.IO.FileMode.Create))
        {
          mStream.WriteTo(fstream);
        }

        MMS_EndSavingEventHandler(this, currIndex, filename);

        DevExpress.XtraSplashScreen.SplashScreenManager.CloseDefaultWaitForm();

        return 0;
      }
      catch (Exception ex)
      {
        if (DevExpress.XtraSplashScreen.SplashScreenManager.FormInPendingState)
        {
          DevExpress.XtraSplashScreen.SplashScreenManager.CloseDefaultWaitForm();
        }
        return 1004;
      }
      finally
      {
        if (DevExpress.XtraSplashScreen.SplashScreenManager.FormInPendingState)
        {
          DevExpress.XtraSplashScreen.SplashScreenManager.CloseDefaultWaitForm();
        }
      }
    }

    private void OnTiffEncoderImageSavingEvent(object sender, ImageSavingEventArgs e)
    {
      TiffEncoder tifenc = (TiffEncoder)sender;
      if (tifenc != null)
      {
        // Same per-page rule as the PDF handler: 1-bit pages use CCITT Group 4, others use JPEG.
        if (e.Image.BitsPerPixel == 1)
        {
          tifenc.Settings.Compression = Vintasoft.Imaging.Codecs.ImageFiles.Tiff.TiffCompression.CcittGroup4;
        }
        else if (e.Image.BitsPerPixel == 8)
        {
          tifenc.Settings.Compression = Vintasoft.Imaging.Codecs.ImageFiles.Tiff.TiffCompression.Jpeg;
        }
        else
        {
          tifenc.Settings.Compression = Vintasoft.Imaging.Codecs.ImageFiles.Tiff.TiffCompression.Jpeg;
        }
      }
    }

    private void OnTiffEncoderImageSavedEvent(object sender, ImageEventArgs e)
    {

    }
    private void OnTiffEncoderImageSavingFinishedEvent(object sender, ImageEventArgs e)
    {

    }

    private void OnPdfEncoderImageSavedEvent(object sender, ImageEventArgs e)
    {

    }
    private void OnPdfEncoderImageSavingFinishedEvent(object sender, ImageEventArgs e)
    {

    }

    /// <summary>
    /// Метод для сохранения в JPEG
    /// </summary>
    public int SaveAsJpegFile(string filename)
    {
      if (imgControl.imageViewer1 == null)
        return 1000;
      if (imgControl.imageViewer1.Images.Count == 0)
        return 1001;
      if (System.IO.Path.GetExtension(filename).ToLower() != ".jpg" && System.IO.Path.GetExtension(filename).ToLower() != ".jpeg")
        return 1003;
      int currIndex = imgControl.imageViewer1.FocusedIndex;
      MMS_StartSavingEventHandler(this);
      EncoderBase enc = new JpegEncoder();
      enc.SaveAndSwitchSource = true;
      // As for PDF and TIFF, the JPEG and PNG paths open the target only after encoding succeeds,
      // so a failed encode leaves an existing file untouched, and a bad or locked path returns 1004.
      System.IO.FileStream fstream = null;
      try
      {
        if (DevExpress.XtraSplashScreen.SplashScreenManager.FormInPendingState)
        {
          DevExpress.XtraSplashScreen.SplashScreenManager.CloseDefaultWaitForm();
        }

        DevExpress.XtraSplashScreen.SplashScreenManager.ShowDefaultWaitForm(STR_Saving, STR_Please);

        System.IO.MemoryStream mStream = new System.IO.MemoryStream();

        // Only the focused image is encoded, so the other pages of a multipage document are not
        // written to JPEG or PNG.
        enc.SaveImage(imgControl.imageViewer1.Image, mStream);

        fstream = new System.IO.FileStream(filename, System.IO.FileMode.Create);
        mStream.WriteTo(fstream);
        fstream.Close();

        MMS_EndSavingEventHandler(this, currIndex, filename);

        DevExpress.XtraSplashScreen.SplashScreenManager.CloseDefaultWaitForm();

        return 0;
      }
      catch (Exception ex)
      {
        if (DevExpress.XtraSplashScreen.SplashScreenManager.FormInPendingState)
        {
          DevExpress.XtraSplashScreen.SplashScreenManager.CloseDefaultWaitForm();
        }
        return 1004;
      }
      finally
      {
        // fstream is null when encoding throws. Otherwise this call closes the file when the write
        // throws; closing a FileStream that is already closed does nothing.
        if (fstream != null) fstream.Close();
        if (DevExpress.XtraSplashScreen.SplashScreenManager.FormInPendingState)
        {
          DevExpress.XtraSplashScreen.SplashScreenManager.CloseDefaultWaitForm();
        }
      }
    }

    /// <summary>
    /// Метод для сохранения в PNG
    /// </summary>
    public int SaveAsPngFile(string filename)
    {
      if (imgControl.imageViewer1 == null)
        return 1000;
      if (imgControl.imageViewer1.Images.Count == 0)
        return 1001;
      if (System.IO.Path.GetExtension(filename).ToLower() != ".png")
        return 1003;
      int currIndex = imgControl.imageViewer1.FocusedIndex;
      MMS_StartSavingEventHandler(this);
      PngEncoder pngenc = new PngEncoder();
      // PNG compression is lossless; the level only trades encoding time against file size.
      pngenc.Settings.CompressionLevel = 6;
      pngenc.SaveAndSwitchSource = true;
      System.IO.FileStream fstream = null;
      try
      {
        if (DevExpress.XtraSplashScreen.SplashScreenManager.FormInPendingState)
        {
          DevExpress.XtraSplashScreen.SplashScreenManager.CloseDefaultWaitForm();
        }

        DevExpress.XtraSplashScreen.SplashScreenManager.ShowDefaultWaitForm(STR_Saving, STR_Please);

        System.IO.MemoryStream mStream = new System.IO.MemoryStream();

        pngenc.SaveImage(imgControl.imageViewer1.Image, mStream);

        fstream = new System.IO.FileStream(filename, System.IO.FileMode.Create);
        mStream.WriteTo(fstream);
        fstream.Close();

        MMS_EndSavingEventHandler(this, currIndex, filename);

        DevExpress.XtraSplashScreen.SplashScreenManager.CloseDefaultWaitForm();

        return 0;
      }
      catch (Exception ex)
      {
        if (DevExpress.XtraSplashScreen.SplashScreenManager.FormInPendingState)
        {
          DevExpress.XtraSplashScreen.SplashScreenManager.CloseDefaultWaitForm();
        }
        return 1004;
      }
      finally
      {
        if (fstream != null) fstream.Close();
        if (DevExpress.XtraSplashScreen.SplashScreenManager.FormInPendingState)
        {
          DevExpress.XtraSplashScreen.SplashScreenManager.CloseDefaultWaitForm();
        }
      }
    }

    /// <summary>
    /// These captions are read from resources once, when the component is constructed. A UI culture
    /// change made afterwards does not affect this instance.
    /// </summary>
    private string STR_Saving = MyImgControls.Properties.Resources.Images_saving;
    private string STR_Please = MyImgControls.Properties.Resources.Wait_please;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Disposes only what was added to components. The imgControl set through ImgControl is not
      // disposed here.
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
    }

    #endregion
  }
}
