// STAND-IN: the framework's core types (results, defaults, conversions, components, the user,
// code values and formula event handlers), written from what the module calls; not the framework.
using System;
using System.Collections.Generic;
using Welririx.Core.Data;

namespace Welririx.Core
{
	public enum ResultSeverity
	{
		Information,
		NoDataFound,
		Error
	}

	/// <summary>
	/// Outcome of a call. Results are gathered with +: the first error wins, with its Code; a
	/// success carries no-data-found on.
	/// </summary>
	public class Result
	{
		public readonly object Source;
		public readonly long Code;
		public readonly ResultSeverity Severity;
		public readonly string Message;

		public Result(object p_Source, long p_Code, ResultSeverity p_Severity, string p_Message)
		{
			Source		= p_Source;
			Code		= p_Code;
			Severity	= p_Severity;
			Message		= p_Message;
		}

		public static Result Success
		{
			get { return new Result(null, 0, ResultSeverity.Information, NullDefault.StringDefault); }
		}

		public bool IsSuccess
		{
			get { return Severity != ResultSeverity.Error; }
		}

		public bool IsNoDataFound
		{
			get { return Severity == ResultSeverity.NoDataFound; }
		}

		public static Result operator +(Result p_First, Result p_Second)
		{
			if (!p_First.IsSuccess || (p_First.IsNoDataFound && p_Second.IsSuccess))
				return p_First;
			return p_Second;
		}
	}

	public static class NullDefault
	{
		public const string StringDefault = "";
		public const int IntDefault = 0;
	}

	public static class Converter
	{
		public static string CastToString(object p_Value)
		{
			return p_Value == null ? NullDefault.StringDefault : p_Value.ToString();
		}

		public static int CastToInt(object p_Value)
		{
			int l_iValue;
			if (p_Value is int)
				return (int)p_Value;
			return int.TryParse(CastToString(p_Value).Trim(), out l_iValue) ? l_iValue : NullDefault.IntDefault;
		}
	}

	/// <summary>
	/// Marks a business component that an applet keeps in its CompList.
	/// </summary>
	public interface IComponent
	{
	}

	/// <summary>
	/// The signed-in user and the functions granted to them.
	/// </summary>
	public class User
	{
		private readonly List<int> m_Functions;

		public User(IEnumerable<int> p_Functions)
		{
			m_Functions = new List<int>(p_Functions);
		}

		public bool HasAccess(int p_Function)
		{
			return m_Functions.Contains(p_Function);
		}
	}

	/// <summary>
	/// A code table value, such as a meter type.
	/// </summary>
	public class CodeValue
	{
		public string Code { get; set; } = NullDefault.StringDefault;

		public override string ToString()
		{
			return Code;
		}
	}

	public interface IEventHandler
	{
		int HandlerKey { get; set; }
		string HandlerDisplayName { get; set; }
		Result LoadByKey();
		Result Clear();
	}

	/// <summary>
	/// A formula event handler; key 1 is the empty "none" handler.
	/// </summary>
	public class EventHandler : IComponent, IEventHandler
	{
		public int HandlerKey { get; set; } = 1;
		public string HandlerDisplayName { get; set; } = NullDefault.StringDefault;

		public Result LoadByKey()
		{
			DBOperativeCollection l_objOperatives = new DBOperativeCollection();
			l_objOperatives.Add(new IDOperativeByCommonID("Core", "EventHandler.HandlerKey", ComparisonOperator.EqualTo, HandlerKey));
			return Database.LoadFirst(this, l_objOperatives);
		}

		public Result Clear()
		{
			Database.Copy(new EventHandler(), this);
			return Result.Success;
		}
	}

	public interface IEventHandlerCollection
	{
		List<IEventHandler> List { get; }
		IEventHandler this[int p_Index] { get; }
		Result Load(DBOperativeCollection p_Operatives);
	}

	public class EventHandlerCollection : IComponent, IEventHandlerCollection
	{
		public List<IEventHandler> List { get; } = new List<IEventHandler>();

		public IEventHandler this[int p_Index]
		{
			get { return List[p_Index]; }
		}

		public Result Load(DBOperativeCollection p_Operatives)
		{
			List.Clear();
			foreach (object l_objRow in Database.Select(typeof(EventHandler), p_Operatives, null))
				List.Add((IEventHandler)Database.Copy(l_objRow, new EventHandler()));
			return Database.Found(List.Count);
		}
	}
}
