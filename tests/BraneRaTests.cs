/*
 * Drives the BraneRa main window through its private fields, which the tests read by reflection,
 * and checks that the page bar, the theme commands and the ribbon switch react. Each test gets a
 * fresh MainForm, which is shown before the test body runs and disposed afterwards. The viewer
 * must be unlocked with SetId before it opens a file, so every viewer test goes through
 * OpenThreePages.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using BraneRa;
using DevComponents.DotNetBar;
using MyImgControls;
using Xunit;

namespace Tests
{
    public class BraneRaTests : IDisposable
    {
        private readonly MainForm form = new MainForm(new string[0]);

        public BraneRaTests()
        {
            form.Show();
        }

        public void Dispose() => form.Dispose();

        /// <summary>
        /// Throws NullReferenceException when MainForm has no private instance field of that name,
        /// so renaming such a field breaks every test that reads it.
        /// </summary>
        private T Field<T>(string name) =>
            (T)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        /// <summary>
        /// Searches the bar's child controls recursively and takes the first match; a name with no
        /// match throws IndexOutOfRangeException.
        /// </summary>
        private Control Bar(string name) => Field<PageNavigationBar>("pageNavigationBar").Controls.Find(name, true)[0];

        private ImgViewer OpenThreePages()
        {
            var viewer = Field<ImgViewer>("imgViewer");
            viewer.SetId("6B1862B6-D6B9-4EDA-9C26-33165502E5C4");
            viewer.OpenImageFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "three-pages.tif"));
            return viewer;
        }

        [Fact]
        public void PageAndZoomEvents_UpdateThePageBar()
        {
            // The label reads "0 / 0" with nothing open and is one-based afterwards, so
            // FocusedIndex 0 shows as "1 / 3".
            Assert.Equal("0 / 0", Bar("pageLabel").Text);
            ImgViewer viewer = OpenThreePages();
            Assert.Equal("1 / 3", Bar("pageLabel").Text);
            viewer.SetZoomTo(50);
            Assert.Equal("50%", Bar("zoomBox").Text);
        }

        [Fact]
        public void PageBarButtons_MoveTheViewer()
        {
            ImgViewer viewer = OpenThreePages();
            var index = viewer.mainImgControl1.imageViewer1;
            ((Button)Bar("nextButton")).PerformClick();
            Assert.Equal(1, index.FocusedIndex);
            ((Button)Bar("lastButton")).PerformClick();
            Assert.Equal("3 / 3", Bar("pageLabel").Text);
            ((Button)Bar("previousButton")).PerformClick();
            Assert.Equal(1, index.FocusedIndex);
            ((Button)Bar("firstButton")).PerformClick();
            Assert.Equal(0, index.FocusedIndex);
            // The zoom buttons are expected to step by 5 percent, so 80 goes to 85 and then back
            // to 80.
            viewer.SetZoomTo(80);
            ((Button)Bar("zoomPlusButton")).PerformClick();
            Assert.Equal(85, (int)Math.Round(index.Zoom));
            ((Button)Bar("zoomMinusButton")).PerformClick();
            Assert.Equal("80%", Bar("zoomBox").Text);
        }

        [Fact]
        public void ThemeCommand_WithAStyleNameAndWithAColour()
        {
            var tab = Field<RibbonTabItem>("ribbonTabHome");
            // OnClick is called directly, so the theme handler runs without a rendered click. The
            // Metro style is expected to upper-case the tab's text, and choosing another theme
            // restores the text and unchecks the earlier button.
            Field<ButtonItem>("buttonTheme12").OnClick();
            Assert.Equal(eStyle.Metro, StyleManager.Style);
            Assert.Equal("&HOME", tab.Text);
            Assert.True(Field<ButtonItem>("buttonTheme12").Checked);

            Field<ButtonItem>("buttonTheme5").OnClick();
            Assert.Equal(eStyle.Office2010Silver, StyleManager.Style);
            Assert.Equal("&Home", tab.Text);
            Assert.False(Field<ButtonItem>("buttonTheme12").Checked);

            var picker = Field<ColorPickerDropDown>("colorPickerTheme");
            picker.SelectedColor = Color.Teal;
            // Executing the shared theme command with the colour picker as its parameter sets only
            // the tint and leaves the style chosen before.
            Field<Command>("commandTheme").Execute(picker);
            Assert.Equal(Color.Teal, StyleManager.ColorTint);
            Assert.Equal(eStyle.Office2010Silver, StyleManager.Style);
        }

        [Fact]
        public void RibbonSwitch_CollapsesAndExpandsTheRibbon()
        {
            var ribbon = Field<RibbonControl>("ribbonControl");
            var toggle = Field<SwitchButtonItem>("switchButtonRibbon");
            // The collapsed ribbon must come back to exactly the height it had before the first
            // click.
            int height = ribbon.Height;
            toggle.OnClick();
            Assert.False(ribbon.Expanded);
            Assert.True(ribbon.Height < height);
            toggle.OnClick();
            Assert.True(ribbon.Expanded);
            Assert.Equal(height, ribbon.Height);
        }
    }
}
