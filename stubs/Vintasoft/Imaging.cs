// Stand-in for the imaging SDK (Vintasoft, not served by NuGet): the images, their collection
// and the event data that MyImgControls uses. Pages are kept as in-memory 24-bit bitmaps;
// TIFF files are read with LibTiff.NET, other formats with System.Drawing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using BitMiracle.LibTiff.Classic;

namespace Vintasoft.Imaging
{
    public class VintasoftImage : IDisposable
    {
        public VintasoftImage(Bitmap bitmap, int bitsPerPixel = 0)
        {
            Bitmap = new Bitmap(bitmap.Width, bitmap.Height, PixelFormat.Format24bppRgb);
            Bitmap.SetResolution(bitmap.HorizontalResolution > 0 ? bitmap.HorizontalResolution : 96,
                bitmap.VerticalResolution > 0 ? bitmap.VerticalResolution : 96);
            using (Graphics g = Graphics.FromImage(Bitmap))
                g.DrawImage(bitmap, 0, 0, bitmap.Width, bitmap.Height);
            BitsPerPixel = bitsPerPixel > 0 ? bitsPerPixel : Image.GetPixelFormatSize(bitmap.PixelFormat);
        }

        /// <summary>The first page of the file.</summary>
        public VintasoftImage(string fileName) : this(LoadPages(File.ReadAllBytes(fileName))[0]) { }

        /// <summary>The first page of the stream, which is closed afterwards when closeStream is set.</summary>
        public VintasoftImage(Stream stream, bool closeStream) : this(LoadPages(ReadAll(stream))[0])
        {
            if (closeStream) stream.Dispose();
        }

        private VintasoftImage(VintasoftImage page)
        {
            Bitmap = page.Bitmap;
            BitsPerPixel = page.BitsPerPixel;
        }

        /// <summary>The page's pixels; image processing replaces them.</summary>
        public Bitmap Bitmap { get; set; }

        /// <summary>The bit depth of the page's source.</summary>
        public int BitsPerPixel { get; set; }

        public int Width { get { return Bitmap.Width; } }

        public int Height { get { return Bitmap.Height; } }

        public Bitmap GetAsBitmap() { return new Bitmap(Bitmap); }

        public void Dispose() { Bitmap.Dispose(); }

        private static byte[] ReadAll(Stream stream)
        {
            var ms = new MemoryStream();
            stream.CopyTo(ms);
            return ms.ToArray();
        }

        /// <summary>Every page of an image file's content.</summary>
        internal static List<VintasoftImage> LoadPages(byte[] data)
        {
            var pages = new List<VintasoftImage>();
            bool tiff = data.Length > 4 && ((data[0] == 'I' && data[1] == 'I') || (data[0] == 'M' && data[1] == 'M'));
            if (!tiff)
            {
                using (var ms = new MemoryStream(data))
                using (var bitmap = new Bitmap(ms))
                    pages.Add(new VintasoftImage(bitmap));
                return pages;
            }
            using (Tiff tif = Tiff.ClientOpen("image", "r", new MemoryStream(data), new TiffStream()))
            {
                do
                {
                    int w = tif.GetField(TiffTag.IMAGEWIDTH)[0].ToInt();
                    int h = tif.GetField(TiffTag.IMAGELENGTH)[0].ToInt();
                    FieldValue[] bps = tif.GetFieldDefaulted(TiffTag.BITSPERSAMPLE);
                    FieldValue[] spp = tif.GetFieldDefaulted(TiffTag.SAMPLESPERPIXEL);
                    var raster = new int[w * h];
                    if (!tif.ReadRGBAImageOriented(w, h, raster, Orientation.TOPLEFT))
                        throw new InvalidDataException("Unreadable TIFF page");
                    using (var bitmap = new Bitmap(w, h, PixelFormat.Format32bppArgb))
                    {
                        FieldValue[] dpi = tif.GetField(TiffTag.XRESOLUTION);
                        if (dpi != null && dpi[0].ToFloat() > 0) bitmap.SetResolution(dpi[0].ToFloat(), dpi[0].ToFloat());
                        BitmapData bd = bitmap.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
                        for (int i = 0; i < raster.Length; i++)
                        {
                            int abgr = raster[i];   // LibTiff packs R in the low byte
                            raster[i] = (int)((abgr & 0xFF00FF00) | ((abgr & 0xFF) << 16) | ((abgr >> 16) & 0xFF));
                        }
                        System.Runtime.InteropServices.Marshal.Copy(raster, 0, bd.Scan0, raster.Length);
                        bitmap.UnlockBits(bd);
                        pages.Add(new VintasoftImage(bitmap, bps[0].ToInt() * spp[0].ToInt()));
                    }
                }
                while (tif.ReadDirectory());
            }
            return pages;
        }
    }

    /// <summary>The pages a viewer shows; Changed is raised after every change of the list.</summary>
    public class ImageCollection : List<VintasoftImage>
    {
        public event EventHandler Changed;

        public event EventHandler<ProgressEventArgs> ImageSavingProgress;

        public event EventHandler<ProgressEventArgs> ImageCollectionSavingProgress;

        /// <summary>Adds every page of the file.</summary>
        public void Add(string fileName)
        {
            AddRange(VintasoftImage.LoadPages(File.ReadAllBytes(fileName)));
            OnChanged();
        }

        public new void Add(VintasoftImage image) { base.Add(image); OnChanged(); }

        public new void Insert(int index, VintasoftImage image) { base.Insert(index, image); OnChanged(); }

        public new void RemoveAt(int index) { base.RemoveAt(index); OnChanged(); }

        /// <summary>Removes and disposes every page.</summary>
        public void ClearAndDisposeItems()
        {
            foreach (VintasoftImage image in this) image.Dispose();
            Clear();
            OnChanged();
        }

        public void OnChanged() { Changed?.Invoke(this, EventArgs.Empty); }

        internal void OnSavingProgress(int imageProgress, int collectionProgress)
        {
            ImageSavingProgress?.Invoke(this, new ProgressEventArgs(imageProgress));
            ImageCollectionSavingProgress?.Invoke(this, new ProgressEventArgs(collectionProgress));
        }
    }

    public class ImageEventArgs : EventArgs
    {
        public ImageEventArgs(VintasoftImage image) { Image = image; }

        public VintasoftImage Image { get; private set; }
    }

    public class ImageSavingEventArgs : ImageEventArgs
    {
        public ImageSavingEventArgs(VintasoftImage image) : base(image) { }

        /// <summary>Set by a handler to leave the page out.</summary>
        public bool Cancel { get; set; }
    }

    public class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs(int progress) { Progress = progress; }

        public int Progress { get; private set; }
    }
}
