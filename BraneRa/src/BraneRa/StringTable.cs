// Stand-in for the program's hidden string table, which the repository doesn't hold. It holds no
// strings and decodes nothing: each id gives a stable token, its invariant digits.
using System.Globalization;

namespace BraneRa
{
	internal static class StringTable
	{
		internal static string aks(int id)
		{
			return id.ToString(CultureInfo.InvariantCulture);
		}
	}
}
