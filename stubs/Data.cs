// STAND-IN: the framework's data layer and, behind it, the product's database server: an in-memory
// database kept for the life of the process and seeded from SeedData.txt; not the framework.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Welririx.Core.Data.Paging;

namespace Welririx.Core.Data
{
	public enum ComparisonOperator
	{
		EqualTo
	}

	/// <summary>
	/// A filter on a component property, named by its common id ("Component.Property.Path").
	/// </summary>
	public class IDOperativeByCommonID
	{
		public readonly string Module;
		public readonly string CommonID;
		public readonly ComparisonOperator Operator;
		public readonly object Value;

		public IDOperativeByCommonID(string p_Module, string p_CommonID, ComparisonOperator p_Operator, object p_Value)
		{
			Module		= p_Module;
			CommonID	= p_CommonID;
			Operator	= p_Operator;
			Value		= p_Value;
		}

		internal bool Matches(object p_Row)
		{
			string l_sPath = CommonID.Substring(CommonID.IndexOf('.') + 1);
			return Converter.CastToString(Reflect.Get(p_Row, l_sPath)) == Converter.CastToString(Value);
		}
	}

	public class DBOperativeCollection : List<IDOperativeByCommonID>
	{
	}

	/// <summary>
	/// One table a component type; a row is a copy of a component's values, nested objects
	/// included. The key is the type's first property named ...Key; key 1 is the empty "none" row
	/// and new rows get keys from 2 up.
	/// </summary>
	public static class Database
	{
		private static readonly Dictionary<Type, SortedDictionary<int, object>> m_Tables = new Dictionary<Type, SortedDictionary<int, object>>();

		static Database()
		{
			using (StreamReader l_objReader = new StreamReader(typeof(Database).Assembly.GetManifestResourceStream("SeedData.txt")))
			{
				string l_sLine;
				while ((l_sLine = l_objReader.ReadLine()) != null)
				{
					string[] l_arrFields = l_sLine.Split('|');
					if (l_sLine.Trim().Length == 0 || l_sLine.StartsWith("#"))
						continue;
					object l_objRow = Activator.CreateInstance(Reflect.FindType(l_arrFields[0]));
					for (int i = 1; i < l_arrFields.Length; i++)
					{
						int l_iEquals = l_arrFields[i].IndexOf('=');
						Reflect.Set(l_objRow, l_arrFields[i].Substring(0, l_iEquals), l_arrFields[i].Substring(l_iEquals + 1));
					}
					Table(l_objRow.GetType())[KeyOf(l_objRow)] = l_objRow;
				}
			}
		}

		private static PropertyInfo KeyProperty(Type p_Type)
		{
			return p_Type.GetProperties().First(p => p.Name.EndsWith("Key"));
		}

		private static int KeyOf(object p_Row)
		{
			return (int)KeyProperty(p_Row.GetType()).GetValue(p_Row);
		}

		private static SortedDictionary<int, object> Table(Type p_Type)
		{
			SortedDictionary<int, object> l_objTable;
			if (!m_Tables.TryGetValue(p_Type, out l_objTable))
			{
				object l_objNone = Activator.CreateInstance(p_Type);
				KeyProperty(p_Type).SetValue(l_objNone, 1);
				l_objTable = new SortedDictionary<int, object>();
				l_objTable[1] = l_objNone;
				m_Tables[p_Type] = l_objTable;
			}
			return l_objTable;
		}

		/// <summary>
		/// The stored rows that match every operative, ordered by the property path given.
		/// </summary>
		public static List<object> Select(Type p_Type, DBOperativeCollection p_Operatives, string p_OrderBy, OrderByDirection p_Direction = OrderByDirection.Ascending)
		{
			IEnumerable<object> l_objRows = Table(p_Type).Values.Where(r => p_Operatives == null || p_Operatives.All(o => o.Matches(r)));
			if (p_OrderBy != null)
			{
				Func<object, string> l_objKey = r => Converter.CastToString(Reflect.Get(r, p_OrderBy));
				l_objRows = p_Direction == OrderByDirection.Ascending
					? l_objRows.OrderBy(l_objKey, StringComparer.OrdinalIgnoreCase)
					: l_objRows.OrderByDescending(l_objKey, StringComparer.OrdinalIgnoreCase);
			}
			return l_objRows.ToList();
		}

		/// <summary>
		/// Copies the first matching row into the target; no row is a success with no data found.
		/// </summary>
		public static Result LoadFirst(object p_Target, DBOperativeCollection p_Operatives)
		{
			List<object> l_objRows = Select(p_Target.GetType(), p_Operatives, null);
			if (l_objRows.Count > 0)
				Copy(l_objRows[0], p_Target);
			return Found(l_objRows.Count);
		}

		public static Result Found(int p_Count)
		{
			return p_Count > 0 ? Result.Success : new Result(null, 0, ResultSeverity.NoDataFound, "No data found.");
		}

		/// <summary>
		/// Stores a copy of the row under a new key, which is also set on the row.
		/// </summary>
		public static int Insert(object p_Row)
		{
			SortedDictionary<int, object> l_objTable = Table(p_Row.GetType());
			int l_iKey = Math.Max(l_objTable.Keys.Max(), 1) + 1;
			KeyProperty(p_Row.GetType()).SetValue(p_Row, l_iKey);
			l_objTable[l_iKey] = Copy(p_Row, Activator.CreateInstance(p_Row.GetType()));
			return l_iKey;
		}

		public static Result Update(object p_Row)
		{
			SortedDictionary<int, object> l_objTable = Table(p_Row.GetType());
			int l_iKey = KeyOf(p_Row);
			if (!l_objTable.ContainsKey(l_iKey))
				return Found(0);
			l_objTable[l_iKey] = Copy(p_Row, Activator.CreateInstance(p_Row.GetType()));
			return Result.Success;
		}

		public static Result Delete(Type p_Type, int p_Key)
		{
			return Found(Table(p_Type).Remove(p_Key) ? 1 : 0);
		}

		/// <summary>
		/// Copies every public property value, nested objects included, and returns the target.
		/// </summary>
		public static object Copy(object p_From, object p_To)
		{
			foreach (PropertyInfo l_objProperty in p_From.GetType().GetProperties())
			{
				if (l_objProperty.GetIndexParameters().Length > 0)
					continue;
				object l_objValue = l_objProperty.GetValue(p_From);
				if (l_objValue == null || l_objValue is string || l_objProperty.PropertyType.IsValueType)
				{
					if (l_objProperty.CanWrite)
						l_objProperty.SetValue(p_To, l_objValue);
					continue;
				}
				object l_objNested = l_objProperty.GetValue(p_To);
				if (l_objNested == null)
				{
					l_objNested = Activator.CreateInstance(l_objValue.GetType());
					l_objProperty.SetValue(p_To, l_objNested);
				}
				Copy(l_objValue, l_objNested);
			}
			return p_To;
		}
	}

	/// <summary>
	/// Reflection helpers shared by the database and the web host: types by full name, and values
	/// read and written along a property path such as "MeterType.Code".
	/// </summary>
	internal static class Reflect
	{
		public static Type FindType(string p_sName)
		{
			return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(p_sName)).FirstOrDefault(t => t != null);
		}

		public static object Get(object p_Object, string p_sPath)
		{
			foreach (string l_sName in p_sPath.Split('.'))
			{
				PropertyInfo l_objProperty = p_Object == null ? null : p_Object.GetType().GetProperty(l_sName);
				p_Object = l_objProperty == null ? null : l_objProperty.GetValue(p_Object);
			}
			return p_Object;
		}

		public static void Set(object p_Object, string p_sPath, object p_Value)
		{
			int l_iDot = p_sPath.LastIndexOf('.');
			object l_objOwner = l_iDot < 0 ? p_Object : Get(p_Object, p_sPath.Substring(0, l_iDot));
			PropertyInfo l_objProperty = l_objOwner == null ? null : l_objOwner.GetType().GetProperty(p_sPath.Substring(l_iDot + 1));
			if (l_objProperty != null && l_objProperty.CanWrite)
				l_objProperty.SetValue(l_objOwner, ChangeType(p_Value, l_objProperty.PropertyType));
		}

		public static object ChangeType(object p_Value, Type p_Type)
		{
			if (p_Value != null && p_Type.IsInstanceOfType(p_Value))
				return p_Value;
			string l_sValue = Converter.CastToString(p_Value);
			if (p_Type == typeof(int))
				return Converter.CastToInt(l_sValue);
			if (p_Type == typeof(bool))
				return l_sValue.Trim().Equals("true", StringComparison.OrdinalIgnoreCase);
			if (p_Type.IsEnum)
				return Enum.IsDefined(p_Type, l_sValue) ? Enum.Parse(p_Type, l_sValue) : Activator.CreateInstance(p_Type);
			return Convert.ChangeType(l_sValue, p_Type);
		}
	}
}

namespace Welririx.Core.Data.Paging
{
	public enum OrderByDirection
	{
		Ascending,
		Descending
	}
}
