// Stand-in for the program's hidden resources, which the repository doesn't hold. It holds no
// text and decodes nothing: each string getter gives a token naming its entry, each image getter a
// blank placeholder image.
using System.Drawing;

namespace BraneRa
{
	/// <summary>
	/// Every member is static and takes no arguments, and nothing is loaded or cached, so no getter
	/// depends on call order or can fail.
	/// </summary>
	internal static class AppResources
	{
		/// <summary>
		/// Each string getter returns a constant literal made of the class name and its own name,
		/// so every call gives the same text.
		/// </summary>
		internal static string bjg() { return "AppResources.bjg"; }

		internal static string bji() { return "AppResources.bji"; }

		internal static string bjr() { return "AppResources.bjr"; }

		internal static string bkg() { return "AppResources.bkg"; }

		internal static string bkh() { return "AppResources.bkh"; }

		internal static string bkm() { return "AppResources.bkm"; }

		internal static string bkn() { return "AppResources.bkn"; }

		internal static string bkz() { return "AppResources.bkz"; }

		/// <summary>
		/// Every image getter calls Placeholder anew, so no two calls share an object and each
		/// caller owns, and may dispose, what it gets.
		/// </summary>
		internal static Image bjh() { return Placeholder(); }

		internal static Image bjl() { return Placeholder(); }

		internal static Image bjm() { return Placeholder(); }

		internal static Image bjn() { return Placeholder(); }

		internal static Image bjq() { return Placeholder(); }

		internal static Image bjs() { return Placeholder(); }

		internal static Image bjt() { return Placeholder(); }

		internal static Image bjx() { return Placeholder(); }

		internal static Image bka() { return Placeholder(); }

		internal static Image bkb() { return Placeholder(); }

		internal static Image bkc() { return Placeholder(); }

		internal static Image bkj() { return Placeholder(); }

		internal static Image bkk() { return Placeholder(); }

		internal static Image bko() { return Placeholder(); }

		internal static Image bks() { return Placeholder(); }

		internal static Image bkt() { return Placeholder(); }

		internal static Image bku() { return Placeholder(); }

		internal static Image bkw() { return Placeholder(); }

		internal static Image bkx() { return Placeholder(); }

		internal static Image bky() { return Placeholder(); }

		/// <summary>
		/// A new 32 by 32 bitmap in the default 32-bit ARGB format; its pixels start at zero, so
		/// the image is fully transparent.
		/// </summary>
		private static Image Placeholder()
		{
			return new Bitmap(32, 32);
		}
	}
}
