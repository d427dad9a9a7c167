using System.Collections.Generic;
using System.Configuration;
using System.Data;
using Npgsql;

namespace Cylaza.Sysatro.CAS.Core
{
	/// <summary>
	/// The WHERE clause of a query: conditions "field op value", each value a parameter, each joined to
	/// the next by its conjunction (AND/OR, empty for the last).
	/// </summary>
	public class Criteria
	{
		private readonly List<string> lstConditions = new List<string>();
		private readonly List<object> lstValues = new List<object>();

		public void Clear()
		{
			lstConditions.Clear();
			lstValues.Clear();
		}

		public void Add(string Field, string Operator, object Value, string Conjunction)
		{
			lstConditions.Add(Field + " " + Operator + " @p" + lstValues.Count + " " + Conjunction);
			lstValues.Add(Value ?? System.DBNull.Value);
		}

		/// <summary>
		/// Runs the select with this WHERE clause on the CAS database and returns its rows.
		/// </summary>
		internal DataTable Select(string SelectSql)
		{
			DataTable dtResult = new DataTable();
			using (NpgsqlConnection objConnection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["CAS"].ConnectionString))
			using (NpgsqlCommand objCommand = new NpgsqlCommand(SelectSql, objConnection))
			{
				if (lstConditions.Count > 0)
					objCommand.CommandText += " WHERE " + string.Join(" ", lstConditions);
				for (int i = 0; i < lstValues.Count; i++)
					objCommand.Parameters.AddWithValue("p" + i, lstValues[i]);
				objConnection.Open();
				using (NpgsqlDataReader objReader = objCommand.ExecuteReader())
					dtResult.Load(objReader);
			}
			return dtResult;
		}
	}
}
