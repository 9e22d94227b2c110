/*
 * Tests the reading review setup rules in two ways: by calling the ReadingReviewSetup component
 * directly, and through the Browser helper, which opens the setup applet in the Host for a user
 * and feeds it command lines. The in-memory database lasts for the whole test run, and tests run
 * one at a time, so each test that stores a setup takes fresh meter type codes from
 * Browser.NewType. A Browser built with no functions gets every Constants.Functions value, and
 * such a browser creates the data that a narrower browser then inspects.
 */
using Welririx.Core;
using Welririx.MeterManagement.Water;
using Xunit;

namespace ReadingReviewTests
{
	/// <summary>
	/// The rules the setup page rests on: results, the setup component's checks and store,
	/// access, and the popup callbacks.
	/// </summary>
	public class RuleTests
	{
		[Fact]
		public void ResultPlus_KeepsFirstErrorAndCarriesNoDataFound()
		{
			Result l_reNoData = new Result(null, 0, ResultSeverity.NoDataFound, "none");
			Result l_reFirst = new Result(null, 7, ResultSeverity.Error, "first");
			// The sum keeps code 7 from the first error; the later error with code 8 does not
			// replace it, and the NoDataFound before it does not make the sum succeed.
			Result l_reSum = Result.Success + l_reNoData + l_reFirst + new Result(null, 8, ResultSeverity.Error, "second");
			Assert.False(l_reSum.IsSuccess);
			Assert.Equal(7, l_reSum.Code);
			// NoDataFound survives addition with Success on either side, while two successes never
			// produce it.
			Assert.True((l_reNoData + Result.Success).IsNoDataFound);
			Assert.True((Result.Success + l_reNoData).IsNoDataFound);
			Assert.False((Result.Success + Result.Success).IsNoDataFound);
		}

		[Fact]
		public void Levels_FirstBrokenRuleWins()
		{
			ReadingReviewSetup l_objSetup = new ReadingReviewSetup();
			// Another test in this class deletes the default row, and the database outlives each
			// test, so this test cannot assume the row exists; the next assertion needs loading to
			// find one after CheckDefaultSetup.
			l_objSetup.CheckDefaultSetup();
			Assert.False(l_objSetup.LoadDefaultSetup().IsNoDataFound);
			Assert.True(l_objSetup.ValidateUsageExceptionLevels().IsSuccess);
			l_objSetup.LowestUsage = 0;
			Assert.Equal(2014989L, l_objSetup.ValidateUsageExceptionLevels().Code);
			// LowestUsage is still 0 here, so the code changing to 2014996 shows that this rule is
			// checked before the one that gave 2014989, and only the first broken rule is
			// reported.
			l_objSetup.HigherUsage = l_objSetup.HighestUsage;
			Assert.Equal(2014996L, l_objSetup.ValidateUsageExceptionLevels().Code);
		}

		[Fact]
		public void MeterType_MustBeNonBlankAndNotStored()
		{
			Browser l_objBrowser = new Browser();
			string l_sType = Browser.NewType();
			// Storing a setup for this type through the page makes the type count as taken in the
			// checks below.
			l_objBrowser.Create(l_sType);
			ReadingReviewSetup l_objSetup = new ReadingReviewSetup();
			// Blank is judged after trimming: two spaces give 2014992, and the stored type padded
			// with spaces is still a duplicate, 2014991.
			l_objSetup.MeterType.Code = "  ";
			Assert.Equal(2014992L, l_objSetup.ValidateMeterType().Code);
			l_objSetup.MeterType.Code = " " + l_sType + " ";
			Assert.Equal(2014991L, l_objSetup.ValidateMeterType().Code);
			l_objSetup.MeterType.Code = Browser.NewType();
			Assert.True(l_objSetup.ValidateMeterType().IsSuccess);
		}

		[Fact]
		public void DefaultSetup_IsTheBlankTypedRowAboveKeyOneAndIsStoredWhenMissing()
		{
			ReadingReviewSetup l_objDefault = new ReadingReviewSetup();
			l_objDefault.LoadDefaultSetup();
			l_objDefault.DeleteReadingReviewSetup(l_objDefault.ReadingReviewSUKey);
			Assert.True(new ReadingReviewSetup().LoadDefaultSetup().IsNoDataFound);

			// With the default row gone, opening the page stores a new one, which the tree text
			// marks with [default].
			Assert.Contains(" [default])", new Browser().Opened);
			ReadingReviewSetup l_objNew = new ReadingReviewSetup();
			Assert.False(l_objNew.LoadDefaultSetup().IsNoDataFound);
			Assert.True(l_objNew.ReadingReviewSUKey > l_objDefault.ReadingReviewSUKey);
			Assert.True(l_objNew.ValidateUsageExceptionLevels().IsSuccess);
		}

		[Fact]
		public void CloneAndDelete_GoThroughTheDatabase()
		{
			Browser l_objBrowser = new Browser();
			string l_sKey = l_objBrowser.Create(Browser.NewType());
			// Sets a usage level on the pane that is still open and saves, so the stored row holds
			// more than its type before it is cloned.
			l_objBrowser.Run("set ebNormalUsage 90", "OnClickSetupSave");
			ReadingReviewSetup l_objSetup = Browser.Stored(l_sKey);
			string l_sCopy = Browser.NewType();
			Assert.True(l_objSetup.CreateClonedReviewSetup(l_sCopy).IsSuccess);
			ReadingReviewSetup l_objCopy = new ReadingReviewSetup();
			l_objCopy.MeterType.Code = l_sCopy;
			// The clone's type is now taken, and a fresh browser lists it in the tree.
			Assert.Equal(2014991L, l_objCopy.ValidateMeterType().Code);
			Assert.Contains(" " + l_sCopy + ")", new Browser().Opened);

			Assert.True(l_objSetup.DeleteReadingReviewSetup(l_objSetup.ReadingReviewSUKey).IsSuccess);
			Assert.True(l_objSetup.LoadByKey().IsNoDataFound);
		}

		[Fact]
		public void WithoutView_NoPageOpens()
		{
			Browser l_objBrowser = new Browser(Constants.Functions.Create_ReadingReviewSetup, Constants.Functions.Modify_ReadingReviewSetup);
			// Host.Open adds an applet to Windows only when View is set after InitView, so without
			// the view function nothing prints and show finds no window.
			Assert.Equal("", l_objBrowser.Opened);
			Assert.Contains("No window is open.", l_objBrowser.Run("show"));
		}

		[Fact]
		public void ViewOnly_HidesSaveAndMenusAndLocksThePane()
		{
			string l_sKey = new Browser().Create(Browser.NewType());
			Browser l_objBrowser = new Browser(Constants.Functions.View_ReadingReviewSetup);
			Assert.Contains("CmdSetInternalButtonVisible(navSetupBar, btnSave, False)", l_objBrowser.Opened);
			// The tree root's line ends right after the colon, so no menu entry is offered to a
			// view-only user.
			Assert.Matches(@"\(trWaterMeterTypes, Root\): \r?\n", l_objBrowser.Opened);
			l_objBrowser.Open(l_sKey);
			Assert.Equal("300 (disabled)", l_objBrowser.Shown("ebHighestUsage"));
			Assert.EndsWith("(hidden)", l_objBrowser.Shown("labelDefaultColors"));
			Assert.Equal("Exceptions", l_objBrowser.Shown("ddProcess2"));
		}

		[Fact]
		public void CreateWithoutModify_LocksAPickedSetupButCreateShowsSave()
		{
			string l_sType = Browser.NewType();
			string l_sKey = new Browser().Create(l_sType);
			Browser l_objBrowser = new Browser(Constants.Functions.View_ReadingReviewSetup, Constants.Functions.Create_ReadingReviewSetup);
			// Carriage returns are removed so that the match on the newline after Clone holds with
			// either line ending; nothing may follow Clone on that line.
			Assert.Contains(": Create Setup, Clone " + l_sType + "\n", l_objBrowser.Opened.Replace("\r", ""));
			Assert.Contains("btnSave, False", l_objBrowser.Open(l_sKey));
			Assert.EndsWith("(disabled)", l_objBrowser.Shown("ebLowUsage"));
			Assert.Contains("CmdSetInternalButtonVisible(navSetupBar, btnSave, True)", l_objBrowser.Run("OnSelectSetupCreateSetup"));
		}

		[Fact]
		public void DeleteOnly_MenuOffersDeleteAlone()
		{
			string l_sType = Browser.NewType();
			new Browser().Create(l_sType);
			Browser l_objBrowser = new Browser(Constants.Functions.View_ReadingReviewSetup, Constants.Functions.Delete_ReadingReviewSetup);
			Assert.Contains("): Delete " + l_sType, l_objBrowser.Opened);
			Assert.DoesNotContain("Create Setup", l_objBrowser.Opened);
		}

		[Fact]
		public void PopupCallbacks_IgnoreCancelAndUnknownReplies()
		{
			Browser l_objBrowser = new Browser();
			string l_sKey = l_objBrowser.Create(Browser.NewType());
			// Execute turns the numeric word into an int before it reaches the pending callback;
			// the field stays empty because the callback does not act on this reply.
			l_objBrowser.Run("OnAddFormulaCycle", "reply 2");
			Assert.Equal("", l_objBrowser.Shown("ebformulaCycleRead"));
			// Maybe reaches the callback as a string, and the setup is still stored afterwards.
			l_objBrowser.Run("set trWaterMeterTypes " + l_sKey, "OnSelectSetupDelete", "reply Maybe");
			Assert.Equal(l_sKey, Browser.Stored(l_sKey).ReadingReviewSUKey.ToString());
		}
	}
}
