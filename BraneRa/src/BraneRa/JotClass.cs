using System;
using System.IO;
using System.Windows.Forms;
using Jot;

namespace BraneRa
{
	/// <summary>
	/// The program's state tracker: stored values live in its folder of the user's settings.
	/// </summary>
	internal static class JotClass
	{
		internal static readonly StateTracker TrackerX = new StateTracker(
			Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Application.ProductName));
	}
}
