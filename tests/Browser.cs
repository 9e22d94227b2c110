using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Welririx.Core;
using Welririx.MeterManagement.Water;
using Welririx.UI.Web;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ReadingReviewTests
{
	/// <summary>
	/// The browser as the start plays it: the setup page opened through the host for a user, fed
	/// the start's lines. The database lives as long as the test run, so each test makes its own
	/// meter types.
	/// </summary>
	public class Browser
	{
		private static int s_iTypes;
		private readonly StringWriter m_Out = new StringWriter();
		public readonly Host Host;
		public readonly string Opened;

		public Browser(params Constants.Functions[] p_Functions)
		{
			if (p_Functions.Length == 0)
				p_Functions = (Constants.Functions[])Enum.GetValues(typeof(Constants.Functions));
			Host	= new Host(new User(p_Functions.Cast<int>()), m_Out, AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/'));
			Host.Start(typeof(ManageWMTRReadingReviewSetupApplet));
			Opened	= m_Out.ToString();
		}

		public static string NewType()
		{
			return "T" + (++s_iTypes);
		}

		public string Run(params string[] p_Lines)
		{
			m_Out.GetStringBuilder().Clear();
			foreach (string l_sLine in p_Lines)
				Host.Execute(l_sLine);
			return m_Out.ToString();
		}

		/// <summary>
		/// What "show" prints for a control, or null when it is not in the open window.
		/// </summary>
		public string Shown(string p_sID)
		{
			Match l_objMatch = Regex.Match(Run("show"), "^" + p_sID + " = (.*?)\r?$", RegexOptions.Multiline);
			return l_objMatch.Success ? l_objMatch.Groups[1].Value : null;
		}

		public string DefaultKey
		{
			get { return Regex.Match(Opened, @"(\d+) \[default\]").Groups[1].Value; }
		}

		/// <summary>
		/// Creates a setup of this meter type as a user would; its pane stays open. Gives its key.
		/// </summary>
		public string Create(string p_sType)
		{
			string l_sOut = Run("OnSelectSetupCreateSetup", "set ebMeterType " + p_sType, "OnClickSetupSave");
			return Regex.Match(l_sOut, @"(\d+) " + p_sType + @"\)").Groups[1].Value;
		}

		public string Open(string p_sKey)
		{
			return Run("set trWaterMeterTypes " + p_sKey, "OnClickSetupNode");
		}

		public static ReadingReviewSetup Stored(string p_sKey)
		{
			ReadingReviewSetup l_objSetup = new ReadingReviewSetup();
			l_objSetup.ReadingReviewSUKey = int.Parse(p_sKey);
			Assert(l_objSetup.LoadByKey());
			return l_objSetup;
		}

		private static void Assert(Result p_Result)
		{
			Xunit.Assert.True(p_Result.IsSuccess && !p_Result.IsNoDataFound);
		}
	}
}
