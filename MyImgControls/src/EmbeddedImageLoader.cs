using System;
using System.Drawing;
using System.IO;
using System.Reflection;

using Vintasoft.Imaging;

/// <summary>
/// Contains methods for accessing to image file embedded to assembly.
/// </summary>
internal sealed class EmbeddedImageLoader
{


    #region Methods

    /// <summary>
    /// Creates and returns image from assembly resource.
    /// </summary>
    /// <param name="resourceName">Name of file with source image.</param>
    /// <returns>Image from assembly resource with specified file name.</returns>
    /// <exception cref="System.ArgumentOutOfRangeException">
    /// Resource with specified file name cannot be found in caller's assembly.
    /// </exception>
    internal static VintasoftImage LoadImage(string resourceName)
    {
        Stream stream = OpenResourceStream(resourceName);
        if (stream == null)
            throw new ArgumentOutOfRangeException(string.Format("Cannot find resource \"{0}\" in assembly.", resourceName));
        return new VintasoftImage(stream, true);
    }


    /// <summary>
    /// Creates and returns image from assembly resource.
    /// </summary>
    /// <param name="resourceName">Name of file with source image.</param>
    /// <returns>Image from assembly resource with specified file name.</returns>
    /// <exception cref="System.ArgumentOutOfRangeException">
    /// Resource with specified file name cannot be found in caller's assembly.
    /// </exception>
    internal static Bitmap LoadBitmap(string resourceName)
    {
        // The stream is disposed here, unlike in LoadImage, where it is passed on.
        using (Stream stream = OpenResourceStream(resourceName))
        {
            if (stream == null)
                throw new ArgumentOutOfRangeException(string.Format("Cannot find resource \"{0}\" in assembly.", resourceName));
            // GDI+ needs the stream of a stream-loaded bitmap to stay open. The clone is returned
            // so the result outlives the disposed stream and source bitmap.
            using (Bitmap sourceBitmap = (Bitmap)Bitmap.FromStream(stream))
                return (Bitmap)sourceBitmap.Clone();
        }
    }


    /// <summary>
    /// Gets a file stream from the assembly resource.
    /// </summary>
    /// <param name="resourceName">Name of file with source image.</param>
    /// <returns>Stream that represents the resource.</returns>
    internal static Stream OpenResourceStream(string resourceName)
    {
        // The lookup order is the DataFiles-prefixed name, then the "Vintasoft"-prefixed name,
        // then a name built from the file name alone.
        Assembly assembly = typeof(EmbeddedImageLoader).Module.Assembly;
        Stream stream = assembly.GetManifestResourceStream("DemosCommonCode.Imaging.Codecs.DataFiles." + resourceName);
        if (stream == null)
            stream = assembly.GetManifestResourceStream("DemosCommonCode.Imaging.Codecs.Vintasoft" + resourceName);
        if (stream == null)
        {
            // The folder part is dropped, and only the last inner dot segment plus the extension
            // is kept. For example, "dir/Name.Sub.png" is looked up as "Sub.png", and
            // "dir/Name.png" as "Name.png".
            resourceName = Path.GetFileName(resourceName);
            string format = Path.GetExtension(resourceName);
            if (Path.GetExtension(Path.GetFileNameWithoutExtension(resourceName)) != string.Empty)
                resourceName = Path.GetExtension(Path.GetFileNameWithoutExtension(resourceName)).Substring(1);
            else
                resourceName = Path.GetFileNameWithoutExtension(resourceName);
            stream = assembly.GetManifestResourceStream(resourceName + format);
        }
        // Returns null when all three lookups fail; the loaders above turn that into
        // ArgumentOutOfRangeException.
        return stream;
    }
    #endregion

}
