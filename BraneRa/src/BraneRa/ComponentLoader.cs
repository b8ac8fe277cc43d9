// Stand-in for the program's launcher, whose method body is hidden and not in the repository. It
// decodes and runs nothing: bnz gives an empty stream and pw does nothing with it.
using System.IO;

namespace BraneRa
{
	internal static class ComponentLoader
	{
		internal static Launcher bnx()
		{
			return new Launcher();
		}

		internal static Stream bnz()
		{
			return new MemoryStream();
		}
	}

	internal sealed class Launcher
	{
		internal void pw(Stream stream, string key, object[] parameters)
		{
		}
	}
}
