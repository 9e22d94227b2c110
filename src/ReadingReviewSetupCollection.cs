/*
 * Keeps an in-memory list of the stored reading review setups. SetOrderBy only records a property
 * and direction, which the next Load passes to Database.Select, so it must come before Load to
 * take effect. Load empties the list, copies each row into a new ReadingReviewSetup and returns
 * Database.Found with the count, and enumeration walks that list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;

namespace Welririx.MeterManagement.Water
{
	public interface IReadingReviewSetupCollection : IComponent, IEnumerable
	{
		Result SetOrderBy(string p_sProperty, OrderByDirection p_Direction);
		Result Load();
		Result Clear();
	}

	/// <summary>
	/// The stored reading review setups, in the order set by SetOrderBy.
	/// </summary>
	public class ReadingReviewSetupCollection : IReadingReviewSetupCollection
	{
		private readonly List<IReadingReviewSetup> m_Setups = new List<IReadingReviewSetup>();
		/// <summary>
		/// Null until SetOrderBy is called, and passed to Select as it is.
		/// </summary>
		private string m_OrderBy;
		private OrderByDirection m_Direction;

		public Result SetOrderBy(string p_sProperty, OrderByDirection p_Direction)
		{
			m_OrderBy	= p_sProperty;
			m_Direction	= p_Direction;
			return Result.Success;
		}

		public Result Load()
		{
			m_Setups.Clear();
			foreach (object l_objRow in Database.Select(typeof(ReadingReviewSetup), null, m_OrderBy, m_Direction))
			{
				m_Setups.Add((IReadingReviewSetup)Database.Copy(l_objRow, new ReadingReviewSetup()));
			}
			return Database.Found(m_Setups.Count);
		}

		public Result Clear()
		{
			m_Setups.Clear();
			return Result.Success;
		}

		public IEnumerator GetEnumerator()
		{
			return m_Setups.GetEnumerator();
		}
	}
}
