using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

using Welririx.UI.Web.UI;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.Core.Utilities.Logging;
using Welririx.UI.Web.Foundation.Transact.Applet;
using Welririx.Core.ServerApplication;

namespace Welririx.MeterManagement.Water
{
	/// <summary>
	/// Clone Setup Info code behind.
	/// </summary>
	public class ManageWMTRReadingReviewCloneApplet : Welririx.UI.Web.ChildVisualApplet
	{
		/// <summary>
		/// constant used to access ReadingReviewSetup collection from inProcObjectAccessor.
		/// </summary>
		public const string m_READING_REVIEW_SETUP = "ReadingReviewSetup";
		public const string m_READING_REVIEW_SETUPS = "ReadingReviewSetupCollection";
		
		/// <summary>
		/// Moniker string.
		/// </summary>
		private const string m_READING_REVIEW_SETUPMoniker = "Welririx.MeterManagement.Water.ReadingReviewSetup";
		private const string m_READING_REVIEW_SETUPSMoniker = "Welririx.MeterManagement.Water.ReadingReviewSetupCollection";
		private const string m_WATER_READING_REVIEWClonePage = "ManageWMTRReadingReviewClone.aspx";

		/// <summary>
		/// Url of the clone page.
		/// </summary>
		protected override string PageUrl
		{
			get
			{
				return PagePath + "/" + m_WATER_READING_REVIEWClonePage;
			}
		}

		/// <summary>
		/// Applet Constructor 
		///</summary>
		public ManageWMTRReadingReviewCloneApplet()
		{
		}

        #region Applet Management
        #region "Constants"
        /// <summary>
        /// collection of constants which are the results map keys and value mappings.
        /// </summary>
        public struct ResultCodesApplet
        {
            // (0 - 1000) RESERVED for Applet development.
            public const long FAILOperation = 1L;
            public static long ComponentIsNull;
        }
		#endregion

		#region Overrides
		/// <summary>
		/// Set default component values and page values for ReadingReviewSetup.
		/// </summary>
		/// <returns></returns>
		protected override Result SetDefaultValues()
		{
			Result result = Result.Success;
			result += base.SetDefaultValues();
			if (result.IsSuccess)
			{
				// A null from NewComponent is skipped here without an error, so the later handlers
				// report ComponentIsNull instead.
				IReadingReviewSetup newReadingReviewSetup = NewComponent(m_READING_REVIEW_SETUPMoniker, CurrentUser) as IReadingReviewSetup;

				if (newReadingReviewSetup != null)
				{
					// The component is registered under m_READING_REVIEW_SETUP, and InitView,
					// InitialLoad and OnClickCloneSave all fetch it by that ID, so both constants
					// must stay in step.
					CompList.Add(newReadingReviewSetup, m_READING_REVIEW_SETUP);
				}
			}
			return result;
		}	
		/// <summary>
		/// Provides entry point for applet cleanup logic.
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
		}
		
		/// <summary>
		/// Provides entry point that initializes applet.
		/// </summary>
		/// <returns></returns>
		public override Result InitView()
		{
			Result result = Result.Success;
			result += base.InitView();
			return result;
		}
		/// <summary>
		/// Provides entry point that initializes applet.
		/// </summary>
		/// <param name="p_ReadReviewKey"></param>
		/// <returns></returns>
		public Result InitView( int p_ReadReviewKey )
		{
			Result result = Result.Success;
			IReadingReviewSetup	readingReviewSetup = (IReadingReviewSetup)CompList.GetByID( m_READING_REVIEW_SETUP );

			if ( readingReviewSetup != null )
			{
				// The key must be set before LoadByKey, because the load reads the setup for this
				// key.
				readingReviewSetup.ReadingReviewSUKey = p_ReadReviewKey;
				result += readingReviewSetup.LoadByKey();

				// The modal opens only when a row was found, so an unknown key returns without
				// showing the clone window.
				if ( result.IsSuccess && !result.IsNoDataFound )
				{
					result += OpenModalWindow( this.PageUrl, 450 , 196,"Clone Water Meter Reading Review Setup");
				}
			}
			else
			{
				result += new Result(this, ResultCodesApplet.ComponentIsNull, ResultSeverity.Error, "NULL Reading Review Setup component in Initview.");
			}
			return result;
		}

		/// <summary>
		/// Provides entry point for loading applet after constructs initialization.
		/// </summary>
		/// <returns></returns>
		protected override Result InitialLoad()
		{
			Result result = base.InitialLoad();

			IReadingReviewSetup	readingReviewSetup = (IReadingReviewSetup)CompList.GetByID( m_READING_REVIEW_SETUP );

			if ( readingReviewSetup != null )
			{
				// The new meter type box is cleared on each initial load, so an earlier entry
				// never carries over into a second clone.
				result += Page.AddCommand( new CmdSetControlAttribute(GetDecoratedName("ebNewMeterType"), "TextValue", " ") );

				// A blank meter type code marks the default setup, which is shown as an empty
				// source type plus a "[default]" label.
				if ( readingReviewSetup.MeterType.Code.Trim().Length <= 0 )
				{
					result += Page.AddCommand( new CmdSetControlAttribute(GetDecoratedName("ebCloneMeterType"), "TextValue", NullDefault.StringDefault) );
					result += SetControlValue(GetDecoratedName("lblDefault"), "[default]");
				}
				else
				{
					result += Page.AddCommand( new CmdSetControlAttribute(GetDecoratedName("ebCloneMeterType"), "TextValue", readingReviewSetup.MeterType.Code) );
				}
			}
			else
			{
				result += new Result(this, ResultCodesApplet.ComponentIsNull, ResultSeverity.Error, "NULL Reading Review Setup component in Initial Load.");
			}
			return( result );
		}

        /// <summary>
        /// Triggered when the save button is clicked. Calls CloneSetup in the reading review component.
        /// </summary>
        /// <returns>Result</returns>
		public Result OnClickCloneSave()
		{
			Result result = Result.Success;
			if (ValidatePageControls())
			{
				IReadingReviewSetup readingReviewSetup = CompList.GetByID( m_READING_REVIEW_SETUP ) as IReadingReviewSetup;

				if ( readingReviewSetup != null )
				{
					// Meter type validation runs before the clone, so a duplicate type is caught
					// here and never reaches CreateClonedReviewSetup.
					result += readingReviewSetup.ValidateMeterType();

					if(result.IsSuccess)
					{
						string lNewType = GetControlValue(GetDecoratedName("ebNewMeterType")).ToString();
						result += readingReviewSetup.CreateClonedReviewSetup(lNewType);
				
						if ( result.IsSuccess )
						{
							// Set up a DBOperativeCollection.
							DBOperativeCollection dbOperativeCollection = new DBOperativeCollection();
						
							// After cloning, the setup is reloaded by the new meter type code, so
							// that CloseModalView returns the key of the new copy and not the
							// source.
							dbOperativeCollection.Add( new IDOperativeByCommonID(
								"MeterManagement.Water",
								"ReadingReviewSetup.MeterType.Code",
								ComparisonOperator.EqualTo,
								lNewType) );

							result += readingReviewSetup.Load(dbOperativeCollection);
							if (result.IsSuccess)
							{
								// Plain assignment drops the results gathered so far, so the
								// caller sees only the close result.
								result = this.CloseModalView(true, "Refresh", readingReviewSetup.ReadingReviewSUKey);						}
						}
						else
						{
							result += new Result ( this , ResultCodesApplet.FAILOperation ,ResultSeverity.Error , "CreateClonedReviewSetup() failed in OnClickCloneSave()." );
						}
					}
					else if (result.Code == ManageWMTRReadingReviewSetupApplet.ResultCodesApplet.SetupForMeterTypeAlreadyExists)
					{
                        // Variable declarations.
                        string sMsgID = NullDefault.StringDefault;
                        string sMsg = NullDefault.StringDefault;
                        string sNewMeterType = NullDefault.StringDefault;

                        // Load local message id.
                        sMsgID = ManageWMTRReadingReviewSetupApplet.ResultCodesApplet.MeterTypeDuplicate_Str;
                        result += Strings.LoadLocalString( ref sMsg, this, sMsgID );

                        // Set validation message.
                        sNewMeterType = Converter.CastToString( GetControlValueContaining(GetDecoratedName("ebNewMeterType")) ).Trim();
                        // The entered type and a space go in front of the loaded text; for "R2"
                        // the message becomes "R2 " followed by the local string.
                        sMsg = sMsg.Insert(0, sNewMeterType + " ");
                        // Plain assignment replaces the failed validation result, so the duplicate
                        // shows as a field message and not as an operation error.
                        result = DisplayMessage(sMsg, sMsgID, GetDecoratedName("ebNewMeterType"));						
					}
				}
				else
				{
					result += new Result(this, ResultCodesApplet.ComponentIsNull, ResultSeverity.Error, "NULL Reading Review Setup component in OnClickCloneSave().");
				}
			}
			return result;
		}
        /// <summary>
        /// Display message to user.
        /// </summary>
        /// <param name="p_sMsg "></param>
        /// <param name="p_sMsgID "></param>
        /// <param name="p_sControlID "></param>
        /// <returns>Welririx.Core.Result</returns>
        private Result DisplayMessage ( string p_sMsg ,string p_sMsgID ,string p_sControlID )
        {
            //Function returns at the end of function
            Result result = Result.Success;

            //Declare function variables
            string sMsg	= NullDefault.StringDefault;
            string sControlID = NullDefault.StringDefault;

            // Load local string.
            if( null != p_sMsg)
            {
                sMsg=p_sMsg;
            }
            // An empty or null message falls back to the local string for p_sMsgID.
            if(sMsg.Length <= 0)
            {
                result += Strings.LoadLocalString ( ref sMsg , this , p_sMsgID );
            }

            // Set up a validation message.
            if( null != p_sControlID )
            {
                sControlID=p_sControlID;
            }
            // Without a control ID nothing is shown, and the message text is dropped.
            if( sControlID != NullDefault.StringDefault)
            {
                result += Page.AddCommand ( new CmdSetValidationMsg ( sControlID , sMsg ) );
            }

            return ( result );
        }
        #endregion
        #endregion
	}
}
