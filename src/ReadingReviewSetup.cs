/*
 * Stores and checks the reading review setup of one meter type: seven usage levels that bound the
 * high and low exception bands, a background and text colour per band, and a default action and
 * process per exception. LoadByKey and Load fill the object from the first row the database helper
 * matches. LoadDefaultSetup scans every stored row for a blank meter type with a key above 1, and
 * CheckDefaultSetup inserts such a row when that scan finds nothing. The two Validate methods
 * return an Error result with one of ResultCodes at the first broken rule; create, modify and
 * clone never call them, so callers run them first.
 */
using System;
using System.Reflection;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.CRM;

namespace Welririx.MeterManagement.Water
{
	/// <summary>
	/// The contract applets see; it exposes the colours, the ten default actions and
	/// ZeroUsageProcess, but not the seven usage levels or the other nine process properties, which
	/// only the class carries.
	/// </summary>
	public interface IReadingReviewSetup : IComponent
	{
		int ReadingReviewSUKey { get; set; }
		CodeValue MeterType { get; }
		string High1Background { get; set; }
		string High2Background { get; set; }
		string High3Background { get; set; }
		string Low1Background { get; set; }
		string Low2Background { get; set; }
		string Low3Background { get; set; }
		string High1Text { get; set; }
		string High2Text { get; set; }
		string High3Text { get; set; }
		string Low1Text { get; set; }
		string Low2Text { get; set; }
		string Low3Text { get; set; }
		string EstimatedBackground { get; set; }
		string EstimatedText { get; set; }
		string NegativeUsageBackground { get; set; }
		string NegativeUsageText { get; set; }
		string NoAccountBackground { get; set; }
		string NoAccountText { get; set; }
		string ZeroUsageBackground { get; set; }
		string ZeroUsageText { get; set; }
		string NoReadingBackground { get; set; }
		string Comments { get; set; }
		int DaysBackForCurrentReading { get; set; }
		CodeValue CancelRereadResolutionCode { get; }
		ServiceRequestType RereadRequestType { get; }
		IEventHandler UponCycleReadApproval { get; }
		IEventHandler UponAdditionalReadApproval { get; }
		bool MarkRereadAsCycle { get; set; }
		string NoReadingDefaultAction { get; set; }
		string NoAccountDefaultAction { get; set; }
		string ZeroUsageDefaultAction { get; set; }
		string NegativeUsageDefaultAction { get; set; }
		string Hi1DefaultAction { get; set; }
		string High2DefaultAction { get; set; }
		string High3DefaultAction { get; set; }
		string Low1DefaultAction { get; set; }
		string Low2DefaultAction { get; set; }
		string Low3DefaultAction { get; set; }
		ReadingReviewProcess ZeroUsageProcess { get; set; }

		Result LoadByKey();
		Result Load(DBOperativeCollection p_Operatives);
		Result LoadDefaultSetup();
		Result CheckDefaultSetup();
		Result ValidateUsageExceptionLevels();
		Result ValidateMeterType();
		Result CreateReadingReviewSetup();
		Result ModifyReadingReviewSetup();
		Result DeleteReadingReviewSetup(int p_SetupKey);
		Result CreateClonedReviewSetup(string p_sMeterType);
		Result Clear();
	}

	/// <summary>
	/// The reading review setup of one meter type: usage exception levels, their colours, and the
	/// default action and process of each exception. The setup with a blank meter type and a key
	/// above 1 is the default setup.
	/// </summary>
	public class ReadingReviewSetup : IReadingReviewSetup
	{
		/// <summary>
		/// Result codes of the setup rules.
		/// </summary>
		public struct ResultCodes
		{
			/// <summary>
			/// Error puts one of these on the returned Result, so a caller can tell which rule
			/// failed without reading the message.
			/// </summary>
			public const long ZeroLowestUsage			= 2014989L;
			public const long LowNotBelowNormal			= 2014990L;
			public const long SetupForMeterTypeAlreadyExists	= 2014991L;
			public const long MeterTypeBlank			= 2014992L;
			public const long LowNotAboveLower			= 2014993L;
			public const long LowerNotAboveLowest		= 2014994L;
			public const long NegativeLowestUsage		= 2014995L;
			public const long HighestNotAboveHigher		= 2014996L;
			public const long HigherNotAboveHigh		= 2014997L;
			public const long HighNotAboveNormal		= 2014998L;
		}

		/// <summary>
		/// LoadByKey filters on this value, and LoadDefaultSetup accepts a blank-meter-type row as
		/// the default only when this is above 1.
		/// </summary>
		public int ReadingReviewSUKey { get; set; }
		/// <summary>
		/// The CodeValue itself cannot be replaced, so the meter type is changed through
		/// MeterType.Code, as CheckDefaultSetup and CreateClonedReviewSetup do.
		/// </summary>
		public CodeValue MeterType { get; } = new CodeValue();

		/// <summary>
		/// ValidateUsageExceptionLevels requires Highest &gt; Higher &gt; High &gt; Normal &gt; Low
		/// &gt; Lower &gt; Lowest &gt; 0; the default setup's 300, 200, 150, 100, 50, 25, 10 meet
		/// every step.
		/// </summary>
		public int HighestUsage { get; set; }
		public int HigherUsage { get; set; }
		public int HighUsage { get; set; }
		public int NormalUsage { get; set; }
		public int LowUsage { get; set; }
		public int LowerUsage { get; set; }
		public int LowestUsage { get; set; }

		/// <summary>
		/// Colour strings, empty on a new instance; the default setup fills them with hex values of
		/// the form "#RRGGBB".
		/// </summary>
		public string High1Background { get; set; } = NullDefault.StringDefault;
		public string High2Background { get; set; } = NullDefault.StringDefault;
		public string High3Background { get; set; } = NullDefault.StringDefault;
		public string Low1Background { get; set; } = NullDefault.StringDefault;
		public string Low2Background { get; set; } = NullDefault.StringDefault;
		public string Low3Background { get; set; } = NullDefault.StringDefault;
		public string High1Text { get; set; } = NullDefault.StringDefault;
		public string High2Text { get; set; } = NullDefault.StringDefault;
		public string High3Text { get; set; } = NullDefault.StringDefault;
		public string Low1Text { get; set; } = NullDefault.StringDefault;
		public string Low2Text { get; set; } = NullDefault.StringDefault;
		public string Low3Text { get; set; } = NullDefault.StringDefault;
		public string EstimatedBackground { get; set; } = NullDefault.StringDefault;
		public string EstimatedText { get; set; } = NullDefault.StringDefault;
		public string NegativeUsageBackground { get; set; } = NullDefault.StringDefault;
		public string NegativeUsageText { get; set; } = NullDefault.StringDefault;
		public string NoAccountBackground { get; set; } = NullDefault.StringDefault;
		public string NoAccountText { get; set; } = NullDefault.StringDefault;
		public string ZeroUsageBackground { get; set; } = NullDefault.StringDefault;
		public string ZeroUsageText { get; set; } = NullDefault.StringDefault;
		public string NoReadingBackground { get; set; } = NullDefault.StringDefault;

		public string Comments { get; set; } = NullDefault.StringDefault;
		public int DaysBackForCurrentReading { get; set; }
		public CodeValue CancelRereadResolutionCode { get; } = new CodeValue();
		public ServiceRequestType RereadRequestType { get; } = new ServiceRequestType();
		public IEventHandler UponCycleReadApproval { get; } = new Welririx.Core.EventHandler();
		public IEventHandler UponAdditionalReadApproval { get; } = new Welririx.Core.EventHandler();
		public bool MarkRereadAsCycle { get; set; }

		/// <summary>
		/// Default action and process of each exception; ddDefaultActionN and ddProcessN of the
		/// pane are bound in this order.
		/// </summary>
		public string NoReadingDefaultAction { get; set; } = NullDefault.StringDefault;
		public string NoAccountDefaultAction { get; set; } = NullDefault.StringDefault;
		public string ZeroUsageDefaultAction { get; set; } = NullDefault.StringDefault;
		public string NegativeUsageDefaultAction { get; set; } = NullDefault.StringDefault;
		public string Hi1DefaultAction { get; set; } = NullDefault.StringDefault;
		public string High2DefaultAction { get; set; } = NullDefault.StringDefault;
		public string High3DefaultAction { get; set; } = NullDefault.StringDefault;
		public string Low1DefaultAction { get; set; } = NullDefault.StringDefault;
		public string Low2DefaultAction { get; set; } = NullDefault.StringDefault;
		public string Low3DefaultAction { get; set; } = NullDefault.StringDefault;
		/// <summary>
		/// A new instance leaves all ten at None, the enum's zero value; CheckDefaultSetup sets
		/// every one to Exceptions.
		/// </summary>
		public ReadingReviewProcess NoReadingProcess { get; set; }
		public ReadingReviewProcess NoAccountProcess { get; set; }
		public ReadingReviewProcess ZeroUsageProcess { get; set; }
		public ReadingReviewProcess NegativeUsageProcess { get; set; }
		public ReadingReviewProcess High1Process { get; set; }
		public ReadingReviewProcess High2Process { get; set; }
		public ReadingReviewProcess High3Process { get; set; }
		public ReadingReviewProcess Low1Process { get; set; }
		public ReadingReviewProcess Low2Process { get; set; }
		public ReadingReviewProcess Low3Process { get; set; }

		/// <summary>
		/// Builds a single equality filter on ReadingReviewSUKey and hands it to Load, so the key
		/// must be set before the call.
		/// </summary>
		public Result LoadByKey()
		{
			DBOperativeCollection l_objOperatives = new DBOperativeCollection();
			l_objOperatives.Add(new IDOperativeByCommonID("MeterManagement.Water", "ReadingReviewSetup.ReadingReviewSUKey", ComparisonOperator.EqualTo, ReadingReviewSUKey));
			return Load(l_objOperatives);
		}

		public Result Load(DBOperativeCollection p_Operatives)
		{
			return Database.LoadFirst(this, p_Operatives);
		}

		/// <summary>
		/// Loads the stored setup with a blank meter type and a key above 1.
		/// </summary>
		public Result LoadDefaultSetup()
		{
			// A null filter and null order read every stored setup, and the first qualifying row
			// in the order Select returns them wins. The Trim makes a code of " ", as
			// CheckDefaultSetup writes, count as blank.
			foreach (ReadingReviewSetup l_objSetup in Database.Select(typeof(ReadingReviewSetup), null, null))
			{
				if (l_objSetup.MeterType.Code.Trim().Length == 0 && l_objSetup.ReadingReviewSUKey > 1)
				{
					// Copies the found row into this instance, so the caller's object holds the
					// default afterwards.
					Database.Copy(l_objSetup, this);
					return Result.Success;
				}
			}
			// Reached when no row qualifies; CheckDefaultSetup reads this result through
			// IsNoDataFound to decide whether to insert.
			return Database.Found(0);
		}

		/// <summary>
		/// Stores the default setup when it is missing, with levels that pass the level rules.
		/// </summary>
		public Result CheckDefaultSetup()
		{
			Result l_reTemp = Result.Success;
			// Probes with a throwaway instance, because LoadDefaultSetup copies the found row over
			// whatever object it runs on. Only a no-data-found result leads to an insert.
			if (new ReadingReviewSetup().LoadDefaultSetup().IsNoDataFound)
			{
				ReadingReviewSetup l_objDefault	= new ReadingReviewSetup();
				// A single space, not an empty string; it still reads as blank after the Trim in
				// LoadDefaultSetup, which finds this row again once the database has given it a
				// key above 1.
				l_objDefault.MeterType.Code		= " ";
				l_objDefault.HighestUsage		= 300;
				l_objDefault.HigherUsage		= 200;
				l_objDefault.HighUsage			= 150;
				l_objDefault.NormalUsage		= 100;
				l_objDefault.LowUsage			= 50;
				l_objDefault.LowerUsage			= 25;
				l_objDefault.LowestUsage		= 10;
				l_objDefault.High3Background	= "#FF0000";
				l_objDefault.High2Background	= "#FF8000";
				l_objDefault.High1Background	= "#FFFF00";
				l_objDefault.Low1Background		= "#80FFFF";
				l_objDefault.Low2Background		= "#0080FF";
				l_objDefault.Low3Background		= "#0000FF";
				l_objDefault.High3Text			= "#FFFFFF";
				l_objDefault.High2Text			= "#000000";
				l_objDefault.High1Text			= "#000000";
				l_objDefault.Low1Text			= "#000000";
				l_objDefault.Low2Text			= "#FFFFFF";
				l_objDefault.Low3Text			= "#FFFFFF";
				l_objDefault.EstimatedBackground	= "#C0C0C0";
				l_objDefault.EstimatedText			= "#000000";
				l_objDefault.NegativeUsageBackground	= "#FF00FF";
				l_objDefault.NegativeUsageText		= "#FFFFFF";
				l_objDefault.NoAccountBackground	= "#808080";
				l_objDefault.NoAccountText			= "#FFFFFF";
				l_objDefault.ZeroUsageBackground	= "#00FF00";
				l_objDefault.ZeroUsageText			= "#000000";
				l_objDefault.NoReadingBackground	= "#FFC0C0";
				// The property list comes from this object's type and the values are written to
				// l_objDefault. Properties are picked by name and type: the ten whose names end in
				// "DefaultAction" get "ACCEPT" and the ten of type ReadingReviewProcess get
				// Exceptions, so a new action property is covered only if its name keeps that
				// ending.
				foreach (PropertyInfo l_objProperty in GetType().GetProperties())
				{
					if (l_objProperty.Name.EndsWith("DefaultAction"))
						l_objProperty.SetValue(l_objDefault, "ACCEPT");
					else if (l_objProperty.PropertyType == typeof(ReadingReviewProcess))
						l_objProperty.SetValue(l_objDefault, ReadingReviewProcess.Exceptions);
				}
				// When a default already exists this line is skipped and l_reTemp stays
				// Result.Success.
				l_reTemp = l_reTemp + l_objDefault.CreateReadingReviewSetup();
			}
			return l_reTemp;
		}

		/// <summary>
		/// Each level must lie strictly between its neighbours, and the lowest above zero; the
		/// first rule broken gives its code.
		/// </summary>
		public Result ValidateUsageExceptionLevels()
		{
			// The checks run top-down and stop at the first failure. With levels 300, 200, 150,
			// 100, 100, 25, 10 the Low check returns LowNotBelowNormal. With Lower 25 and Lowest 0
			// the ordering checks pass and ZeroLowestUsage is returned; with Lower 0 and Lowest 0,
			// LowerNotAboveLowest comes first.
			if (HighestUsage <= HigherUsage)
				return Error(ResultCodes.HighestNotAboveHigher, "Highest usage must be above higher usage.");
			if (HigherUsage <= HighUsage)
				return Error(ResultCodes.HigherNotAboveHigh, "Higher usage must be above high usage.");
			if (HighUsage <= NormalUsage)
				return Error(ResultCodes.HighNotAboveNormal, "High usage must be above normal usage.");
			if (LowUsage >= NormalUsage)
				return Error(ResultCodes.LowNotBelowNormal, "Low usage must be below normal usage.");
			if (LowUsage <= LowerUsage)
				return Error(ResultCodes.LowNotAboveLower, "Low usage must be above lower usage.");
			if (LowerUsage <= LowestUsage)
				return Error(ResultCodes.LowerNotAboveLowest, "Lower usage must be above lowest usage.");
			// The sign checks come last, so they only apply once the whole ordering holds.
			if (LowestUsage < 0)
				return Error(ResultCodes.NegativeLowestUsage, "Lowest usage must not be negative.");
			if (LowestUsage == 0)
				return Error(ResultCodes.ZeroLowestUsage, "Lowest usage must not be zero.");
			return Result.Success;
		}

		/// <summary>
		/// The meter type must not be blank, and no stored setup may have it.
		/// </summary>
		public Result ValidateMeterType()
		{
			// The trimmed code is used for both the blank test and the lookup, so " W1 " is
			// searched for as "W1".
			string l_sMeterType = MeterType.Code.Trim();
			if (l_sMeterType.Length == 0)
				return Error(ResultCodes.MeterTypeBlank, "Meter type is blank.");
			DBOperativeCollection l_objOperatives = new DBOperativeCollection();
			l_objOperatives.Add(new IDOperativeByCommonID("MeterManagement.Water", "ReadingReviewSetup.MeterType.Code", ComparisonOperator.EqualTo, l_sMeterType));
			// Any stored row with the code fails, including the row this object was loaded from,
			// so the rule fits a setup not yet stored.
			if (Database.Select(typeof(ReadingReviewSetup), l_objOperatives, null).Count > 0)
				return Error(ResultCodes.SetupForMeterTypeAlreadyExists, "A setup for meter type " + l_sMeterType + " already exists.");
			return Result.Success;
		}

		/// <summary>
		/// Stores this setup as a new row; ReadingReviewSUKey becomes its key.
		/// </summary>
		public Result CreateReadingReviewSetup()
		{
			// Whatever Insert reports is not passed on; the method returns Success once Insert
			// returns.
			Database.Insert(this);
			return Result.Success;
		}

		public Result ModifyReadingReviewSetup()
		{
			return Database.Update(this);
		}

		/// <summary>
		/// Deletes by the key argument, not by this object's ReadingReviewSUKey, and leaves this
		/// instance's fields unchanged.
		/// </summary>
		public Result DeleteReadingReviewSetup(int p_SetupKey)
		{
			return Database.Delete(typeof(ReadingReviewSetup), p_SetupKey);
		}

		/// <summary>
		/// Stores a copy of this setup, with the meter type given, under a new key.
		/// </summary>
		public Result CreateClonedReviewSetup(string p_sMeterType)
		{
			// The copy goes into a fresh instance and only the clone's code is changed, so this
			// setup is left as it was. No meter type check runs here, so a code already stored is
			// not caught.
			ReadingReviewSetup l_objClone	= (ReadingReviewSetup)Database.Copy(this, new ReadingReviewSetup());
			l_objClone.MeterType.Code		= p_sMeterType;
			return l_objClone.CreateReadingReviewSetup();
		}

		public Result Clear()
		{
			// Copying a new instance over this one resets the fields Copy carries to their
			// starting values: empty strings, zero levels and None processes.
			Database.Copy(new ReadingReviewSetup(), this);
			return Result.Success;
		}

		private Result Error(long p_Code, string p_sMessage)
		{
			// This setup becomes the Source of the Error result, and the message text is passed as
			// given.
			return new Result(this, p_Code, ResultSeverity.Error, p_sMessage);
		}
	}
}
