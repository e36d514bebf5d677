// Stand-in for the Oracle client (the Oracle server can't be had): hands each statement on to SQLite
// (Mono.Data.Sqlite), with :NAME parameters, after rewriting the two Oracle forms that the given SQL uses:
// NVL( into IFNULL( and the (+) outer-join marks into LEFT JOIN ... ON. Nothing else.
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace Oracle.ManagedDataAccess.Client
{
	public class OracleConnection
	{
		internal SqliteConnection Cn;
		/// <summary>
		/// The Data Source is opened as a SQLite database file, not as an Oracle service as the
		/// Oracle client does.
		/// </summary>
		public OracleConnection(string connectionString) { Cn = new SqliteConnection(connectionString); }
		public void Open() { Cn.Open(); }
		public OracleTransaction BeginTransaction() { return new OracleTransaction { Tr = Cn.BeginTransaction() }; }
	}

	public class OracleTransaction
	{
		internal SqliteTransaction Tr;
		public void Commit() { Tr.Commit(); }
		public void Rollback() { Tr.Rollback(); }
	}

	public class OracleCommand
	{
		internal SqliteCommand Cmd;
		public Dictionary<string, object> Parameters = new Dictionary<string, object>();

		public OracleCommand(string sql, OracleConnection cn) { Cmd = new SqliteCommand(Rewrite(sql), cn.Cn); }
		public int ExecuteNonQuery() { return Bind().ExecuteNonQuery(); }
		public object ExecuteScalar() { return Bind().ExecuteScalar(); }

		internal SqliteCommand Bind()
		{
			Cmd.Parameters.Clear();
			// Each parameter is bound by name with a colon prefix whatever its order, while
			// OracleCommand binds by position unless BindByName is set.
			foreach (var p in Parameters) { Cmd.Parameters.Add(new SqliteParameter(":" + p.Key.TrimStart(':'), p.Value)); }
			return Cmd;
		}

		internal static string Rewrite(string sql)
		{
			sql = Regex.Replace(sql, @"\bNVL\s*\(", "IFNULL(", RegexOptions.IgnoreCase);
			Match m = Regex.Match(sql, @"^(.*?\bFROM\s)(.*?)(\sWHERE\s)(.*?)(\sORDER\s+BY\s.*)?$", RegexOptions.Singleline | RegexOptions.IgnoreCase);
			if (!sql.Contains("(+)") || !m.Success) { return sql; }
			// 外部結合の (+) が付いた別名ごとに、その条件を LEFT JOIN の ON へ移す
			var lstOn = new Dictionary<string, List<string>>();
			var lstWhere = new List<string>();
			foreach (string strCond in Regex.Split(m.Groups[4].Value, @"\s+AND\s+(?![^(]*\))", RegexOptions.IgnoreCase))
			{
				Match o = Regex.Match(strCond, @"(\w+)\.\w+\s*\(\+\)");
				if (!o.Success) { lstWhere.Add(strCond); continue; }
				if (!lstOn.ContainsKey(o.Groups[1].Value)) { lstOn[o.Groups[1].Value] = new List<string>(); }
				lstOn[o.Groups[1].Value].Add(strCond.Replace("(+)", ""));
			}
			var lstTables = m.Groups[2].Value.Split(',').Select(t => t.Trim()).ToList();
			string strFrom = string.Join(", ", lstTables.Where(t => !lstOn.ContainsKey(t.Split(' ').Last())));
			foreach (string t in lstTables.Where(t => lstOn.ContainsKey(t.Split(' ').Last())))
			{
				strFrom += " LEFT JOIN " + t + " ON " + string.Join(" AND ", lstOn[t.Split(' ').Last()]);
			}
			return m.Groups[1].Value + strFrom + (lstWhere.Count > 0 ? m.Groups[3].Value + string.Join(" AND ", lstWhere) : "") + m.Groups[5].Value;
		}
	}

	public class OracleDataAdapter
	{
		OracleCommand mCmd;
		public OracleDataAdapter(OracleCommand cmd) { mCmd = cmd; }
		public int Fill(DataTable dtb) { return new SqliteDataAdapter(mCmd.Bind()).Fill(dtb); }
	}
}
