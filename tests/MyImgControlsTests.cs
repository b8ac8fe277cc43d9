/*
 * Exercises ImgViewer, its SaveComponent and ValueEditorControl on a real, shown 800 by 600 form.
 * The constructor wires the viewer to the form and records every page and zoom event as a short
 * string in events. It then points the save component at the viewer's inner control and only after
 * that calls SetId, which the gated viewer methods need. Each test builds its pages from
 * data/three-pages.tif or from bitmaps it draws and saves as PNG into its own temporary folder,
 * which Dispose removes. The assembly runs its tests one at a time, since they show forms and
 * change process-wide state such as the ribbon style and the default encoding.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DemosCommonCode.CustomControls;
using MyImgControls;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class MyImgControlsTests : IDisposable
    {
        /// <summary>
        /// The exact string the viewer accepts; GatedMethods_DoNothingBeforeSetId expects the same
        /// letters in lower case to leave the viewer locked.
        /// </summary>
        private const string Id = "6B1862B6-D6B9-4EDA-9C26-33165502E5C4";
        private readonly Form form = new Form { Size = new Size(800, 600) };
        private readonly ImgViewer viewer = new ImgViewer { Dock = DockStyle.Fill };
        private readonly SaveComponent save = new SaveComponent();
        /// <summary>
        /// Entries look like "page 1/3", with a zero-based page index, or "zoom 55"; tests clear
        /// the list before the calls they check.
        /// </summary>
        private readonly List<string> events = new List<string>();
        /// <summary>
        /// xUnit creates a new class instance for every test, so each test gets its own folder and
        /// files from different tests never collide.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "img-" + Guid.NewGuid().ToString("N"));
        private readonly string threePages = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "three-pages.tif");

        public MyImgControlsTests()
        {
            Directory.CreateDirectory(dir);
            form.Controls.Add(viewer);
            viewer.ThisOwner = form;
            viewer.OnImageIndexChangeEventHandler += (s, e) => events.Add("page " + e.PageIndex + "/" + e.PageCount);
            viewer.OnZoomChangeEventHandler += (s, e) => events.Add("zoom " + e.ZoomValue);
            save.ImgControl = viewer.mainImgControl1;
            form.Show();
            viewer.SetId(Id);
        }

        public void Dispose()
        {
            form.Dispose();
            Directory.Delete(dir, true);
        }

        private Vintasoft.Imaging.UI.ImageViewer Inner => viewer.mainImgControl1.imageViewer1;

        /// <summary>
        /// Reads the bitmap of the page the inner viewer shows, fresh on each access, so it follows
        /// page changes and commands that swap the bitmap.
        /// </summary>
        private Bitmap Page => Inner.Image.Bitmap;

        /// <summary>
        /// Draws on a white w by h canvas and saves it as a PNG under a unique name, then returns
        /// the path for OpenImageFile.
        /// </summary>
        private string SavePage(Action<Graphics> draw, int w = 300, int h = 200)
        {
            string file = Path.Combine(dir, Guid.NewGuid().ToString("N") + ".png");
            using (var b = new Bitmap(w, h))
            using (Graphics g = Graphics.FromImage(b))
            {
                g.Clear(Color.White);
                draw(g);
                b.Save(file, ImageFormat.Png);
            }
            return file;
        }

        /// <summary>
        /// Uses the same threshold as DarkMap, R+G+B under 384, so mid grey 128,128,128 (sum 384)
        /// counts as light.
        /// </summary>
        private static bool Dark(Color c) => c.R + c.G + c.B < 384;

        /// <summary>The slope of the dark line: its top row at the left and right quarter.</summary>
        private static double Slope(Bitmap b)
        {
            // First throws InvalidOperationException when a column has no dark pixel, so the drawn
            // line must cross both sample columns.
            Func<int, int> top = x => Enumerable.Range(0, b.Height).First(y => Dark(b.GetPixel(x, y)));
            int x1 = b.Width / 4, x2 = b.Width * 3 / 4;
            // On the 300-pixel pages drawn here the sample columns are 75 and 225. A 6 degree line
            // rises about 15.8 pixels over those 150 pixels, which gives a slope near 0.105.
            return Math.Abs(top(x2) - top(x1)) / (double)(x2 - x1);
        }

        [Fact]
        public void OpenAndNavigate_RaisePageEvents()
        {
            viewer.OpenImageFile(threePages);
            Assert.Equal(3, viewer.mainImgControl1.GetImgCount());
            Assert.True(viewer.HasImageOpened);
            events.Clear();
            viewer.LastPageClick();
            viewer.PreviousPageClick();
            viewer.FirstPageClick();
            viewer.PreviousPageClick();
            viewer.NextPageClick();
            // Five clicks give four events, because PreviousPageClick on the first page raises
            // none; the indexes are zero-based against a count of 3.
            Assert.Equal(new[] { "page 2/3", "page 1/3", "page 0/3", "page 1/3" }, events.Where(e => e.StartsWith("page")));
            // The second page of the file is 100 by 60 pixels, and other tests rely on this size
            // too.
            Assert.Equal(new Size(100, 60), Page.Size);
        }

        [Fact]
        public void Zoom_RaisesZoomEvents()
        {
            viewer.OpenImageFile(threePages);
            events.Clear();
            viewer.SetZoomTo(50);
            viewer.ZoomPlus(5);
            viewer.ZoomMinus(20);
            viewer.Fit100();
            // ZoomPlus and ZoomMinus change the zoom by their argument in percentage points, so
            // 50+5 is 55 and 55-20 is 35; Fit100 sets 100.
            Assert.Equal(new[] { "zoom 50", "zoom 55", "zoom 35", "zoom 100" }, events);
            viewer.BestFit();
            Size c = Inner.ClientSize;
            // BestFit is expected to take the smaller of the two ratios for a 120 by 80 first
            // page. With a 600 by 300 client area that is min(5, 3.75), giving "zoom 375".
            // FitToWidth then uses only the width ratio.
            Assert.Equal($"zoom {Math.Round(100.0 * Math.Min(c.Width / 120.0, c.Height / 80.0))}", events.Last());
            viewer.FitToWidth();
            Assert.Equal($"zoom {Math.Round(100.0 * Inner.ClientSize.Width / 120.0)}", events.Last());
        }

        [Fact]
        public void DeletePage_ThenCancelChanges_RestoresTheFile()
        {
            viewer.OpenImageFile(threePages);
            viewer.DeletePage();
            Assert.Equal(2, viewer.mainImgControl1.GetImgCount());
            Assert.True(viewer.ImageIsNotSaved);
            // Deleting the first of three pages focuses the new first page and reports a count of
            // 2.
            Assert.Equal("page 0/2", events.Last(e => e.StartsWith("page")));
            // CancelChanges reopens the source, so all three pages come back and the unsaved flag
            // drops.
            viewer.CancelChanges();
            Assert.Equal(3, viewer.mainImgControl1.GetImgCount());
            Assert.False(viewer.ImageIsNotSaved);
        }

        [Fact]
        public void Save_WritesBackToTheSourceOrToANamedFile()
        {
            // The test edits a copy so that Save, which writes back to the opened file, leaves the
            // shared data file unchanged.
            string copy = Path.Combine(dir, "copy.tif");
            File.Copy(threePages, copy);
            viewer.OpenImageFile(copy);
            viewer.DeletePage();
            viewer.Save();
            Assert.False(viewer.ImageIsNotSaved);
            viewer.CloseImage();
            viewer.OpenImageFile(copy);
            Assert.Equal(2, viewer.mainImgControl1.GetImgCount());
            string png = Path.Combine(dir, "page.png");
            // After the reopen, the focused page is the former second page, 100 by 60, and SaveMMS
            // writes just that page to the named PNG.
            viewer.SaveMMS(png);
            using (var b = new Bitmap(png)) Assert.Equal(new Size(100, 60), b.Size);
        }

        [Fact]
        public void CopyThenPaste_InsertsTheFocusedPageAfterIt()
        {
            viewer.OpenImageFile(threePages);
            viewer.LastPageClick();
            viewer.ClipboardCopy();
            viewer.FirstPageClick();
            viewer.InsertFromClipboard();
            // The pasted copy of the 80 by 120 last page goes right after page 0 and takes the
            // focus; its centre pixel at 40,60 must have the blue value 200.
            Assert.Equal(4, viewer.mainImgControl1.GetImgCount());
            Assert.Equal(1, Inner.FocusedIndex);
            Assert.Equal(new Size(80, 120), Page.Size);
            Assert.Equal(200, Page.GetPixel(40, 60).B);
        }

        [Fact]
        public void Deskew_MakesTheLineLevel()
        {
            // Two 220 by 8 black bars are rotated 6 degrees about the centre 150,100, so the upper
            // one crosses both sample columns of Slope.
            viewer.OpenImageFile(SavePage(g =>
            {
                g.TranslateTransform(150, 100);
                g.RotateTransform(6);
                g.FillRectangle(Brushes.Black, -110, -4, 220, 8);
                g.FillRectangle(Brushes.Black, -110, 30, 220, 8);
            }));
            double before = Slope(Page);
            viewer.DeskewImage();
            Assert.True(before > 0.08);
            // Deskew must cut the slope to under a quarter of its earlier value; the message
            // reports the slope reached when the check fails.
            Assert.True(Slope(Page) < before / 4, "slope " + Slope(Page));
            Assert.True(viewer.ImageIsNotSaved);
        }

        [Fact]
        public void BorderClearAndRemoval_OnABlackFrame()
        {
            // Draws a black frame, 12 pixels wide left and right and 10 pixels top and bottom,
            // around a white 276 by 180 inside. A 50 by 20 black block at 100,80 inside must
            // survive both commands.
            Action<Graphics> framed = g =>
            {
                g.FillRectangle(Brushes.Black, 0, 0, 300, 200);
                g.FillRectangle(Brushes.White, 12, 10, 276, 180);
                g.FillRectangle(Brushes.Black, 100, 80, 50, 20);
            };
            viewer.OpenImageFile(SavePage(framed));
            viewer.BorderClear();
            Assert.Equal(new Size(300, 200), Page.Size);
            // Checks one pixel each in the top-left corner, on the left edge and on the bottom
            // edge; all three were black before BorderClear.
            Assert.False(Dark(Page.GetPixel(0, 0)) || Dark(Page.GetPixel(5, 100)) || Dark(Page.GetPixel(150, 195)));
            Assert.True(Dark(Page.GetPixel(120, 90)));

            viewer.OpenImageFile(SavePage(framed));
            viewer.RemoveBorder();
            Assert.Equal(new Size(276, 180), Page.Size);
            // Cropping shifts coordinates by 12 and 10, so 100,80 on the cut page is 112,90 of the
            // drawn page, which lies inside the block.
            Assert.True(Dark(Page.GetPixel(100, 80)));
        }

        [Fact]
        public void Save_InEachFormat_ReadsBackWithItsPages()
        {
            viewer.OpenImageFile(threePages);
            int started = 0, ended = 0, collectionProgress = 0, imageProgress = 0, imageObjects = 0;
            save.OnStartSavingEventHandler += (s, e) => started++;
            save.OnEndSavingEventHandler += (s, e) => ended++;
            save.OnCollectionSavingProgressHandler += (s, e) => collectionProgress = e.Progress;
            save.OnImageSavingProgressHandler += (s, e) => imageProgress = e.Progress;
            save.OnImageObjSaveEventHandler += (s, e) => imageObjects++;
            string pdf = Path.Combine(dir, "a.pdf"), tif = Path.Combine(dir, "a.tif"), jpg = Path.Combine(dir, "a.jpg"), png = Path.Combine(dir, "a.png");
            // A return value of 0 means success here. The PDF is read back with PDFsharp in import
            // mode only to count its three pages.
            Assert.Equal(0, save.SaveAsPdfFile(pdf));
            Assert.Equal(3, PdfSharp.Pdf.IO.PdfReader.Open(pdf, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import).PageCount);
            Assert.Equal(0, save.SaveAsTiffFile(tif));
            // Reopening the written TIFF checks that it kept its three pages. NextPageClick then
            // focuses the 100 by 60 page, and the JPEG and PNG saves are expected to write that
            // one page.
            viewer.OpenImageFile(tif);
            Assert.Equal(3, viewer.mainImgControl1.GetImgCount());
            viewer.NextPageClick();
            Assert.Equal(0, save.SaveAsJpegFile(jpg));
            Assert.Equal(0, save.SaveAsPngFile(png));
            using (var b = new Bitmap(png)) Assert.Equal(new Size(100, 60), b.Size);
            using (var b = new Bitmap(jpg)) Assert.Equal(new Size(100, 60), b.Size);
            // Each of the four successful saves raises one start and one end event. The progress
            // handlers keep only the last value, which must end at 100.
            Assert.Equal(4, started);
            Assert.Equal(4, ended);
            Assert.Equal(100, collectionProgress);
            Assert.Equal(100, imageProgress);
            Assert.Equal(6, imageObjects);
            // The nonzero codes are those the component is expected to return for a PDF save to a
            // .txt name and for a PNG save with nothing open. The counters were checked before
            // these calls, so the failed saves are not counted there.
            Assert.Equal(1003, save.SaveAsPdfFile(Path.Combine(dir, "a.txt")));
            viewer.CloseImage();
            Assert.Equal(1001, save.SaveAsPngFile(png));
        }

        [Fact]
        public void GatedMethods_DoNothingBeforeSetId()
        {
            // The lower-case form of Id is treated as a different id, so OpenImageFile is ignored.
            viewer.SetId("6b1862b6-d6b9-4eda-9c26-33165502e5c4");
            viewer.OpenImageFile(threePages);
            Assert.False(viewer.HasImageOpened);
            // OpenImageFileX still opens the file, as the count of 3 shows, but DeletePage does
            // nothing.
            viewer.OpenImageFileX(threePages);
            viewer.DeletePage();
            Assert.Equal(3, viewer.mainImgControl1.GetImgCount());
        }

        /// <summary>
        /// Calls the protected OnMouseDown, OnMouseMove or OnMouseUp of the inner viewer through
        /// reflection. The selection tools then see a left-button event at client coordinates x, y
        /// without a real mouse.
        /// </summary>
        private void Mouse(string method, int x, int y)
        {
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Inner, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        [Fact]
        public void SelectionTools_WriteTheirAreaToTheToolStrip()
        {
            viewer.OpenImageFile(threePages);
            // At 100 percent one screen pixel is one image pixel, so offsets from the image's
            // on-screen top-left corner are image coordinates.
            viewer.Fit100();
            ToolStrip strip = viewer.mainImgControl1.Controls.OfType<ToolStrip>().Single();
            // The strip's last item is the label the tools write their area to; items 0 and 1 are
            // the two selection tools.
            ToolStripItem label = strip.Items[strip.Items.Count - 1];
            Point origin = Point.Round(Inner.GetImageBounds().Location);

            strip.Items[0].PerformClick();
            Assert.Equal("selectedArea", label.Text);
            Mouse("OnMouseDown", origin.X + 10, origin.Y + 20);
            Mouse("OnMouseMove", origin.X + 40, origin.Y + 25);
            Mouse("OnMouseUp", origin.X + 50, origin.Y + 60);
            // The area spans from the press at 10,20 to the release at 50,60, so W and H are both
            // 40.
            Assert.Equal("selectedArea (X:10 Y:20 W:40 H:40)", label.Text);

            strip.Items[1].PerformClick();
            Assert.False(((ToolStripButton)strip.Items[0]).Checked);
            // Switching tools unchecks the first tool and blanks the label.
            Assert.Equal("", label.Text);
            Mouse("OnMouseDown", origin.X + 5, origin.Y + 5);
            Mouse("OnMouseMove", origin.X + 30, origin.Y + 8);
            Mouse("OnMouseUp", origin.X + 20, origin.Y + 35);
            // W:25 comes from the farthest X reached while moving (30) and H:30 from the farthest
            // Y at release (35), each less the press point 5. The expected area is therefore the
            // box around all three points, not only around press and release.
            Assert.Equal("selectedArea (X:5 Y:5 W:25 H:30)", label.Text);
        }

        [Fact]
        public void ValueEditor_SliderStepAndReset()
        {
            var editor = new ValueEditorControl { ValueName = "Brightness", ValueUnitOfMeasure = "%", MinValue = -10, MaxValue = 10, Step = 0.5f, DecimalPlaces = 1, DefaultValue = 2 };
            form.Controls.Add(editor);
            int changes = 0;
            editor.ValueChanged += (s, e) => changes++;
            var controls = editor.Controls[0].Controls;
            TrackBar slider = controls.OfType<TrackBar>().Single();
            Assert.Equal("Brightness, %", editor.Controls[0].Text);
            // The slider counts steps: (10 - (-10)) / 0.5 = 40 positions, and LargeChange is
            // expected to be a tenth of that.
            Assert.Equal(40, slider.Maximum);
            Assert.Equal(4, slider.LargeChange);
            editor.Value = 3.7f;
            // 3.7 is (3.7 + 10) / 0.5 = 27.4 steps, and the slider shows 27.
            Assert.Equal(27, slider.Value);
            slider.Value = 30;
            // OnScroll is raised by reflection because setting Value alone does not raise Scroll.
            // Position 30 maps back to -10 + 30 * 0.5 = 5.
            typeof(TrackBar).GetMethod("OnScroll", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(slider, new object[] { EventArgs.Empty });
            Assert.Equal(5f, editor.Value);
            controls.OfType<Button>().Single().PerformClick();
            // The button resets the value to DefaultValue 2, which puts the slider at (2 + 10) /
            // 0.5 = 24.
            Assert.Equal(2f, editor.Value);
            Assert.Equal(24, slider.Value);
            // Three ValueChanged events are expected: the set to 3.7, the scroll and the reset.
            Assert.Equal(3, changes);
        }
    }
}
