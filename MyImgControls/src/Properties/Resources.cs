/*
 * Serves the control library's strings from one shared ResourceManager for the current UI culture;
 * a key absent from the resources gives null.
 */
using System.Resources;

namespace MyImgControls.Properties
{
  /// <summary>
  /// The control library's strings, read from Resources.resx.
  /// </summary>
  internal static class Resources
  {
    private static readonly ResourceManager manager = new ResourceManager("MyImgControls.Properties.Resources", typeof(Resources).Assembly);

    internal static string Images_saving { get { return manager.GetString("Images_saving"); } }

    internal static string Wait_please { get { return manager.GetString("Wait_please"); } }
  }
}
