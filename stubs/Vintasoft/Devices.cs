// Stand-ins for devices the imaging SDK drives (a camera and a TWAIN scanner), which this
// machine doesn't have: each hands back one blank white page instead of a real capture.
using System.Drawing;
using System.Drawing.Imaging;

namespace Vintasoft.Imaging.Media
{
    public static class ImageCaptureDevice
    {
        /// <summary>A blank 640x480 frame: there is no camera here.</summary>
        public static VintasoftImage CaptureImage() { return BlankPage.Create(640, 480, 96); }
    }

    internal static class BlankPage
    {
        public static VintasoftImage Create(int w, int h, float dpi)
        {
            using (var bitmap = new Bitmap(w, h, PixelFormat.Format24bppRgb))
            {
                bitmap.SetResolution(dpi, dpi);
                using (Graphics g = Graphics.FromImage(bitmap)) g.Clear(Color.White);
                return new VintasoftImage(bitmap);
            }
        }
    }
}

namespace Vintasoft.Twain
{
    public static class DeviceManager
    {
        /// <summary>A blank A4 page at 100 dpi: there is no scanner here. version is 32 or 0 (any).</summary>
        public static Vintasoft.Imaging.VintasoftImage Acquire(int version) { return Vintasoft.Imaging.Media.BlankPage.Create(827, 1169, 100); }
    }
}
