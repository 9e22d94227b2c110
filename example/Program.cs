using System;
using System.Linq;
using Welririx.Core;
using Welririx.MeterManagement.Water;
using Welririx.UI.Web;

namespace ReadingReviewHost
{
	/// <summary>
	/// The start: plays the browser. Opens the Reading Review Setup page for a user holding the
	/// functions named on the command line (all four when none are named), then reads lines:
	/// "set ID VALUE", "reply VALUE...", "show", or the name of a handler to raise.
	/// </summary>
	public class Program
	{
		public static void Main(string[] p_Args)
		{
			string[] l_arrFunctions = p_Args.Length > 0 ? p_Args : Enum.GetNames(typeof(Constants.Functions));
			User l_objUser = new User(l_arrFunctions.Select(f => (int)Enum.Parse(typeof(Constants.Functions), f)));
			Host l_objHost = new Host(l_objUser, Console.Out, AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/'));
			l_objHost.Start(typeof(ManageWMTRReadingReviewSetupApplet));
			string l_sLine;
			while ((l_sLine = Console.ReadLine()) != null)
			{
				if (l_sLine.Trim().Length > 0)
					l_objHost.Execute(l_sLine);
			}
		}
	}
}
