/*
 * Drives the reading review setup page through a Browser helper, one test per user action, and
 * checks both the command text the page answers with and the setup records held afterwards. Each
 * test makes its own Browser and creates setups under fresh meter types from Browser.NewType. Run
 * feeds page events plus "set" and "reply" steps, Shown reads what a control displays, and Stored
 * reads the persisted record for a key. Stored setups outlast a Browser: a second Browser's Opened
 * text lists setups created through the first, and the default setup is shared by all tests.
 */
using System.Linq;
using Welririx.MeterManagement.Water;
using Welririx.UI.Web.Controls;
using Xunit;

namespace ReadingReviewTests
{
	/// <summary>
	/// What a user does on the setup page, a test each, driven as the start drives it.
	/// </summary>
	public class SetupPageTests
	{
		[Fact]
		public void OpenPage_ListsSetupsAToZThenDefaultWithTheirMenus()
		{
			Browser l_objBrowser = new Browser();
			l_objBrowser.Create("OPZ");
			l_objBrowser.Create("OPA");
			// A separate Browser reads the opening output, so listing OPA and OPZ there shows both
			// were stored and are not only held by the first page.
			string l_sOpened = new Browser().Opened;
			Assert.Contains("CmdSetViewTabTitle(Reading Review Setup)", l_sOpened);
			Assert.Contains("CmdSetInternalButtonDisabled(navSetupBar, btnSave, True)", l_sOpened);
			// IndexOf gives -1 when the text is absent, so 0 < l_iA also proves OPA is listed;
			// positions such as 40, 80 and 120 for OPA, OPZ and the default pass, while OPZ at 30
			// would fail.
			int l_iA = l_sOpened.IndexOf(" OPA)"), l_iZ = l_sOpened.IndexOf(" OPZ)");
			Assert.True(0 < l_iA && l_iA < l_iZ && l_iZ < l_sOpened.IndexOf(" [default])"));
			Assert.Contains(": Create Setup, Clone OPA, Delete OPA", l_sOpened);
			// The default's menu line ends right after its clone entry, so the default offers no
			// delete.
			Assert.Matches(@"\d+\): Create Setup, Clone \[default\]\r?\n", l_sOpened);
			Assert.Contains("(trWaterMeterTypes, Root): Create Setup", l_sOpened);
		}

		[Fact]
		public void PickNode_ShowsSetupDefaultRootOrRebuildsForMissingKey()
		{
			Browser l_objBrowser = new Browser();
			string l_sType = Browser.NewType();
			string l_sKey = l_objBrowser.Create(l_sType);
			// The last argument is the disabled flag, so opening an existing setup enables save,
			// while opening Root sends True and disables it.
			Assert.Contains("btnSave, False", l_objBrowser.Open(l_sKey));
			// Shown appends " (disabled)" for a locked box, so the meter type of an existing setup
			// is read-only; for the default the value part is empty.
			Assert.Equal(l_sType + " (disabled)", l_objBrowser.Shown("ebMeterType"));
			Assert.Equal("Update Comments", l_objBrowser.Shown("lblAddViewComments"));
			Assert.Equal("Exceptions", l_objBrowser.Shown("ddProcess1"));
			Assert.EndsWith("selected " + l_sKey, l_objBrowser.Shown("trWaterMeterTypes"));

			Assert.Contains("CmdSetControlAttribute(labelDefaultColors, Visible, False)", l_objBrowser.Open(l_objBrowser.DefaultKey));
			Assert.Equal("[default]", l_objBrowser.Shown("lblDefault"));
			Assert.Equal(" (disabled)", l_objBrowser.Shown("ebMeterType"));

			// Root clears the form, and Shown returns null for a box that is not on screen.
			Assert.Contains("btnSave, True", l_objBrowser.Open("Root"));
			Assert.Null(l_objBrowser.Shown("ebMeterType"));
			// The setup is reopened first so that the form has content; after the missing key
			// resets the tree to Root, the null shows that the form was cleared.
			l_objBrowser.Open(l_sKey);
			Assert.Contains("CmdResetNode(trWaterMeterTypes, Root)", l_objBrowser.Open("99999"));
			Assert.Null(l_objBrowser.Shown("ebMeterType"));
		}

		[Fact]
		public void CreateSetup_StoresUnderNewKeyOrShowsWhyNot()
		{
			Browser l_objBrowser = new Browser();
			// A new setup enables save and labels the comments link "Add Comments", where an
			// existing one shows "Update Comments".
			Assert.Contains("btnSave, False", l_objBrowser.Run("OnSelectSetupCreateSetup"));
			Assert.Equal("Add Comments", l_objBrowser.Shown("lblAddViewComments"));
			Assert.Contains("CmdSetValidationMsg(ebMeterType, Meter type is required.)", l_objBrowser.Run("OnClickSetupSave"));
			// Once a type is given, a highest usage of 100 is checked against the higher usage
			// that the new form holds.
			Assert.Contains("CmdSetValidationMsg(ebHighestUsage, Highest usage must be above higher usage.)",
				l_objBrowser.Run("set ebMeterType X", "set ebHighestUsage 100", "OnClickSetupSave"));

			string l_sType = Browser.NewType();
			string l_sKey = l_objBrowser.Create(l_sType);
			// Stored reads the saved record, so the matching code shows the type was persisted and
			// not only displayed.
			Assert.Equal(l_sType, Browser.Stored(l_sKey).MeterType.Code);
			Assert.Equal(l_sType + " (disabled)", l_objBrowser.Shown("ebMeterType"));
			Assert.Contains("CmdSetValidationMsg(ebMeterType, " + l_sType + " already has a reading review setup.)",
				l_objBrowser.Run("OnSelectSetupCreateSetup", "set ebMeterType " + l_sType, "OnClickSetupSave"));
		}

		[Fact]
		public void ModifySetup_StoresValuesAndKeepsDefaultBlankTyped()
		{
			Browser l_objBrowser = new Browser();
			string l_sKey = l_objBrowser.Create(Browser.NewType());
			// After a successful save the save button is sent back as disabled.
			Assert.Contains("btnSave, True", l_objBrowser.Run("set ebHighestUsage 400", "set clrBkHighUsage #123456", "OnClickSetupSave"));
			Assert.Equal(400, Browser.Stored(l_sKey).HighestUsage);
			Assert.Equal("#123456", Browser.Stored(l_sKey).High1Background);

			string l_sDefaultKey = l_objBrowser.DefaultKey;
			l_objBrowser.Open(l_sDefaultKey);
			// The lookup for the default is answered with CHECK before saving, so the default's
			// record gets a request type while its meter type code stays blank once trimmed.
			l_objBrowser.Run("OnRequestTypePopup", "reply CHECK", "set ebCurrentReadingPastDays 5", "OnClickSetupSave");
			Assert.Equal("[default]", l_objBrowser.Shown("lblDefault"));
			Assert.Equal(5, Browser.Stored(l_sDefaultKey).DaysBackForCurrentReading);
			Assert.Equal("", Browser.Stored(l_sDefaultKey).MeterType.Code.Trim());
			// A second save of the default, without the lookup, keeps its request type.
			l_objBrowser.Run("set ebCurrentReadingPastDays 6", "OnClickSetupSave");
			// Key 3 is the request type that the CHECK reply gave; it survives a save made without
			// opening the lookup.
			Assert.Equal(3, Browser.Stored(l_sDefaultKey).RereadRequestType.RequestTypeKey);
		}

		/// <summary>
		/// Each row sets one box of a freshly created setup to a value that breaks the level order
		/// and names where the message appears, which can be another box: lower usage 50 is
		/// reported at ebLowUsage, and lowest usage 25 at ebLowerUsage.
		/// </summary>
		[Theory]
		[InlineData("ebHighestUsage", "200", "ebHighestUsage", "Highest usage must be above higher usage.")]
		[InlineData("ebHigherUsage", "150", "ebHigherUsage", "Higher usage must be above high usage.")]
		[InlineData("ebHighUsage", "100", "ebHighUsage", "High usage must be above normal usage.")]
		[InlineData("ebLowUsage", "100", "ebLowUsage", "Low usage must be below normal usage.")]
		[InlineData("ebLowerUsage", "50", "ebLowUsage", "Low usage must be above lower usage.")]
		[InlineData("ebLowestUsage", "25", "ebLowerUsage", "Lower usage must be above lowest usage.")]
		[InlineData("ebLowestUsage", "-1", "ebLowestUsage", "Lowest usage must not be negative.")]
		[InlineData("ebLowestUsage", "0", "ebLowestUsage", "Lowest usage must be above zero.")]
		public void SaveWithBrokenLevel_ShowsItsMessageAtItsBoxAndStoresNothing(string p_sBox, string p_sValue, string p_sAt, string p_sMessage)
		{
			Browser l_objBrowser = new Browser();
			string l_sKey = l_objBrowser.Create(Browser.NewType());
			string l_sOut = l_objBrowser.Run("set " + p_sBox + " " + p_sValue, "OnClickSetupSave");
			Assert.Contains("CmdSetValidationMsg(" + p_sAt + ", " + p_sMessage + ")", l_sOut);
			// No btnSave command is sent, so the page does not switch to a saved state.
			Assert.DoesNotContain("btnSave", l_sOut);
			// Open reloads from the store, so the rejected value is no longer in the box.
			l_objBrowser.Open(l_sKey);
			Assert.NotEqual(p_sValue, l_objBrowser.Shown(p_sBox));
		}

		[Fact]
		public void SaveWithRereadAction_NeedsRequestTypeAndCancelCode()
		{
			Browser l_objBrowser = new Browser();
			string l_sKey = l_objBrowser.Create(Browser.NewType());
			// Choosing REREAD without a request type or cancel code reports both messages in one
			// save, and the stored action stays ACCEPT.
			string l_sOut = l_objBrowser.Run("set ddDefaultAction3 REREAD", "OnClickSetupSave");
			Assert.Contains("CmdSetValidationMsg(ebRequestType, Request Type required.)", l_sOut);
			Assert.Contains("CmdSetValidationMsg(ebCancelRereadResoultion, Cancel Re-read Resolution Code required.)", l_sOut);
			Assert.Equal("ACCEPT", Browser.Stored(l_sKey).ZeroUsageDefaultAction);
		}

		[Fact]
		public void UseDefaultColors_CopiesTheDefaultColoursOrFailsWithoutDefault()
		{
			Browser l_objBrowser = new Browser();
			l_objBrowser.Create(Browser.NewType());
			// The typed colours are replaced by the default record's colours, and focus moves to
			// ebHighestUsage.
			Assert.Contains("CmdSetFocus(ebHighestUsage)",
				l_objBrowser.Run("set clrBkHighestUsage #111111", "set clrTxtEstReading #222222", "OnClickSetupUseDefaultColors"));
			ReadingReviewSetup l_objDefault = Browser.Stored(l_objBrowser.DefaultKey);
			Assert.Equal(l_objDefault.High3Background, l_objBrowser.Shown("clrBkHighestUsage"));
			Assert.Equal(l_objDefault.EstimatedText, l_objBrowser.Shown("clrTxtEstReading"));

			// The shared default is deleted through the record's own method, after which the same
			// action answers with a missing-default message; CheckDefaultSetup is called last,
			// once that failure has been seen.
			l_objDefault.DeleteReadingReviewSetup(l_objDefault.ReadingReviewSUKey);
			Assert.Contains("Missing default record", l_objBrowser.Run("OnClickSetupUseDefaultColors"));
			l_objDefault.CheckDefaultSetup();
		}

		[Fact]
		public void CloneSetup_StoresCopyUnderNewTypeAndShowsIt()
		{
			Browser l_objBrowser = new Browser();
			string l_sType = Browser.NewType();
			string l_sKey = l_objBrowser.Create(l_sType);
			// Low usage 60 is saved first so that the clone can be shown to carry values over.
			l_objBrowser.Run("set ebLowUsage 60", "OnClickSetupSave");
			// The clone source is picked by setting the tree selection; its type is shown locked
			// and the new type box starts as a single space.
			Assert.Contains("CmdOpenModalWindow(Clone Water Meter Reading Review Setup)", l_objBrowser.Run("set trWaterMeterTypes " + l_sKey, "OnSelectSetupClone"));
			Assert.Equal(l_sType + " (disabled)", l_objBrowser.Shown("ebCloneMeterType"));
			Assert.Equal(" ", l_objBrowser.Shown("ebNewMeterType"));
			Assert.Contains("CmdSetValidationMsg(ebNewMeterType, " + l_sType + " already has a reading review setup.)",
				l_objBrowser.Run("set ebNewMeterType " + l_sType, "OnClickCloneSave"));

			string l_sCopy = Browser.NewType();
			// A successful clone closes the modal with True and opens the copy, which shows the
			// source's low usage of 60.
			Assert.Contains("CmdCloseModalView(True)", l_objBrowser.Run("set ebNewMeterType " + l_sCopy, "OnClickCloneSave"));
			Assert.Equal(l_sCopy + " (disabled)", l_objBrowser.Shown("ebMeterType"));
			Assert.Equal("60", l_objBrowser.Shown("ebLowUsage"));
		}

		[Fact]
		public void CloneDefaultOrUnknownKey_ShowsDefaultOrNoPopup()
		{
			Browser l_objBrowser = new Browser();
			// Cloning the default shows the default label and an empty locked source type.
			l_objBrowser.Run("set trWaterMeterTypes " + l_objBrowser.DefaultKey, "OnSelectSetupClone");
			Assert.Equal("[default]", l_objBrowser.Shown("lblDefault"));
			Assert.Equal(" (disabled)", l_objBrowser.Shown("ebCloneMeterType"));

			// A second Browser starts with no popup open, so for an unknown key the absence of an
			// open-window command and of the new type box is conclusive.
			Browser l_objOther = new Browser();
			Assert.DoesNotContain("CmdOpenModalWindow", l_objOther.Run("set trWaterMeterTypes 99999", "OnSelectSetupClone"));
			Assert.Null(l_objOther.Shown("ebNewMeterType"));
		}

		[Fact]
		public void DeleteSetup_AsksAndDeletesOnYesOnly()
		{
			Browser l_objBrowser = new Browser();
			string l_sType = Browser.NewType();
			string l_sKey = l_objBrowser.Create(l_sType);
			// Delete asks a Yes/No question; a No reply produces no output, and a fresh Browser
			// still lists the type.
			Assert.Contains("CmdShowMessageBox(Do you want to Delete the Setup?, YesNo)", l_objBrowser.Run("set trWaterMeterTypes " + l_sKey, "OnSelectSetupDelete"));
			Assert.Equal("", l_objBrowser.Run("reply No"));
			Assert.Contains(" " + l_sType + ")", new Browser().Opened);

			l_objBrowser.Run("OnSelectSetupDelete");
			// Yes resets the tree, whose output no longer names the type, and clears the form.
			string l_sOut = l_objBrowser.Run("reply Yes");
			Assert.Contains("CmdResetNode", l_sOut);
			Assert.DoesNotContain(" " + l_sType + ")", l_sOut);
			Assert.Null(l_objBrowser.Shown("ebMeterType"));
		}

		[Fact]
		public void RequestType_LookupChoiceShowsAndStaysWithItsSetupAndEmptyBoxClearsIt()
		{
			Browser l_objBrowser = new Browser();
			string l_sKey = l_objBrowser.Create(Browser.NewType());
			// The request type box text RE is passed to the lookup popup, and the REREAD reply
			// fills the box.
			Assert.Contains("CmdOpenPopup(Welririx.CRM.RequestTypeLookupApplet, RE)", l_objBrowser.Run("set ebRequestType RE", "OnRequestTypePopup"));
			l_objBrowser.Run("reply REREAD");
			Assert.Equal("REREAD", l_objBrowser.Shown("ebRequestType"));
			// The cancel code and a REREAD action make the request type required, so the save
			// stores the looked-up key 2 and its description.
			l_objBrowser.Run("set ebCancelRereadResoultion CXL", "set ddDefaultAction1 REREAD", "OnClickSetupSave");
			Assert.Equal(2, Browser.Stored(l_sKey).RereadRequestType.RequestTypeKey);
			Assert.Equal("Meter re-read", Browser.Stored(l_sKey).RereadRequestType.RequestDescription);
			// A setup created after the lookup gets none, and one picked in a page without a lookup keeps its own.
			Assert.Equal(1, Browser.Stored(l_objBrowser.Create(Browser.NewType())).RereadRequestType.RequestTypeKey);
			// A new Browser has no lookup result, so saving uses the request type loaded with the
			// setup and raises no message.
			l_objBrowser = new Browser();
			l_objBrowser.Open(l_sKey);
			Assert.DoesNotContain("Request Type required.", l_objBrowser.Run("OnClickSetupSave"));
			Assert.Equal(2, Browser.Stored(l_sKey).RereadRequestType.RequestTypeKey);

			// A bare "set" empties the box; with the action back at ACCEPT nothing is required,
			// and the stored key becomes 1.
			l_objBrowser.Run("set ddDefaultAction1 ACCEPT", "set ebRequestType", "OnClickSetupSave");
			Assert.Equal(1, Browser.Stored(l_sKey).RereadRequestType.RequestTypeKey);
		}

		[Fact]
		public void Formulas_PopupChoiceShowsNameAndKeepsKeyAndEmptyBoxStoresKeyOne()
		{
			Browser l_objBrowser = new Browser();
			string l_sKey = l_objBrowser.Create(Browser.NewType());
			// The popup output carries the current formula key, 0 before any choice; the reply "2
			// OK" picks key 2, and the box then shows that formula's name.
			Assert.Contains("UponCycleReadingApprovalFormula 0 Select a formula", l_objBrowser.Run("OnAddFormulaCycle"));
			l_objBrowser.Run("reply 2 OK");
			Assert.Equal("Approve Cycle Reading", l_objBrowser.Shown("ebformulaCycleRead"));
			Assert.Contains("UponCycleReadingApprovalFormula 2 0 Select a formula", l_objBrowser.Run("OnAddFormulaCycle"));
			// A bare reply closes the popup without a choice, so key 2 is kept while the
			// additional formula picks key 3.
			l_objBrowser.Run("reply", "OnAddFormulaAdditional", "reply 3 OK", "OnClickSetupSave");
			Assert.Equal(2, Browser.Stored(l_sKey).UponCycleReadApproval.HandlerKey);
			Assert.Equal("Approve Additional Reading", Browser.Stored(l_sKey).UponAdditionalReadApproval.HandlerDisplayName);

			// Emptying the box and raising the change event makes the next save store key 1.
			l_objBrowser.Run("set ebformulaCycleRead", "OnConditionFormulaChange", "OnClickSetupSave");
			Assert.Equal(1, Browser.Stored(l_sKey).UponCycleReadApproval.HandlerKey);
		}

		[Fact]
		public void Comments_ToggleShowsAndHidesTheCommentsControl()
		{
			Browser l_objBrowser = new Browser();
			string l_sKey = l_objBrowser.Create(Browser.NewType());
			l_objBrowser.Run("OnClickComments");
			Assert.Equal("Hide Comments", l_objBrowser.Shown("lblAddViewComments"));
			// Text typed before hiding is kept: the hidden control reads as null, yet the save
			// stores the text.
			l_objBrowser.Run("set htmlComments Checked twice", "OnClickComments");
			Assert.Equal("Update Comments", l_objBrowser.Shown("lblAddViewComments"));
			Assert.Null(l_objBrowser.Shown("htmlComments"));
			l_objBrowser.Run("OnClickSetupSave");
			Assert.Equal("Checked twice", Browser.Stored(l_sKey).Comments);
		}

		[Fact]
		public void InformationPane_LoadsEachDeclaredControlFromMarkup()
		{
			Browser l_objBrowser = new Browser();
			l_objBrowser.Open(l_objBrowser.Create(Browser.NewType()));
			// The information pane is the first child of the uccInformation control in the host's
			// first window.
			object l_objPane = l_objBrowser.Host.Windows[0].FindControl("uccInformation").Controls[0];
			Assert.IsType<ManageWMTRReadingReviewInformation>(l_objPane);
			// Every private instance field declared by the pane type must be non-null, which shows
			// the markup bound each control the pane declares.
			Assert.All(l_objPane.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
				f => Assert.NotNull(f.GetValue(l_objPane)));
			// ddProcess4 lists only Exceptions as a value.
			DropDownBox l_objProcesses = (DropDownBox)l_objBrowser.Host.Windows[0].FindControl("ddProcess4");
			Assert.Equal(new[] { "Exceptions" }, l_objProcesses.Items.Select(i => i.Value));
		}
	}
}
