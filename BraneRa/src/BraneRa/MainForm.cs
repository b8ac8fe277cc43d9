/*
 * Hosts an image viewer inside a ribbon window and forwards each ribbon button, backstage item,
 * page-bar event and theme command to a method on the viewer or its save component. The
 * constructor wires the viewer and save component to this form after InitializeComponent and then
 * restores the theme, while Load restores the window geometry. Saving picks a format from the
 * target path's extension and turns the returned code into a desktop alert. Save events drive the
 * window title and a circular progress indicator. A viewer-mode flag, set through EnterViewerMode,
 * hides the editing controls, makes Shown open a pending file through a timer, and makes closing
 * discard changes instead of prompting.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using CommonImg;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Metro.ColorTables;
using DevExpress.XtraSplashScreen;

namespace BraneRa
{
	/// <summary>
	/// Main ribbon window. It hosts one ImgViewer, routes ribbon, backstage and page-bar actions to
	/// it, and persists the theme and window layout through Jot.
	/// </summary>
	public sealed class MainForm : Office2007RibbonForm
	{
		/// <summary>
		/// The constructor sets this to false and EnterViewerMode sets it to true. FormClosing and
		/// Shown branch on it.
		/// </summary>
		private bool viewerMode;
		/// <summary>
		/// This is the file opened automatically in viewer mode. Shown and the pending-file timer
		/// both check it with File.Exists, so the empty value set by the constructor opens nothing.
		/// </summary>
		private string pendingFilePath;
		private string defaultFolder;
		private string lastExportPath;
		/// <summary>
		/// The open-image timer reads this path at tick time. It is set only through SetImagePath.
		/// </summary>
		private string imagePath;
		/// <summary>
		/// SaveCurrentImage writes to this path, and its extension selects the format. A null or
		/// empty value makes saving do nothing.
		/// </summary>
		private string saveTargetPath;
		/// <summary>
		/// This flag is cleared when the colour picker opens and set when a colour is chosen.
		/// ExpandChange uses it to tell a kept colour from a cancelled preview.
		/// </summary>
		private bool themeColorSelected;
		private System.ComponentModel.IContainer components;
		private StyleManager styleManager;
		private RibbonControl ribbonControl;
		private RibbonPanel ribbonPanelHome;
		private RibbonBar ribbonBarAcquire;
		private RibbonPanel ribbonPanelView;
		private ApplicationButton applicationButton;
		private SuperTabControl backstageTabControl;
		private SuperTabControlPanel backstagePanelAbout;
		private SuperTabItem backstageTabAbout;
		private ButtonItem buttonBackstageSave;
		private ButtonItem buttonBackstageOpen;
		private ButtonItem buttonBackstageClose;
		private ButtonItem buttonBackstageExit;
		private RibbonTabItem ribbonTabHome;
		private RibbonTabItem ribbonTabView;
		private ButtonItem buttonQatOpen;
		private QatCustomizeItem qatCustomizeItem;
		private MyImgControls.ImgViewer imgViewer;
		private SwitchButtonItem switchButtonRibbon;
		private Command commandRibbonToggle;
		private Command commandTheme;
		private ButtonItem buttonThemeMenu;
		private ButtonItem buttonTheme1;
		private ButtonItem buttonTheme2;
		private ButtonItem buttonTheme3;
		private ButtonItem buttonTheme4;
		private ButtonItem buttonTheme5;
		private ButtonItem buttonTheme6;
		private ButtonItem buttonTheme7;
		private ButtonItem buttonTheme8;
		private ButtonItem buttonTheme9;
		private ButtonItem buttonTheme10;
		private ButtonItem buttonTheme11;
		private ButtonItem buttonTheme12;
		private ColorPickerDropDown colorPickerTheme;
		private ButtonItem buttonOpen;
		private ButtonItem buttonScan;
		private ButtonItem buttonCamera;
		private ButtonItem buttonPaste;
		private ButtonItem buttonScanSimple;
		private DevComponents.DotNetBar.Controls.GroupPanel groupPanelAbout;
		private LabelX labelVersion;
		private LabelX labelAbout1;
		private LabelX labelAbout2;
		private LabelX labelProductName;
		private PictureBox pictureLogo;
		private RibbonBar ribbonBarView;
		private ControlContainerItem navigationContainerItem;
		private PageNavigationBar pageNavigationBar;
		private ButtonItem buttonFit100;
		private ButtonItem buttonBestFit;
		private ButtonItem buttonFitToWidth;
		/// <summary>
		/// The interval is 250 ms. The tick disables the timer before doing any work, so each
		/// enabling gives one open.
		/// </summary>
		private System.Windows.Forms.Timer openImageTimer;
		private RibbonBar ribbonBarEdit;
		private ButtonItem buttonTools;
		private DevComponents.DotNetBar.Controls.Line lineSeparator;
		private ControlContainerItem lineContainerItem;
		private ButtonItem buttonSave;
		private ButtonItem buttonDeskewImage;
		private ButtonItem buttonDeskewDocument;
		private ButtonItem buttonBorderClear;
		private ButtonItem buttonRemoveBorder;
		private ItemContainer clipboardContainer;
		private ButtonItem buttonCut;
		private ButtonItem buttonCopy;
		private ButtonItem buttonPasteSmall;
		private ButtonItem buttonDeletePage;
		private ButtonX buttonXAction;
		/// <summary>
		/// The interval is 5000 ms, and the tick ends the process.
		/// </summary>
		private System.Windows.Forms.Timer exitTimer;
		/// <summary>
		/// The interval is 250 ms. Shown enables it only in viewer mode when the pending file
		/// exists.
		/// </summary>
		private System.Windows.Forms.Timer pendingFileTimer;
		private ButtonItem buttonScanExtra;
		/// <summary>
		/// It becomes visible when saving starts and takes each progress value the save component
		/// reports.
		/// </summary>
		private DevComponents.DotNetBar.Controls.CircularProgress savingProgress;
		/// <summary>
		/// It writes the viewer's inner image control to disk. The designer leaves its ImgControl
		/// null and the constructor assigns it.
		/// </summary>
		private MyImgControls.SaveComponent saveComponent;
		/// <summary>
		/// The caption and description of the default wait form that ShowWaitDialog shows while the
		/// open dialog runs.
		/// </summary>
		private string waitCaption = AppResources.bkh();
		private string waitDescription = AppResources.bkz();
		/// <summary>
		/// UpdateScanButtonState reads this string and indexes its eighth character.
		/// </summary>
		private string scannerSettings = string.Empty;
		private IntPtr windowHandle = IntPtr.Zero;
		/// <summary>
		/// It holds the style in effect when the colour picker opened. A non-Metro style is put
		/// back from this value if the picker closes without a choice.
		/// </summary>
		private eStyle previousStyle = eStyle.Office2010Silver;
		private string titleBeforeSaving = string.Empty;

		/// <summary>
		/// Order matters here: the controls exist only after InitializeComponent, and the theme is
		/// restored last so that the saved values replace the designer's Office2010Blue style.
		/// </summary>
		public MainForm()
		{
			InitializeComponent();
			SetViewerMode(false);
			SetPendingFilePath(string.Empty);
			// The designer sets ThisOwner and ImgControl to null, so they must be assigned after
			// InitializeComponent.
			imgViewer.ThisOwner = this;
			// Both viewer events update pageNavigationBar, so the page and zoom indicators follow
			// the viewer's state rather than being set by the bar itself.
			imgViewer.OnImageIndexChangeEventHandler += new MyImgControls.ImgViewer.ImageIndexChangeEventHandler(imgViewer_ImageIndexChange);
			imgViewer.OnZoomChangeEventHandler += new MyImgControls.ImgViewer.ZoomChangeEventHandler(imgViewer_ZoomChange);
			// Application.ProductName and ProductVersion come from the entry assembly's
			// attributes.
			Text = Application.ProductName;
			labelVersion.Text = Application.ProductVersion;
			labelProductName.Text = Application.ProductName;
			// The save component writes from the viewer's inner image control. Saving before this
			// assignment would have no source.
			saveComponent.ImgControl = imgViewer.mainImgControl1;
			// The start and progress handlers drive the progress indicator and the title. The
			// end-saving and object-save handlers are attached here as well.
			saveComponent.OnStartSavingEventHandler += new MyImgControls.SaveComponent.StartSavingEventHandler(saveComponent_StartSaving);
			saveComponent.OnEndSavingEventHandler += new MyImgControls.SaveComponent.EndSavingEventHandler(saveComponent_EndSaving);
			saveComponent.OnImageSavingProgressHandler += new MyImgControls.SaveComponent.ImageSavingProgressHandler(saveComponent_ImageSavingProgress);
			saveComponent.OnImageObjSaveEventHandler += new MyImgControls.SaveComponent.ImageObjSaveEventHandler(saveComponent_ImageObjSave);
			// Theme tracking runs in the constructor, before Load. Window-geometry tracking waits
			// for Load.
			ApplyStyleTracking();
		}

		/// <summary>
		/// The parameterless constructor runs first, so every control and handler already exists
		/// before the arguments are handed on.
		/// </summary>
		public MainForm(string[] args) : this()
		{
			HandleArguments(args);
		}

		/// <summary>
		/// These are plain get/set pairs over the private fields. None of them validates its value
		/// or raises an event.
		/// </summary>
		public bool GetViewerMode()
		{
			return viewerMode;
		}

		public void SetViewerMode(bool value)
		{
			viewerMode = value;
		}

		public string GetPendingFilePath()
		{
			return pendingFilePath;
		}

		public void SetPendingFilePath(string value)
		{
			pendingFilePath = value;
		}

		public IntPtr GetWindowHandle()
		{
			return windowHandle;
		}

		public void SetWindowHandle(IntPtr value)
		{
			windowHandle = value;
		}

		public string GetSaveTargetPath()
		{
			return saveTargetPath;
		}

		public void SetSaveTargetPath(string value)
		{
			saveTargetPath = value;
		}

		public string GetImagePath()
		{
			return imagePath;
		}

		public void SetImagePath(string value)
		{
			imagePath = value;
		}

		public string GetLastExportPath()
		{
			return lastExportPath;
		}

		public void SetLastExportPath(string value)
		{
			lastExportPath = value;
		}

		public string GetDefaultFolder()
		{
			return defaultFolder;
		}

		public void SetDefaultFolder(string value)
		{
			defaultFolder = value;
		}

		/// <summary>
		/// Passes this form and the raw arguments together as one parameter array to the launcher.
		/// </summary>
		private void HandleArguments(string[] args)
		{
			// The array holds the form first and the raw arguments second. args is placed in it
			// unchanged, even when null.
			object[] parameters = new object[] { this, args };
			Launcher launcher = ComponentLoader.bnx();
			Stream stream = ComponentLoader.bnz();
			launcher.pw(stream, "OHD,ZPa.Q$", parameters);
		}

		/// <summary>
		/// The caption is stored here because progress updates overwrite the window title while
		/// saving runs.
		/// </summary>
		private void saveComponent_StartSaving(object sender, EventArgs e)
		{
			titleBeforeSaving = Text;
			savingProgress.Visible = true;
		}

		private void saveComponent_ImageSavingProgress(object sender, MyImgControls.SaveComponent.ImageSavingProgressArgs e)
		{
			// While saving, the title shows the current percentage between two fixed strings, and
			// the circular indicator takes the same value.
			Text = StringTable.aks(1108739489) + e.Progress.ToString() + StringTable.aks(1108739517);
			savingProgress.Value = e.Progress;
		}

		/// <summary>
		/// The CommandParameter chooses the branch. A string is parsed as an eStyle name and
		/// switches the theme; a Color only re-tints the current theme. Any other parameter type
		/// does nothing.
		/// </summary>
		private void commandTheme_Executed(object sender, EventArgs e)
		{
			// All twelve theme buttons share this command, so the parameter, not the sender, tells
			// them apart.
			ICommandSource source = sender as ICommandSource;
			if (source.CommandParameter is string)
			{
				// Enum.Parse is case-sensitive and throws on a string that is not an eStyle member
				// name.
				eStyle style = (eStyle)Enum.Parse(typeof(eStyle), source.CommandParameter.ToString());
				// Metro styles use upper-case tab captions, a custom strip font and a narrower
				// switch (16/48/19). These are undone in the branch below when leaving Metro.
				if (StyleManager.IsMetro(style))
				{
					// Upper-casing is idempotent, so choosing a Metro style twice in a row leaves
					// the captions unchanged.
					applicationButton.Text = applicationButton.Text.ToUpper();
					foreach (BaseItem item in RibbonControl.Items)
					{
						RibbonTabItem tab = item as RibbonTabItem;
						if (tab != null)
						{
							tab.Text = tab.Text.ToUpper();
						}
					}
					applicationButton.BackstageTabEnabled = true;
					ribbonControl.RibbonStripFont = new Font(StringTable.aks(1108739548), 9.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
					if (style == eStyle.Metro)
					{
						// Only the plain Metro style resets the generator to dark blue. Other
						// Metro variants keep the current generator parameters.
						StyleManager.MetroColorGeneratorParameters = MetroColorGeneratorParameters.DarkBlue;
					}
					switchButtonRibbon.SwitchWidth = 16;
					switchButtonRibbon.ButtonWidth = 48;
					switchButtonRibbon.ButtonHeight = 19;
					// Metro is applied with a direct assignment and returns early, so the
					// ChangeStyle call below runs only for non-Metro targets.
					StyleManager.Style = style;
					return;
				}

				// This branch runs only when leaving a Metro style. It restores title-case
				// captions, the default font and the designer switch size (28/62/20).
				if (StyleManager.IsMetro(StyleManager.Style))
				{
					ribbonControl.RibbonStripFont = null;
					applicationButton.Text = ToTitleCaseKeepingAccessKey(applicationButton.Text);
					foreach (BaseItem item in RibbonControl.Items)
					{
						RibbonTabItem tab = item as RibbonTabItem;
						if (tab != null)
						{
							tab.Text = ToTitleCaseKeepingAccessKey(tab.Text);
						}
					}
					switchButtonRibbon.SwitchWidth = 28;
					switchButtonRibbon.ButtonWidth = 62;
					switchButtonRibbon.ButtonHeight = 20;
				}
				StyleManager.ChangeStyle(style, Color.Empty);
				applicationButton.BackstageTabEnabled = true;
			}
			else if (source.CommandParameter is Color)
			{
				// Metro themes take the colour through the generator parameters, with white as the
				// canvas colour. Other styles take it as a tint.
				if (StyleManager.IsMetro(StyleManager.Style))
				{
					StyleManager.MetroColorGeneratorParameters = new MetroColorGeneratorParameters(Color.White, (Color)source.CommandParameter);
					return;
				}
				StyleManager.ColorTint = (Color)source.CommandParameter;
			}
		}

		private void buttonCamera_Click(object sender, EventArgs e)
		{
			imgViewer.CaptureFromCamera();
		}

		private void buttonPaste_Click(object sender, EventArgs e)
		{
			imgViewer.InsertFromClipboard();
		}

		/// <summary>
		/// The ribbon and quick-access Open buttons go through the wait dialog. The backstage Open
		/// calls the viewer's dialog directly, without the wait form.
		/// </summary>
		private void buttonOpen_Click(object sender, EventArgs e)
		{
			ShowWaitDialog();
		}

		private void buttonBackstageOpen_Click(object sender, EventArgs e)
		{
			imgViewer.WithDialog();
			ShowHomeTab();
		}

		private void buttonBackstageClose_Click(object sender, EventArgs e)
		{
			// CloseImageAndReturn already returns to Home, so the following call repeats the same
			// Hide and tab selection.
			CloseImageAndReturn();
			ShowHomeTab();
		}

		/// <summary>
		/// While the picker is open, previews change the live theme. If it closes without a
		/// selection, the Metro colours or the style saved on opening are put back.
		/// </summary>
		private void colorPickerTheme_ExpandChange(object sender, EventArgs e)
		{
			if (colorPickerTheme.Expanded)
			{
				// On opening, clear the flag and remember the style so that a cancelled preview
				// can be undone.
				themeColorSelected = false;
				previousStyle = StyleManager.Style;
				return;
			}
			if (!themeColorSelected)
			{
				if (StyleManager.IsMetro(StyleManager.Style))
				{
					// In Metro the colours fall back to the library defaults, not to the colours
					// that were in effect before the picker opened.
					StyleManager.MetroColorGeneratorParameters = MetroColorGeneratorParameters.Default;
					return;
				}
				StyleManager.ChangeStyle(previousStyle, Color.Empty);
			}
		}

		private void colorPickerTheme_SelectedColorChanged(object sender, EventArgs e)
		{
			// This flag tells ExpandChange that the previewed colour was kept and must not be
			// reverted.
			themeColorSelected = true;
			// The chosen colour is stored as the picker's CommandParameter, which is the type the
			// Color branch of commandTheme_Executed tests for.
			colorPickerTheme.CommandParameter = colorPickerTheme.SelectedColor;
		}

		private void colorPickerTheme_ColorPreview(object sender, ColorPreviewEventArgs e)
		{
			// The preview uses the same Metro-versus-tint split as the Color branch of
			// commandTheme_Executed, so it looks the same as a kept colour.
			if (StyleManager.IsMetro(StyleManager.Style))
			{
				StyleManager.MetroColorGeneratorParameters = new MetroColorGeneratorParameters(Color.White, e.Color);
				return;
			}
			StyleManager.ColorTint = e.Color;
		}

		private void MainForm_Load(object sender, EventArgs e)
		{
			ApplyFormTracking();
			// Selecting Home here replaces whichever tab the designer left selected.
			ribbonControl.SelectedRibbonTabItem = ribbonTabHome;
		}

		/// <summary>
		/// Centres the About panel horizontally and shifts it 50 px left, 20 px from the top. For
		/// example, a form 1000 wide and a panel 400 wide give X = 500 − 200 − 50 = 250.
		/// </summary>
		private void ribbonControl_Resize(object sender, EventArgs e)
		{
			// The position is based on the form's width, not the ribbon's, even though the
			// ribbon's Resize event triggers it.
			groupPanelAbout.Location = new Point(Size.Width / 2 - groupPanelAbout.Size.Width / 2 - 50, 20);
		}

		private void ShowHomeTab()
		{
			// Hiding the backstage is what closes it after a backstage action.
			backstageTabControl.Hide();
			ribbonControl.SelectedRibbonTabItem = ribbonTabHome;
		}

		/// <summary>
		/// Title-cases a caption but keeps its access-key marker. The marker's position is taken
		/// from the first '&amp;', the marker is removed, and the text is title-cased and then
		/// re-inserted at that index. When the index is 0 or there is no '&amp;', the marker goes
		/// at the front. If there is no marker, the text is only lower-cased and title-cased.
		/// </summary>
		private string ToTitleCaseKeepingAccessKey(string text)
		{
			if (text.Contains(StringTable.aks(1108740064)))
			{
				// The index comes from the literal '&', while Contains, Replace and the re-insert
				// use the table string. The index is taken before removal, so it counts characters
				// of the original text.
				int accessKeyIndex = text.IndexOf('&');
				text = text.Replace(StringTable.aks(1108740064), string.Empty);
				// ToTitleCase leaves all-upper-case words unchanged, so the text is lower-cased
				// first. Otherwise the upper-case Metro captions would stay upper-case.
				text = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(text.ToLower());
				// The index is applied to the shortened text. When the marker was the last
				// character, the index equals the new length and Substring still works, placing
				// the marker at the end.
				if (accessKeyIndex > 0)
				{
					text = text.Substring(0, accessKeyIndex) + StringTable.aks(1108740064) + text.Substring(accessKeyIndex);
				}
				else
				{
					text = StringTable.aks(1108740064) + text;
				}
				return text;
			}
			return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(text.ToLower());
		}

		/// <summary>
		/// Apply() loads the saved values into the styleManager component. They must then be copied
		/// to the static StyleManager, because only the static one restyles the UI. Reordering
		/// these lines would show the designer defaults instead.
		/// </summary>
		private void ApplyStyleTracking()
		{
			// The switch's Value is tracked too, so the ribbon toggle position persists. Jot saves
			// it when the registered event of the switch fires.
			JotClass.TrackerX.Configure(switchButtonRibbon)
				.IdentifyAs(StringTable.aks(1108739565), default(Jot.NamingScheme))
				.AddProperties<SwitchButtonItem>(s => s.Value)
				.RegisterPersistTrigger(StringTable.aks(1108739462))
				.Apply();

			// No persist trigger is registered for the style manager in this method, only the
			// properties to load and save.
			JotClass.TrackerX.Configure(styleManager)
				.IdentifyAs(StringTable.aks(1108739565), default(Jot.NamingScheme))
				.AddProperties<StyleManager>(s => s.ManagerStyle, s => s.MetroColorParameters, s => s.ManagerColorTint)
				.Apply();

			StyleManager.Style = styleManager.ManagerStyle;
			StyleManager.MetroColorGeneratorParameters = styleManager.MetroColorParameters;
			StyleManager.ColorTint = styleManager.ManagerColorTint;
		}

		/// <summary>
		/// Runs from Load rather than the constructor, so the saved size, position and WindowState
		/// replace the designer values before the form is first shown.
		/// </summary>
		private void ApplyFormTracking()
		{
			// WindowState is tracked along with the bounds, so a form saved while maximised opens
			// maximised.
			JotClass.TrackerX.Configure((object)this)
				.IdentifyAs(StringTable.aks(1108739565), default(Jot.NamingScheme))
				.AddProperties<Form>(f => f.Height, f => f.Width, f => f.Top, f => f.Left, f => f.WindowState)
				.RegisterPersistTrigger(StringTable.aks(1108739475))
				.Apply();
		}

		public void CloseImageAndReturn()
		{
			imgViewer.CloseImage();
			ShowHomeTab();
		}

		/// <summary>
		/// The path is handed to the viewer with no wait form and no existence check in this
		/// method.
		/// </summary>
		public void OpenFileAndReturn(string path)
		{
			imgViewer.OpenImageFile(path);
			ShowHomeTab();
		}

		/// <summary>
		/// Any wait form still pending is closed first so that only one default wait form is shown.
		/// It stays up while the viewer's open dialog runs and is closed before returning to the
		/// Home tab.
		/// </summary>
		public void ShowWaitDialog()
		{
			if (SplashScreenManager.FormInPendingState)
			{
				SplashScreenManager.CloseDefaultWaitForm();
			}
			SplashScreenManager.ShowDefaultWaitForm(waitCaption, waitDescription);
			imgViewer.WithDialog();
			// The wait form is closed only after WithDialog returns, so it stays up for the whole
			// dialog.
			SplashScreenManager.CloseDefaultWaitForm();
			ShowHomeTab();
		}

		private void imgViewer_ImageIndexChange(object sender, MyImgControls.ImgViewer.PageIndexChangeArgs e)
		{
			// A null argument is ignored, and the bar keeps its last page values.
			if (e != null)
			{
				UpdatePageNavigation(e.PageIndex, e.PageCount);
			}
		}

		private void UpdatePageNavigation(int pageIndex, int pageCount)
		{
			pageNavigationBar.SetPage(pageIndex, pageCount);
		}

		private void ShowFirstPage()
		{
			imgViewer.FirstPageClick();
		}

		private void ShowPreviousPage()
		{
			imgViewer.PreviousPageClick();
		}

		private void ShowLastPage()
		{
			imgViewer.LastPageClick();
		}

		private void ShowNextPage()
		{
			imgViewer.NextPageClick();
		}

		private void pageNavigationBar_FirstPage(object sender, EventArgs e)
		{
			ShowFirstPage();
		}

		private void pageNavigationBar_NextPage(object sender, EventArgs e)
		{
			ShowNextPage();
		}

		private void pageNavigationBar_PreviousPage(object sender, EventArgs e)
		{
			ShowPreviousPage();
		}

		private void pageNavigationBar_LastPage(object sender, EventArgs e)
		{
			ShowLastPage();
		}

		private void pageNavigationBar_ZoomSelect(object sender, PageNavigationBar.ZoomSelectArgs e)
		{
			if (e != null)
			{
				// A null argument leaves the zoom unchanged.
				SetZoom(e.Zoom);
			}
		}

		private void SetZoom(int zoom)
		{
			imgViewer.SetZoomTo(zoom);
		}

		/// <summary>
		/// Each minus or plus click changes the zoom by 5.
		/// </summary>
		private void pageNavigationBar_ZoomMinus(object sender, EventArgs e)
		{
			imgViewer.ZoomMinus(5);
		}

		private void pageNavigationBar_ZoomPlus(object sender, EventArgs e)
		{
			imgViewer.ZoomPlus(5);
		}

		private void imgViewer_ZoomChange(object sender, MyImgControls.ImgViewer.ZoomChangeArgs e)
		{
			if (e != null)
			{
				// Whatever changes the viewer's zoom, the bar's zoom display is updated only
				// through this event.
				pageNavigationBar.SetZoom(e.ZoomValue);
			}
		}

		private void buttonFit100_Click(object sender, EventArgs e)
		{
			imgViewer.Fit100();
		}

		private void buttonBestFit_Click(object sender, EventArgs e)
		{
			imgViewer.BestFit();
		}

		private void buttonFitToWidth_Click(object sender, EventArgs e)
		{
			imgViewer.FitToWidth();
		}

		private void UpdateScanButtonState()
		{
			// The Scan button is enabled only when the eighth character of scannerSettings is '6'.
			// Any other value disables it.
			buttonScan.Enabled = scannerSettings[7] == '6';
		}

		private void openImageTimer_Tick(object sender, EventArgs e)
		{
			// Disable the timer first so this tick runs once. Opening the file can pump messages,
			// and a second tick would open it again.
			openImageTimer.Enabled = false;
			// imagePath is read when the timer fires, so it may be set at any time before then.
			imgViewer.OpenImageFile(imagePath);
			// The scan button state is refreshed after the file opens, and then the window is
			// raised.
			UpdateScanButtonState();
			BringToFront();
		}

		private void buttonBackstageSave_Click(object sender, EventArgs e)
		{
			SaveCurrentImage();
		}

		private void buttonSave_Click(object sender, EventArgs e)
		{
			SaveCurrentImage();
		}

		private void saveComponent_ImageObjSave(object sender, MyImgControls.SaveComponent.ImageObjSaveChangeArgs e)
		{
		}

		/// <summary>
		/// Does nothing without a target path. The format is chosen by the lower-cased extension.
		/// An extension that matches none leaves result at -1, which matches no case, so no alert
		/// is shown.
		/// </summary>
		public void SaveCurrentImage()
		{
			if (string.IsNullOrEmpty(saveTargetPath))
			{
				return;
			}

			int result = -1;
			// Path.GetExtension includes the leading dot and returns an empty string for a path
			// without an extension, which matches no branch. Only the file's side is lower-cased;
			// the table strings are compared as stored.
			string extension = Path.GetExtension(saveTargetPath).ToLower();
			if (extension == StringTable.aks(1108739396))
			{
				result = saveComponent.SaveAsPdfFile(saveTargetPath);
			}
			if (extension == StringTable.aks(1108739401) || extension == StringTable.aks(1108739422))
			{
				result = saveComponent.SaveAsTiffFile(saveTargetPath);
			}
			if (extension == StringTable.aks(1108739426) || extension == StringTable.aks(1108739447))
			{
				result = saveComponent.SaveAsJpegFile(saveTargetPath);
			}
			if (extension == StringTable.aks(1108739451))
			{
				result = saveComponent.SaveAsPngFile(saveTargetPath);
			}

			// 0 is success. 1 and 2 share one error message. 1001 is reported as information, not
			// an error. 1003 and 1004 append the file name. Codes not listed here are silent.
			switch (result)
			{
				case 0:
					Alerts.DeskTopAlertInfo(AppResources.bjr(), 4);
					// Both change flags are set on success, in this order.
					imgViewer.mainImgControl1.__NEVOLAJ_DokumentBolZmeneny = true;
					imgViewer.mainImgControl1.DokumentBolZmeneny = false;
					break;
				case 1:
					Alerts.DeskTopAlertError(AppResources.bji(), 10);
					break;
				case 2:
					Alerts.DeskTopAlertError(AppResources.bji(), 10);
					break;
				case 1000:
					Alerts.DeskTopAlertError(StringTable.aks(1108739328), 10);
					break;
				case 1001:
					Alerts.DeskTopAlertInfo(AppResources.bkg(), 8);
					break;
				case 1003:
					// Path.GetFileName puts only the name, not the folder, on the second line of
					// the alert.
					Alerts.DeskTopAlertError(AppResources.bjg() + Environment.NewLine + Path.GetFileName(saveTargetPath), 10);
					break;
				case 1004:
					Alerts.DeskTopAlertError(StringTable.aks(1108739366) + Environment.NewLine + Path.GetFileName(saveTargetPath), 10);
					break;
			}
		}

		private void buttonBorderClear_Click(object sender, EventArgs e)
		{
			imgViewer.BorderClear();
		}

		private void buttonRemoveBorder_Click(object sender, EventArgs e)
		{
			imgViewer.RemoveBorder();
		}

		private void buttonDeskewImage_Click(object sender, EventArgs e)
		{
			imgViewer.DeskewImage();
		}

		private void buttonDeskewDocument_Click(object sender, EventArgs e)
		{
			imgViewer.DeskewDocument();
		}

		private void buttonCut_Click(object sender, EventArgs e)
		{
			imgViewer.ClipboardCut();
		}

		private void buttonDeletePage_Click(object sender, EventArgs e)
		{
			imgViewer.DeletePage();
		}

		private void buttonCopy_Click(object sender, EventArgs e)
		{
			imgViewer.ClipboardCopy();
		}

		private void buttonPasteSmall_Click(object sender, EventArgs e)
		{
			imgViewer.InsertFromClipboard();
		}

		private void buttonXAction_Click(object sender, EventArgs e)
		{
		}

		private void buttonBackstageExit_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Offers to save unsaved work and then ends the process with exit code 1, whichever answer
		/// is given.
		/// </summary>
		public void ConfirmAndExit()
		{
			if (imgViewer.HasImageOpened && imgViewer.ImageIsNotSaved && MessageBox.Show(AppResources.bkn(), AppResources.bkm(), MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				SaveCurrentImage();
			}
			// Environment.Exit does not raise FormClosing, so the save prompt is not shown a
			// second time.
			Environment.Exit(1);
		}

		/// <summary>
		/// In editing mode the user may save before closing. Choosing No closes without saving, and
		/// closing is never cancelled here. Viewer mode never prompts and discards changes instead.
		/// </summary>
		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (!GetViewerMode())
			{
				if (imgViewer.HasImageOpened && imgViewer.ImageIsNotSaved && MessageBox.Show(AppResources.bkn(), AppResources.bkm(), MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					SaveCurrentImage();
				}
			}
			else
			{
				// Viewer mode discards edits through the viewer before the form closes.
				CancelPendingChanges();
			}
		}

		private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
		{
		}

		/// <summary>
		/// Viewer mode hides every control that acquires, edits, opens, saves or closes images,
		/// leaving only viewing and navigation. The flag is also what FormClosing and Shown check.
		/// </summary>
		public void EnterViewerMode()
		{
			SetViewerMode(true);
			ribbonBarAcquire.Visible = false;
			ribbonBarEdit.Visible = false;
			buttonQatOpen.Visible = false;
			buttonBackstageOpen.Visible = false;
			buttonBackstageSave.Visible = false;
			buttonBackstageClose.Visible = false;
		}

		private void MainForm_Shown(object sender, EventArgs e)
		{
			// Shown restores the default cursor before any deferred open starts.
			Cursor = Cursors.Default;
			// Only viewer mode opens a file automatically. It is deferred to a timer so the form
			// is already on screen before loading starts.
			if (GetViewerMode() && File.Exists(GetPendingFilePath()))
			{
				pendingFileTimer.Enabled = true;
			}
		}

		/// <summary>
		/// Stop the timer first so the file is opened once. The existence check is repeated because
		/// the file can disappear between Shown and the tick, 250 ms later.
		/// </summary>
		private void pendingFileTimer_Tick(object sender, EventArgs e)
		{
			pendingFileTimer.Enabled = false;
			if (File.Exists(GetPendingFilePath()))
			{
				// This path uses OpenImageFileX, while the open-image timer uses OpenImageFile.
				imgViewer.OpenImageFileX(GetPendingFilePath());
			}
		}

		public void CancelPendingChanges()
		{
			imgViewer.CancelChanges();
		}

		/// <summary>
		/// The main Scan button passes 32 to the shared acquire routine, and the simple scan passes
		/// 0. Only this value differs between the two.
		/// </summary>
		private void buttonScan_Click(object sender, EventArgs e)
		{
			imgViewer.AcquireFromScannerCommon(32);
		}

		private void buttonScanSimple_Click(object sender, EventArgs e)
		{
			imgViewer.AcquireFromScannerCommon(0);
		}

		private void commandRibbonToggle_Executed(object sender, EventArgs e)
		{
			// The ribbon takes the old Checked state and the flag is then inverted, so each
			// execution toggles between expanded and collapsed.
			ribbonControl.Expanded = commandRibbonToggle.Checked;
			commandRibbonToggle.Checked = !commandRibbonToggle.Checked;
		}

		private void buttonQatOpen_Click(object sender, EventArgs e)
		{
			ShowWaitDialog();
		}

		/// <summary>
		/// Ends the process with exit code 1 when it fires, 5 s after it is enabled, without going
		/// through FormClosing.
		/// </summary>
		private void exitTimer_Tick(object sender, EventArgs e)
		{
			Environment.Exit(1);
		}

		private void saveComponent_EndSaving(object sender, MyImgControls.SaveComponent.EndSavingEventArgs e)
		{
		}

		protected override void Dispose(bool disposing)
		{
			// The components container owns the style manager, both commands, the three timers and
			// the save component, so disposing it releases all of them. The controls are released
			// by the base call.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The designer builds the layout here. Each control's text and geometry come from the
		/// form's resources by name. The twelve theme buttons share commandTheme and one option
		/// group. The viewer's owner and the save component's image control are left null for the
		/// constructor to set. The simple and extra scan buttons, the View tab and the customize
		/// item start hidden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.styleManager = new StyleManager(this.components);
			this.ribbonControl = new RibbonControl();
			this.ribbonPanelHome = new RibbonPanel();
			this.buttonXAction = new ButtonX();
			this.ribbonBarEdit = new RibbonBar();
			this.clipboardContainer = new ItemContainer();
			this.buttonCut = new ButtonItem();
			this.buttonCopy = new ButtonItem();
			this.buttonPasteSmall = new ButtonItem();
			this.buttonTools = new ButtonItem();
			this.buttonDeskewImage = new ButtonItem();
			this.buttonDeskewDocument = new ButtonItem();
			this.buttonBorderClear = new ButtonItem();
			this.buttonRemoveBorder = new ButtonItem();
			this.buttonDeletePage = new ButtonItem();
			this.ribbonBarView = new RibbonBar();
			this.pageNavigationBar = new PageNavigationBar();
			this.navigationContainerItem = new ControlContainerItem();
			this.buttonFit100 = new ButtonItem();
			this.buttonBestFit = new ButtonItem();
			this.buttonFitToWidth = new ButtonItem();
			this.ribbonBarAcquire = new RibbonBar();
			this.lineSeparator = new DevComponents.DotNetBar.Controls.Line();
			this.buttonOpen = new ButtonItem();
			this.buttonScan = new ButtonItem();
			this.buttonScanSimple = new ButtonItem();
			this.buttonScanExtra = new ButtonItem();
			this.buttonCamera = new ButtonItem();
			this.buttonPaste = new ButtonItem();
			this.lineContainerItem = new ControlContainerItem();
			this.buttonSave = new ButtonItem();
			this.ribbonPanelView = new RibbonPanel();
			this.applicationButton = new ApplicationButton();
			this.backstageTabControl = new SuperTabControl();
			this.backstagePanelAbout = new SuperTabControlPanel();
			this.groupPanelAbout = new DevComponents.DotNetBar.Controls.GroupPanel();
			this.labelVersion = new LabelX();
			this.labelAbout1 = new LabelX();
			this.labelAbout2 = new LabelX();
			this.labelProductName = new LabelX();
			this.pictureLogo = new PictureBox();
			this.backstageTabAbout = new SuperTabItem();
			this.buttonBackstageOpen = new ButtonItem();
			this.buttonBackstageSave = new ButtonItem();
			this.buttonBackstageClose = new ButtonItem();
			this.buttonBackstageExit = new ButtonItem();
			this.ribbonTabHome = new RibbonTabItem();
			this.ribbonTabView = new RibbonTabItem();
			this.buttonThemeMenu = new ButtonItem();
			this.buttonTheme1 = new ButtonItem();
			this.commandTheme = new Command(this.components);
			this.buttonTheme2 = new ButtonItem();
			this.buttonTheme3 = new ButtonItem();
			this.buttonTheme4 = new ButtonItem();
			this.buttonTheme5 = new ButtonItem();
			this.buttonTheme6 = new ButtonItem();
			this.buttonTheme7 = new ButtonItem();
			this.buttonTheme8 = new ButtonItem();
			this.buttonTheme9 = new ButtonItem();
			this.buttonTheme10 = new ButtonItem();
			this.buttonTheme11 = new ButtonItem();
			this.buttonTheme12 = new ButtonItem();
			this.colorPickerTheme = new ColorPickerDropDown();
			this.switchButtonRibbon = new SwitchButtonItem();
			this.commandRibbonToggle = new Command(this.components);
			this.buttonQatOpen = new ButtonItem();
			this.qatCustomizeItem = new QatCustomizeItem();
			this.openImageTimer = new System.Windows.Forms.Timer(this.components);
			this.exitTimer = new System.Windows.Forms.Timer(this.components);
			this.pendingFileTimer = new System.Windows.Forms.Timer(this.components);
			this.savingProgress = new DevComponents.DotNetBar.Controls.CircularProgress();
			this.imgViewer = new MyImgControls.ImgViewer();
			this.saveComponent = new MyImgControls.SaveComponent(this.components);
			this.ribbonControl.SuspendLayout();
			this.ribbonPanelHome.SuspendLayout();
			this.ribbonBarView.SuspendLayout();
			this.ribbonBarAcquire.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.backstageTabControl).BeginInit();
			this.backstageTabControl.SuspendLayout();
			this.backstagePanelAbout.SuspendLayout();
			this.groupPanelAbout.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.pictureLogo).BeginInit();
			this.SuspendLayout();
			// 
			// styleManager
			// 
			this.styleManager.ManagerStyle = eStyle.Office2010Blue;
			this.styleManager.MetroColorParameters = new MetroColorGeneratorParameters(Color.FromArgb(255, 255, 255), Color.FromArgb(1, 115, 199));
			// 
			// ribbonControl
			// 
			this.ribbonControl.BackColor = Color.FromArgb(255, 255, 255);
			this.ribbonControl.BackgroundStyle.CornerType = eCornerType.Square;
			this.ribbonControl.CaptionVisible = true;
			this.ribbonControl.Controls.Add(this.ribbonPanelHome);
			this.ribbonControl.Controls.Add(this.ribbonPanelView);
			resources.ApplyResources(this.ribbonControl, StringTable.aks(1108738753));
			this.ribbonControl.ForeColor = Color.Black;
			this.ribbonControl.Items.AddRange(new BaseItem[] { this.applicationButton, this.ribbonTabHome, this.ribbonTabView, this.buttonThemeMenu, this.switchButtonRibbon });
			this.ribbonControl.KeyTipsFont = new Font(StringTable.aks(1108738772), 7f);
			this.ribbonControl.Name = StringTable.aks(1108738753);
			this.ribbonControl.QuickToolbarItems.AddRange(new BaseItem[] { this.buttonQatOpen, this.qatCustomizeItem });
			this.ribbonControl.Style = eDotNetBarStyle.StyleManagerControlled;
			this.ribbonControl.SystemText.MaximizeRibbonText = resources.GetString(StringTable.aks(1108738791));
			this.ribbonControl.SystemText.MinimizeRibbonText = resources.GetString(StringTable.aks(1108738700));
			this.ribbonControl.SystemText.QatAddItemText = resources.GetString(StringTable.aks(1108738737));
			this.ribbonControl.SystemText.QatCustomizeMenuLabel = resources.GetString(StringTable.aks(1108738650));
			this.ribbonControl.SystemText.QatCustomizeText = resources.GetString(StringTable.aks(1108738572));
			this.ribbonControl.SystemText.QatDialogAddButton = resources.GetString(StringTable.aks(1108738611));
			this.ribbonControl.SystemText.QatDialogCancelButton = resources.GetString(StringTable.aks(1108739032));
			this.ribbonControl.SystemText.QatDialogCaption = resources.GetString(StringTable.aks(1108738954));
			this.ribbonControl.SystemText.QatDialogCategoriesLabel = resources.GetString(StringTable.aks(1108738993));
			this.ribbonControl.SystemText.QatDialogOkButton = resources.GetString(StringTable.aks(1108738912));
			this.ribbonControl.SystemText.QatDialogPlacementCheckbox = resources.GetString(StringTable.aks(1108738838));
			this.ribbonControl.SystemText.QatDialogRemoveButton = resources.GetString(StringTable.aks(1108738243));
			this.ribbonControl.SystemText.QatPlaceAboveRibbonText = resources.GetString(StringTable.aks(1108738293));
			this.ribbonControl.SystemText.QatPlaceBelowRibbonText = resources.GetString(StringTable.aks(1108738213));
			this.ribbonControl.SystemText.QatRemoveItemText = resources.GetString(StringTable.aks(1108738133));
			this.ribbonControl.TabGroupHeight = 14;
			this.ribbonControl.UseCustomizeDialog = false;
			this.ribbonControl.Resize += new EventHandler(this.ribbonControl_Resize);
			// 
			// ribbonPanelHome
			// 
			this.ribbonPanelHome.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
			this.ribbonPanelHome.Controls.Add(this.buttonXAction);
			this.ribbonPanelHome.Controls.Add(this.ribbonBarEdit);
			this.ribbonPanelHome.Controls.Add(this.ribbonBarView);
			this.ribbonPanelHome.Controls.Add(this.ribbonBarAcquire);
			resources.ApplyResources(this.ribbonPanelHome, StringTable.aks(1108738171));
			this.ribbonPanelHome.Name = StringTable.aks(1108738171);
			this.ribbonPanelHome.Style.CornerType = eCornerType.Square;
			this.ribbonPanelHome.StyleMouseDown.CornerType = eCornerType.Square;
			this.ribbonPanelHome.StyleMouseOver.CornerType = eCornerType.Square;
			// 
			// buttonXAction
			// 
			this.buttonXAction.AccessibleRole = AccessibleRole.PushButton;
			this.buttonXAction.ColorTable = eButtonColor.OrangeWithBackground;
			resources.ApplyResources(this.buttonXAction, StringTable.aks(1108738056));
			this.buttonXAction.Name = StringTable.aks(1108738056);
			this.buttonXAction.Style = eDotNetBarStyle.StyleManagerControlled;
			this.buttonXAction.Click += new EventHandler(this.buttonXAction_Click);
			// 
			// ribbonBarEdit
			// 
			this.ribbonBarEdit.AutoOverflowEnabled = true;
			this.ribbonBarEdit.BackgroundMouseOverStyle.CornerType = eCornerType.Square;
			this.ribbonBarEdit.BackgroundStyle.CornerType = eCornerType.Square;
			this.ribbonBarEdit.ContainerControlProcessDialogKey = true;
			resources.ApplyResources(this.ribbonBarEdit, StringTable.aks(1108738073));
			this.ribbonBarEdit.DragDropSupport = true;
			this.ribbonBarEdit.Items.AddRange(new BaseItem[] { this.clipboardContainer, this.buttonTools });
			this.ribbonBarEdit.LicenseKey = StringTable.aks(1108738111);
			this.ribbonBarEdit.Name = StringTable.aks(1108738073);
			this.ribbonBarEdit.Style = eDotNetBarStyle.StyleManagerControlled;
			this.ribbonBarEdit.TitleStyle.CornerType = eCornerType.Square;
			this.ribbonBarEdit.TitleStyleMouseOver.CornerType = eCornerType.Square;
			// 
			// clipboardContainer
			// 
			this.clipboardContainer.BackgroundStyle.BorderBottom = eStyleBorderType.Solid;
			this.clipboardContainer.BackgroundStyle.BorderColor = Color.Black;
			this.clipboardContainer.BackgroundStyle.BorderLeft = eStyleBorderType.Solid;
			this.clipboardContainer.BackgroundStyle.BorderRight = eStyleBorderType.Solid;
			this.clipboardContainer.BackgroundStyle.BorderTop = eStyleBorderType.Solid;
			this.clipboardContainer.BackgroundStyle.CornerType = eCornerType.Square;
			this.clipboardContainer.ItemSpacing = 0;
			this.clipboardContainer.LayoutOrientation = eOrientation.Vertical;
			this.clipboardContainer.Name = StringTable.aks(1108738532);
			this.clipboardContainer.SubItems.AddRange(new BaseItem[] { this.buttonCut, this.buttonCopy, this.buttonPasteSmall });
			this.clipboardContainer.TitleMouseOverStyle.CornerType = eCornerType.Square;
			this.clipboardContainer.TitleStyle.CornerType = eCornerType.Square;
			// 
			// buttonCut
			// 
			this.buttonCut.Image = AppResources.bjm();
			this.buttonCut.Name = StringTable.aks(1108738559);
			resources.ApplyResources(this.buttonCut, StringTable.aks(1108738559));
			this.buttonCut.Click += new EventHandler(this.buttonCut_Click);
			// 
			// buttonCopy
			// 
			this.buttonCopy.Image = AppResources.bjl();
			this.buttonCopy.Name = StringTable.aks(1108738446);
			resources.ApplyResources(this.buttonCopy, StringTable.aks(1108738446));
			this.buttonCopy.Click += new EventHandler(this.buttonCopy_Click);
			// 
			// buttonPasteSmall
			// 
			this.buttonPasteSmall.Image = AppResources.bjn();
			this.buttonPasteSmall.Name = StringTable.aks(1108738460);
			resources.ApplyResources(this.buttonPasteSmall, StringTable.aks(1108738460));
			this.buttonPasteSmall.Click += new EventHandler(this.buttonPasteSmall_Click);
			// 
			// buttonTools
			// 
			this.buttonTools.ButtonStyle = eButtonStyle.ImageAndText;
			this.buttonTools.FixedSize = new Size(0, 50);
			this.buttonTools.Image = AppResources.bkk();
			this.buttonTools.ImagePaddingVertical = 14;
			this.buttonTools.ImagePosition = eImagePosition.Top;
			this.buttonTools.Name = StringTable.aks(1108738473);
			this.buttonTools.SubItems.AddRange(new BaseItem[] { this.buttonDeskewImage, this.buttonDeskewDocument, this.buttonBorderClear, this.buttonRemoveBorder, this.buttonDeletePage });
			this.buttonTools.SubItemsExpandWidth = 14;
			resources.ApplyResources(this.buttonTools, StringTable.aks(1108738473));
			// 
			// buttonDeskewImage
			// 
			this.buttonDeskewImage.Image = AppResources.bkj();
			this.buttonDeskewImage.Name = StringTable.aks(1108738369);
			resources.ApplyResources(this.buttonDeskewImage, StringTable.aks(1108738369));
			this.buttonDeskewImage.Click += new EventHandler(this.buttonDeskewImage_Click);
			// 
			// buttonDeskewDocument
			// 
			this.buttonDeskewDocument.Image = AppResources.bjq();
			this.buttonDeskewDocument.Name = StringTable.aks(1108738392);
			resources.ApplyResources(this.buttonDeskewDocument, StringTable.aks(1108738392));
			this.buttonDeskewDocument.Click += new EventHandler(this.buttonDeskewDocument_Click);
			// 
			// buttonBorderClear
			// 
			this.buttonBorderClear.Image = AppResources.bka();
			this.buttonBorderClear.Name = StringTable.aks(1108738428);
			resources.ApplyResources(this.buttonBorderClear, StringTable.aks(1108738428));
			this.buttonBorderClear.Click += new EventHandler(this.buttonBorderClear_Click);
			// 
			// buttonRemoveBorder
			// 
			this.buttonRemoveBorder.Image = AppResources.bkc();
			this.buttonRemoveBorder.Name = StringTable.aks(1108738322);
			resources.ApplyResources(this.buttonRemoveBorder, StringTable.aks(1108738322));
			this.buttonRemoveBorder.Click += new EventHandler(this.buttonRemoveBorder_Click);
			// 
			// buttonDeletePage
			// 
			this.buttonDeletePage.Image = AppResources.bjt();
			this.buttonDeletePage.Name = StringTable.aks(1108738359);
			resources.ApplyResources(this.buttonDeletePage, StringTable.aks(1108738359));
			this.buttonDeletePage.Click += new EventHandler(this.buttonDeletePage_Click);
			// 
			// ribbonBarView
			// 
			this.ribbonBarView.AutoOverflowEnabled = true;
			this.ribbonBarView.BackgroundMouseOverStyle.CornerType = eCornerType.Square;
			this.ribbonBarView.BackgroundStyle.CornerType = eCornerType.Square;
			this.ribbonBarView.ContainerControlProcessDialogKey = true;
			this.ribbonBarView.Controls.Add(this.pageNavigationBar);
			resources.ApplyResources(this.ribbonBarView, StringTable.aks(1108745923));
			this.ribbonBarView.DragDropSupport = true;
			this.ribbonBarView.Items.AddRange(new BaseItem[] { this.navigationContainerItem, this.buttonFit100, this.buttonBestFit, this.buttonFitToWidth });
			this.ribbonBarView.LicenseKey = StringTable.aks(1108738111);
			this.ribbonBarView.Name = StringTable.aks(1108745923);
			this.ribbonBarView.Style = eDotNetBarStyle.StyleManagerControlled;
			this.ribbonBarView.TitleStyle.CornerType = eCornerType.Square;
			this.ribbonBarView.TitleStyleMouseOver.CornerType = eCornerType.Square;
			// 
			// pageNavigationBar
			// 
			this.pageNavigationBar.SetPageIndex(0);
			this.pageNavigationBar.SetPageCount(0);
			resources.ApplyResources(this.pageNavigationBar, StringTable.aks(1108745938));
			this.pageNavigationBar.Name = StringTable.aks(1108745938);
			this.pageNavigationBar.SetZoom(0);
			this.pageNavigationBar.FirstPage += new PageNavigationBar.FirstPageHandler(this.pageNavigationBar_FirstPage);
			this.pageNavigationBar.PreviousPage += new PageNavigationBar.PreviousPageHandler(this.pageNavigationBar_PreviousPage);
			this.pageNavigationBar.NextPage += new PageNavigationBar.NextPageHandler(this.pageNavigationBar_NextPage);
			this.pageNavigationBar.LastPage += new PageNavigationBar.LastPageHandler(this.pageNavigationBar_LastPage);
			this.pageNavigationBar.ZoomSelect += new PageNavigationBar.ZoomSelectHandler(this.pageNavigationBar_ZoomSelect);
			this.pageNavigationBar.ZoomPlus += new PageNavigationBar.ZoomPlusHandler(this.pageNavigationBar_ZoomPlus);
			this.pageNavigationBar.ZoomMinus += new PageNavigationBar.ZoomMinusHandler(this.pageNavigationBar_ZoomMinus);
			// 
			// navigationContainerItem
			// 
			this.navigationContainerItem.AllowItemResize = false;
			this.navigationContainerItem.Control = this.pageNavigationBar;
			this.navigationContainerItem.MenuVisibility = eMenuVisibility.VisibleAlways;
			this.navigationContainerItem.Name = StringTable.aks(1108745953);
			// 
			// buttonFit100
			// 
			this.buttonFit100.ButtonStyle = eButtonStyle.ImageAndText;
			this.buttonFit100.FixedSize = new Size(0, 50);
			this.buttonFit100.Image = AppResources.bkw();
			this.buttonFit100.ImagePaddingVertical = 14;
			this.buttonFit100.ImagePosition = eImagePosition.Top;
			this.buttonFit100.Name = StringTable.aks(1108745856);
			this.buttonFit100.SubItemsExpandWidth = 14;
			resources.ApplyResources(this.buttonFit100, StringTable.aks(1108745856));
			this.buttonFit100.Click += new EventHandler(this.buttonFit100_Click);
			// 
			// buttonBestFit
			// 
			this.buttonBestFit.ButtonStyle = eButtonStyle.ImageAndText;
			this.buttonBestFit.FixedSize = new Size(0, 50);
			this.buttonBestFit.Image = AppResources.bkx();
			this.buttonBestFit.ImagePaddingVertical = 14;
			this.buttonBestFit.ImagePosition = eImagePosition.Top;
			this.buttonBestFit.Name = StringTable.aks(1108745872);
			this.buttonBestFit.SubItemsExpandWidth = 14;
			resources.ApplyResources(this.buttonBestFit, StringTable.aks(1108745872));
			this.buttonBestFit.Click += new EventHandler(this.buttonBestFit_Click);
			// 
			// buttonFitToWidth
			// 
			this.buttonFitToWidth.ButtonStyle = eButtonStyle.ImageAndText;
			this.buttonFitToWidth.FixedSize = new Size(0, 50);
			this.buttonFitToWidth.Image = AppResources.bky();
			this.buttonFitToWidth.ImagePaddingVertical = 14;
			this.buttonFitToWidth.ImagePosition = eImagePosition.Top;
			this.buttonFitToWidth.Name = StringTable.aks(1108745888);
			this.buttonFitToWidth.SubItemsExpandWidth = 14;
			resources.ApplyResources(this.buttonFitToWidth, StringTable.aks(1108745888));
			this.buttonFitToWidth.Click += new EventHandler(this.buttonFitToWidth_Click);
			// 
			// ribbonBarAcquire
			// 
			this.ribbonBarAcquire.AutoOverflowEnabled = true;
			this.ribbonBarAcquire.BackgroundMouseOverStyle.CornerType = eCornerType.Square;
			this.ribbonBarAcquire.BackgroundStyle.CornerType = eCornerType.Square;
			this.ribbonBarAcquire.ContainerControlProcessDialogKey = true;
			this.ribbonBarAcquire.Controls.Add(this.lineSeparator);
			resources.ApplyResources(this.ribbonBarAcquire, StringTable.aks(1108745918));
			this.ribbonBarAcquire.DragDropSupport = true;
			this.ribbonBarAcquire.Items.AddRange(new BaseItem[] { this.buttonOpen, this.buttonScan, this.buttonScanSimple, this.buttonScanExtra, this.buttonCamera, this.buttonPaste, this.lineContainerItem, this.buttonSave });
			this.ribbonBarAcquire.LicenseKey = StringTable.aks(1108738111);
			this.ribbonBarAcquire.Name = StringTable.aks(1108745918);
			this.ribbonBarAcquire.Style = eDotNetBarStyle.StyleManagerControlled;
			this.ribbonBarAcquire.TitleStyle.CornerType = eCornerType.Square;
			this.ribbonBarAcquire.TitleStyleMouseOver.CornerType = eCornerType.Square;
			// 
			// lineSeparator
			// 
			resources.ApplyResources(this.lineSeparator, StringTable.aks(1108745800));
			this.lineSeparator.Name = StringTable.aks(1108745800);
			this.lineSeparator.VerticalLine = true;
			// 
			// buttonOpen
			// 
			this.buttonOpen.ButtonStyle = eButtonStyle.ImageAndText;
			this.buttonOpen.FixedSize = new Size(0, 50);
			this.buttonOpen.Image = AppResources.bjx();
			this.buttonOpen.ImagePaddingVertical = 14;
			this.buttonOpen.ImagePosition = eImagePosition.Top;
			this.buttonOpen.Name = StringTable.aks(1108745820);
			this.buttonOpen.SubItemsExpandWidth = 14;
			resources.ApplyResources(this.buttonOpen, StringTable.aks(1108745820));
			this.buttonOpen.Click += new EventHandler(this.buttonOpen_Click);
			// 
			// buttonScan
			// 
			this.buttonScan.ButtonStyle = eButtonStyle.ImageAndText;
			this.buttonScan.FixedSize = new Size(0, 50);
			this.buttonScan.Image = AppResources.bkt();
			this.buttonScan.ImagePaddingVertical = 14;
			this.buttonScan.ImagePosition = eImagePosition.Top;
			this.buttonScan.Name = StringTable.aks(1108745834);
			this.buttonScan.SubItemsExpandWidth = 14;
			resources.ApplyResources(this.buttonScan, StringTable.aks(1108745834));
			this.buttonScan.Click += new EventHandler(this.buttonScan_Click);
			// 
			// buttonScanSimple
			// 
			this.buttonScanSimple.ButtonStyle = eButtonStyle.ImageAndText;
			this.buttonScanSimple.FixedSize = new Size(0, 50);
			this.buttonScanSimple.Image = AppResources.bku();
			this.buttonScanSimple.ImagePaddingVertical = 14;
			this.buttonScanSimple.ImagePosition = eImagePosition.Top;
			this.buttonScanSimple.Name = StringTable.aks(1108745733);
			this.buttonScanSimple.SubItemsExpandWidth = 14;
			resources.ApplyResources(this.buttonScanSimple, StringTable.aks(1108745733));
			this.buttonScanSimple.Visible = false;
			this.buttonScanSimple.Click += new EventHandler(this.buttonScanSimple_Click);
			// 
			// buttonScanExtra
			// 
			this.buttonScanExtra.ButtonStyle = eButtonStyle.ImageAndText;
			this.buttonScanExtra.FixedSize = new Size(0, 50);
			this.buttonScanExtra.Image = AppResources.bks();
			this.buttonScanExtra.ImagePaddingVertical = 14;
			this.buttonScanExtra.ImagePosition = eImagePosition.Top;
			this.buttonScanExtra.Name = StringTable.aks(1108745744);
			this.buttonScanExtra.SubItemsExpandWidth = 14;
			resources.ApplyResources(this.buttonScanExtra, StringTable.aks(1108745744));
			this.buttonScanExtra.Visible = false;
			// 
			// buttonCamera
			// 
			this.buttonCamera.ButtonStyle = eButtonStyle.ImageAndText;
			this.buttonCamera.FixedSize = new Size(0, 50);
			this.buttonCamera.Image = AppResources.bjh();
			this.buttonCamera.ImagePaddingVertical = 14;
			this.buttonCamera.ImagePosition = eImagePosition.Top;
			this.buttonCamera.Name = StringTable.aks(1108745774);
			this.buttonCamera.SubItemsExpandWidth = 14;
			resources.ApplyResources(this.buttonCamera, StringTable.aks(1108745774));
			this.buttonCamera.Click += new EventHandler(this.buttonCamera_Click);
			// 
			// buttonPaste
			// 
			this.buttonPaste.ButtonStyle = eButtonStyle.ImageAndText;
			this.buttonPaste.FixedSize = new Size(0, 50);
			this.buttonPaste.Image = AppResources.bkb();
			this.buttonPaste.ImagePaddingVertical = 14;
			this.buttonPaste.ImagePosition = eImagePosition.Top;
			this.buttonPaste.Name = StringTable.aks(1108745790);
			this.buttonPaste.SubItemsExpandWidth = 14;
			resources.ApplyResources(this.buttonPaste, StringTable.aks(1108745790));
			this.buttonPaste.Click += new EventHandler(this.buttonPaste_Click);
			// 
			// lineContainerItem
			// 
			this.lineContainerItem.AllowItemResize = false;
			this.lineContainerItem.Control = this.lineSeparator;
			this.lineContainerItem.MenuVisibility = eMenuVisibility.VisibleAlways;
			this.lineContainerItem.Name = StringTable.aks(1108746196);
			// 
			// buttonSave
			// 
			this.buttonSave.FixedSize = new Size(0, 50);
			this.buttonSave.Image = AppResources.bko();
			this.buttonSave.ImagePaddingVertical = 14;
			this.buttonSave.ImagePosition = eImagePosition.Top;
			this.buttonSave.Name = StringTable.aks(1108746216);
			this.buttonSave.SubItemsExpandWidth = 14;
			resources.ApplyResources(this.buttonSave, StringTable.aks(1108746216));
			this.buttonSave.Click += new EventHandler(this.buttonSave_Click);
			// 
			// ribbonPanelView
			// 
			this.ribbonPanelView.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
			resources.ApplyResources(this.ribbonPanelView, StringTable.aks(1108746114));
			this.ribbonPanelView.Name = StringTable.aks(1108746114);
			this.ribbonPanelView.Style.CornerType = eCornerType.Square;
			this.ribbonPanelView.StyleMouseDown.CornerType = eCornerType.Square;
			this.ribbonPanelView.StyleMouseOver.CornerType = eCornerType.Square;
			// 
			// applicationButton
			// 
			this.applicationButton.AutoExpandOnClick = true;
			this.applicationButton.BackstageTab = this.backstageTabControl;
			this.applicationButton.CanCustomize = false;
			this.applicationButton.HotTrackingStyle = eHotTrackingStyle.Image;
			this.applicationButton.Image = (Image)resources.GetObject(StringTable.aks(1108746143));
			this.applicationButton.ImageFixedSize = new Size(16, 16);
			this.applicationButton.ImagePaddingHorizontal = 0;
			this.applicationButton.ImagePaddingVertical = 0;
			this.applicationButton.Name = StringTable.aks(1108746160);
			this.applicationButton.ShowSubItems = false;
			resources.ApplyResources(this.applicationButton, StringTable.aks(1108746160));
			// 
			// backstageTabControl
			// 
			resources.ApplyResources(this.backstageTabControl, StringTable.aks(1108746071));
			this.backstageTabControl.ControlBox.CloseBox.Name = "";
			this.backstageTabControl.ControlBox.MenuBox.Name = "";
			this.backstageTabControl.ControlBox.Name = "";
			this.backstageTabControl.ControlBox.SubItems.AddRange(new BaseItem[] { this.backstageTabControl.ControlBox.MenuBox, this.backstageTabControl.ControlBox.CloseBox });
			this.backstageTabControl.ControlBox.Visible = false;
			this.backstageTabControl.Controls.Add(this.backstagePanelAbout);
			this.backstageTabControl.ItemPadding.Left = 6;
			this.backstageTabControl.ItemPadding.Right = 4;
			this.backstageTabControl.ItemPadding.Top = 4;
			this.backstageTabControl.Name = StringTable.aks(1108746071);
			this.backstageTabControl.ReorderTabsEnabled = false;
			this.backstageTabControl.SelectedTabIndex = 6;
			this.backstageTabControl.TabAlignment = eTabStripAlignment.Left;
			this.backstageTabControl.TabHorizontalSpacing = 16;
			this.backstageTabControl.Tabs.AddRange(new BaseItem[] { this.buttonBackstageOpen, this.buttonBackstageSave, this.buttonBackstageClose, this.backstageTabAbout, this.buttonBackstageExit });
			this.backstageTabControl.TabStyle = eSuperTabStyle.Office2010BackstageBlue;
			this.backstageTabControl.TabVerticalSpacing = 8;
			// 
			// backstagePanelAbout
			// 
			resources.ApplyResources(this.backstagePanelAbout, StringTable.aks(1108746080));
			this.backstagePanelAbout.BackgroundImagePosition = eStyleBackgroundImage.BottomRight;
			this.backstagePanelAbout.Controls.Add(this.groupPanelAbout);
			this.backstagePanelAbout.Name = StringTable.aks(1108746080);
			this.backstagePanelAbout.TabItem = this.backstageTabAbout;
			// 
			// groupPanelAbout
			// 
			this.groupPanelAbout.BackColor = Color.Transparent;
			this.groupPanelAbout.CanvasColor = Color.Transparent;
			this.groupPanelAbout.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
			this.groupPanelAbout.Controls.Add(this.labelVersion);
			this.groupPanelAbout.Controls.Add(this.labelAbout1);
			this.groupPanelAbout.Controls.Add(this.labelAbout2);
			this.groupPanelAbout.Controls.Add(this.labelProductName);
			this.groupPanelAbout.Controls.Add(this.pictureLogo);
			this.groupPanelAbout.DisabledBackColor = Color.Empty;
			resources.ApplyResources(this.groupPanelAbout, StringTable.aks(1108745988));
			this.groupPanelAbout.Name = StringTable.aks(1108745988);
			this.groupPanelAbout.Style.BackColor2SchemePart = eColorSchemePart.PanelBackground2;
			this.groupPanelAbout.Style.BackColorGradientAngle = 90;
			this.groupPanelAbout.Style.BackColorSchemePart = eColorSchemePart.PanelBackground;
			this.groupPanelAbout.Style.BorderBottom = eStyleBorderType.Solid;
			this.groupPanelAbout.Style.BorderBottomWidth = 1;
			this.groupPanelAbout.Style.BorderColorSchemePart = eColorSchemePart.PanelBorder;
			this.groupPanelAbout.Style.BorderLeft = eStyleBorderType.Solid;
			this.groupPanelAbout.Style.BorderLeftWidth = 1;
			this.groupPanelAbout.Style.BorderRight = eStyleBorderType.Solid;
			this.groupPanelAbout.Style.BorderRightWidth = 1;
			this.groupPanelAbout.Style.BorderTop = eStyleBorderType.Solid;
			this.groupPanelAbout.Style.BorderTopWidth = 1;
			this.groupPanelAbout.Style.CornerDiameter = 4;
			this.groupPanelAbout.Style.CornerType = eCornerType.Rounded;
			this.groupPanelAbout.Style.TextAlignment = eStyleTextAlignment.Center;
			this.groupPanelAbout.Style.TextColorSchemePart = eColorSchemePart.PanelText;
			this.groupPanelAbout.Style.TextLineAlignment = eStyleTextAlignment.Near;
			this.groupPanelAbout.StyleMouseDown.CornerType = eCornerType.Square;
			this.groupPanelAbout.StyleMouseOver.CornerType = eCornerType.Square;
			// 
			// labelVersion
			// 
			this.labelVersion.BackgroundStyle.CornerType = eCornerType.Square;
			resources.ApplyResources(this.labelVersion, StringTable.aks(1108746014));
			this.labelVersion.Name = StringTable.aks(1108746014);
			this.labelVersion.TextAlignment = StringAlignment.Far;
			// 
			// labelAbout1
			// 
			this.labelAbout1.BackgroundStyle.CornerType = eCornerType.Square;
			resources.ApplyResources(this.labelAbout1, StringTable.aks(1108746027));
			this.labelAbout1.Name = StringTable.aks(1108746027);
			// 
			// labelAbout2
			// 
			this.labelAbout2.BackgroundStyle.CornerType = eCornerType.Square;
			resources.ApplyResources(this.labelAbout2, StringTable.aks(1108746044));
			this.labelAbout2.Name = StringTable.aks(1108746044);
			// 
			// labelProductName
			// 
			this.labelProductName.BackgroundStyle.CornerType = eCornerType.Square;
			resources.ApplyResources(this.labelProductName, StringTable.aks(1108745421));
			this.labelProductName.Name = StringTable.aks(1108745421);
			// 
			// pictureLogo
			// 
			this.pictureLogo.Image = AppResources.bjs();
			resources.ApplyResources(this.pictureLogo, StringTable.aks(1108745446));
			this.pictureLogo.Name = StringTable.aks(1108745446);
			this.pictureLogo.TabStop = false;
			// 
			// backstageTabAbout
			// 
			this.backstageTabAbout.AttachedControl = this.backstagePanelAbout;
			this.backstageTabAbout.GlobalItem = false;
			this.backstageTabAbout.KeyTips = StringTable.aks(1108745460);
			this.backstageTabAbout.Name = StringTable.aks(1108745468);
			resources.ApplyResources(this.backstageTabAbout, StringTable.aks(1108745468));
			// 
			// buttonBackstageOpen
			// 
			this.buttonBackstageOpen.ButtonStyle = eButtonStyle.ImageAndText;
			this.buttonBackstageOpen.ColorTable = eButtonColor.Orange;
			this.buttonBackstageOpen.Image = (Image)resources.GetObject(StringTable.aks(1108745352));
			this.buttonBackstageOpen.ImagePaddingHorizontal = 18;
			this.buttonBackstageOpen.ImagePaddingVertical = 10;
			this.buttonBackstageOpen.KeyTips = StringTable.aks(1108745389);
			this.buttonBackstageOpen.Name = StringTable.aks(1108745397);
			this.buttonBackstageOpen.Stretch = true;
			resources.ApplyResources(this.buttonBackstageOpen, StringTable.aks(1108745397));
			this.buttonBackstageOpen.Click += new EventHandler(this.buttonBackstageOpen_Click);
			// 
			// buttonBackstageSave
			// 
			this.buttonBackstageSave.ButtonStyle = eButtonStyle.ImageAndText;
			this.buttonBackstageSave.ColorTable = eButtonColor.Orange;
			this.buttonBackstageSave.Image = (Image)resources.GetObject(StringTable.aks(1108745280));
			this.buttonBackstageSave.ImagePaddingHorizontal = 18;
			this.buttonBackstageSave.ImagePaddingVertical = 10;
			this.buttonBackstageSave.KeyTips = StringTable.aks(1108745317);
			this.buttonBackstageSave.Name = StringTable.aks(1108745325);
			this.buttonBackstageSave.Stretch = true;
			resources.ApplyResources(this.buttonBackstageSave, StringTable.aks(1108745325));
			this.buttonBackstageSave.Click += new EventHandler(this.buttonBackstageSave_Click);
			// 
			// buttonBackstageClose
			// 
			this.buttonBackstageClose.ButtonStyle = eButtonStyle.ImageAndText;
			this.buttonBackstageClose.ColorTable = eButtonColor.Orange;
			this.buttonBackstageClose.Image = (Image)resources.GetObject(StringTable.aks(1108745336));
			this.buttonBackstageClose.ImagePaddingHorizontal = 18;
			this.buttonBackstageClose.ImagePaddingVertical = 10;
			this.buttonBackstageClose.KeyTips = StringTable.aks(1108745244);
			this.buttonBackstageClose.Name = StringTable.aks(1108745252);
			this.buttonBackstageClose.Stretch = true;
			resources.ApplyResources(this.buttonBackstageClose, StringTable.aks(1108745252));
			this.buttonBackstageClose.Click += new EventHandler(this.buttonBackstageClose_Click);
			// 
			// buttonBackstageExit
			// 
			this.buttonBackstageExit.ButtonStyle = eButtonStyle.ImageAndText;
			this.buttonBackstageExit.ColorTable = eButtonColor.Orange;
			this.buttonBackstageExit.Image = (Image)resources.GetObject(StringTable.aks(1108745278));
			this.buttonBackstageExit.ImagePaddingHorizontal = 18;
			this.buttonBackstageExit.ImagePaddingVertical = 10;
			this.buttonBackstageExit.KeyTips = StringTable.aks(1108745686);
			this.buttonBackstageExit.Name = StringTable.aks(1108745694);
			this.buttonBackstageExit.Stretch = true;
			resources.ApplyResources(this.buttonBackstageExit, StringTable.aks(1108745694));
			this.buttonBackstageExit.Click += new EventHandler(this.buttonBackstageExit_Click);
			// 
			// ribbonTabHome
			// 
			this.ribbonTabHome.Checked = true;
			this.ribbonTabHome.Name = StringTable.aks(1108745708);
			this.ribbonTabHome.Panel = this.ribbonPanelHome;
			resources.ApplyResources(this.ribbonTabHome, StringTable.aks(1108745708));
			// 
			// ribbonTabView
			// 
			this.ribbonTabView.Name = StringTable.aks(1108745720);
			this.ribbonTabView.Panel = this.ribbonPanelView;
			resources.ApplyResources(this.ribbonTabView, StringTable.aks(1108745720));
			this.ribbonTabView.Visible = false;
			// 
			// buttonThemeMenu
			// 
			this.buttonThemeMenu.AutoExpandOnClick = true;
			this.buttonThemeMenu.ItemAlignment = eItemAlignment.Far;
			this.buttonThemeMenu.Name = StringTable.aks(1108745619);
			this.buttonThemeMenu.SubItems.AddRange(new BaseItem[] { this.buttonTheme1, this.buttonTheme2, this.buttonTheme3, this.buttonTheme4, this.buttonTheme5, this.buttonTheme6, this.buttonTheme7, this.buttonTheme8, this.buttonTheme9, this.buttonTheme10, this.buttonTheme11, this.buttonTheme12, this.colorPickerTheme });
			resources.ApplyResources(this.buttonThemeMenu, StringTable.aks(1108745619));
			// 
			// buttonTheme1
			// 
			this.buttonTheme1.Command = this.commandTheme;
			resources.ApplyResources(this.buttonTheme1, StringTable.aks(1108745643));
			this.buttonTheme1.Name = StringTable.aks(1108745643);
			this.buttonTheme1.OptionGroup = StringTable.aks(1108745656);
			// 
			// commandTheme
			// 
			this.commandTheme.Checked = false;
			this.commandTheme.Name = StringTable.aks(1108745548);
			this.commandTheme.Executed += new EventHandler(this.commandTheme_Executed);
			// 
			// buttonTheme2
			// 
			this.buttonTheme2.Command = this.commandTheme;
			resources.ApplyResources(this.buttonTheme2, StringTable.aks(1108745574));
			this.buttonTheme2.Name = StringTable.aks(1108745574);
			this.buttonTheme2.OptionGroup = StringTable.aks(1108745656);
			// 
			// buttonTheme3
			// 
			this.buttonTheme3.Command = this.commandTheme;
			resources.ApplyResources(this.buttonTheme3, StringTable.aks(1108745599));
			this.buttonTheme3.Name = StringTable.aks(1108745599);
			this.buttonTheme3.OptionGroup = StringTable.aks(1108745656);
			// 
			// buttonTheme4
			// 
			this.buttonTheme4.Command = this.commandTheme;
			resources.ApplyResources(this.buttonTheme4, StringTable.aks(1108745503));
			this.buttonTheme4.Name = StringTable.aks(1108745503);
			this.buttonTheme4.OptionGroup = StringTable.aks(1108745656);
			// 
			// buttonTheme5
			// 
			this.buttonTheme5.Command = this.commandTheme;
			resources.ApplyResources(this.buttonTheme5, StringTable.aks(1108745533));
			this.buttonTheme5.Name = StringTable.aks(1108745533);
			this.buttonTheme5.OptionGroup = StringTable.aks(1108745656);
			// 
			// buttonTheme6
			// 
			this.buttonTheme6.Command = this.commandTheme;
			resources.ApplyResources(this.buttonTheme6, StringTable.aks(1108744924));
			this.buttonTheme6.Name = StringTable.aks(1108744924);
			this.buttonTheme6.OptionGroup = StringTable.aks(1108745656);
			// 
			// buttonTheme7
			// 
			this.buttonTheme7.Command = this.commandTheme;
			resources.ApplyResources(this.buttonTheme7, StringTable.aks(1108744948));
			this.buttonTheme7.Name = StringTable.aks(1108744948);
			this.buttonTheme7.OptionGroup = StringTable.aks(1108745656);
			// 
			// buttonTheme8
			// 
			this.buttonTheme8.Command = this.commandTheme;
			resources.ApplyResources(this.buttonTheme8, StringTable.aks(1108744833));
			this.buttonTheme8.Name = StringTable.aks(1108744833);
			this.buttonTheme8.OptionGroup = StringTable.aks(1108745656);
			// 
			// buttonTheme9
			// 
			this.buttonTheme9.Command = this.commandTheme;
			resources.ApplyResources(this.buttonTheme9, StringTable.aks(1108744865));
			this.buttonTheme9.Name = StringTable.aks(1108744865);
			this.buttonTheme9.OptionGroup = StringTable.aks(1108745656);
			// 
			// buttonTheme10
			// 
			this.buttonTheme10.Command = this.commandTheme;
			resources.ApplyResources(this.buttonTheme10, StringTable.aks(1108744768));
			this.buttonTheme10.Name = StringTable.aks(1108744768);
			this.buttonTheme10.OptionGroup = StringTable.aks(1108745656);
			// 
			// buttonTheme11
			// 
			this.buttonTheme11.Command = this.commandTheme;
			resources.ApplyResources(this.buttonTheme11, StringTable.aks(1108744814));
			this.buttonTheme11.Name = StringTable.aks(1108744814);
			this.buttonTheme11.OptionGroup = StringTable.aks(1108745656);
			// 
			// buttonTheme12
			// 
			this.buttonTheme12.Command = this.commandTheme;
			resources.ApplyResources(this.buttonTheme12, StringTable.aks(1108744827));
			this.buttonTheme12.Name = StringTable.aks(1108744827);
			this.buttonTheme12.OptionGroup = StringTable.aks(1108745656);
			// 
			// colorPickerTheme
			// 
			this.colorPickerTheme.AutoExpandOnClick = true;
			this.colorPickerTheme.BeginGroup = true;
			this.colorPickerTheme.Name = StringTable.aks(1108744712);
			resources.ApplyResources(this.colorPickerTheme, StringTable.aks(1108744712));
			this.colorPickerTheme.SelectedColorChanged += new EventHandler(this.colorPickerTheme_SelectedColorChanged);
			this.colorPickerTheme.ColorPreview += new ColorPreviewEventHandler(this.colorPickerTheme_ColorPreview);
			this.colorPickerTheme.ExpandChange += new EventHandler(this.colorPickerTheme_ExpandChange);
			// 
			// switchButtonRibbon
			// 
			this.switchButtonRibbon.ButtonHeight = 20;
			this.switchButtonRibbon.ButtonWidth = 62;
			this.switchButtonRibbon.Command = this.commandRibbonToggle;
			this.switchButtonRibbon.ItemAlignment = eItemAlignment.Far;
			this.switchButtonRibbon.Margin.Bottom = 2;
			this.switchButtonRibbon.Margin.Left = 4;
			this.switchButtonRibbon.Name = StringTable.aks(1108744736);
			resources.ApplyResources(this.switchButtonRibbon, StringTable.aks(1108744736));
			this.switchButtonRibbon.SwitchBackColor = Color.Firebrick;
			// 
			// commandRibbonToggle
			// 
			this.commandRibbonToggle.Name = StringTable.aks(1108744760);
			this.commandRibbonToggle.Executed += new EventHandler(this.commandRibbonToggle_Executed);
			// 
			// buttonQatOpen
			// 
			this.buttonQatOpen.Name = StringTable.aks(1108745183);
			resources.ApplyResources(this.buttonQatOpen, StringTable.aks(1108745183));
			this.buttonQatOpen.Click += new EventHandler(this.buttonQatOpen_Click);
			// 
			// qatCustomizeItem
			// 
			this.qatCustomizeItem.Name = StringTable.aks(1108745197);
			this.qatCustomizeItem.Visible = false;
			// 
			// openImageTimer
			// 
			this.openImageTimer.Interval = 250;
			this.openImageTimer.Tick += new EventHandler(this.openImageTimer_Tick);
			// 
			// exitTimer
			// 
			this.exitTimer.Interval = 5000;
			this.exitTimer.Tick += new EventHandler(this.exitTimer_Tick);
			// 
			// pendingFileTimer
			// 
			this.pendingFileTimer.Interval = 250;
			this.pendingFileTimer.Tick += new EventHandler(this.pendingFileTimer_Tick);
			// 
			// savingProgress
			// 
			this.savingProgress.BackgroundStyle.CornerType = eCornerType.Square;
			resources.ApplyResources(this.savingProgress, StringTable.aks(1108745093));
			this.savingProgress.Name = StringTable.aks(1108745093);
			this.savingProgress.ProgressColor = Color.DarkMagenta;
			this.savingProgress.ProgressTextVisible = true;
			this.savingProgress.Style = eDotNetBarStyle.OfficeXP;
			// 
			// imgViewer
			// 
			resources.ApplyResources(this.imgViewer, StringTable.aks(1108745117));
			this.imgViewer.Name = StringTable.aks(1108745117);
			this.imgViewer.SaveImageControl = null;
			this.imgViewer.ThisOwner = null;
			// 
			// saveComponent
			// 
			this.saveComponent.ImgControl = null;
			// 
			// MainForm
			// 
			resources.ApplyResources(this, StringTable.aks(1108739174));
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.backstageTabControl);
			this.Controls.Add(this.savingProgress);
			this.Controls.Add(this.imgViewer);
			this.Controls.Add(this.ribbonControl);
			this.EnableGlass = false;
			this.Name = StringTable.aks(1108739565);
			this.FormClosing += new FormClosingEventHandler(this.MainForm_FormClosing);
			this.FormClosed += new FormClosedEventHandler(this.MainForm_FormClosed);
			this.Load += new EventHandler(this.MainForm_Load);
			this.Shown += new EventHandler(this.MainForm_Shown);
			this.ribbonControl.ResumeLayout(false);
			this.ribbonControl.PerformLayout();
			this.ribbonPanelHome.ResumeLayout(false);
			this.ribbonBarView.ResumeLayout(false);
			this.ribbonBarAcquire.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.backstageTabControl).EndInit();
			this.backstageTabControl.ResumeLayout(false);
			this.backstagePanelAbout.ResumeLayout(false);
			this.groupPanelAbout.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.pictureLogo).EndInit();
			this.ResumeLayout(false);
		}
	}
}
