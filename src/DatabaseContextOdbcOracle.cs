/*
 * Adapts the ODBC database context to Oracle: schema names come from all_users and the session
 * user, catalog arguments are dropped before table, view and index listing goes to the base class,
 * and column metadata is read from Oracle's dictionary views. GetTableColumnList runs two queries
 * in turn on the same connection, first the columns in column_id order and then the primary key
 * columns, which it marks through a dictionary keyed by column name. The cached _currentSchemaName
 * decides whether the user_ or all_ views are queried, so it should hold the value
 * GetCurrentSchema last stored.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using Microsoft.VisualBasic.FileIO;
using System.Text;


namespace Oratorio
{
	/// <summary>
	/// DatabaseContext を保持するクラス(Oracle ODBC 接続用)
	/// </summary>
	public class DatabaseContextOdbcOracle : DatabaseContextOdbc
	{
		public DatabaseContextOdbcOracle(OdbcConnection connection)
			: base(connection)
		{
			_productType = DatabaseContextCommon.ProductTypes.Oracle;
			// Copies whatever schema name the base constructor left in _currentSchemaName into the
			// catalog name; the listing overrides below pass null for the catalog anyway.
			_currentCatalogName = _currentSchemaName;
		}
		
		/// <summary>
		/// Returns every user name visible in all_users, sorted by name; with no rows the result is
		/// an empty array.
		/// </summary>
		public override string[] GetSchemaList()
		{
			string command = "SELECT username FROM all_users ORDER BY username";
			List<string> list = new List<string>();
			
			using (DbDataReader r = CreateCommand(command).ExecuteReader())
			{
				while (r.Read())
				{
					list.Add(r.GetString(0));
				}
			}
			
			return list.ToArray();
		}
		
		/// <summary>
		/// Reads the session user, caches it in _currentSchemaName and returns it;
		/// GetTableColumnList compares the requested schema against this cached value.
		/// </summary>
		public override string GetCurrentSchema()
		{
			string command = "SELECT USER FROM DUAL";
			
			using (DbDataReader r = CreateCommand(command).ExecuteReader())
			{
				// No row from DUAL is reported as NotSupportedException rather than returning a
				// stale name.
				if (!r.Read()) throw new NotSupportedException();
				_currentSchemaName = r.GetString(0);
			}
			
			return _currentSchemaName;
		}
		
		public override string[] GetTableList(string catalog, string schema)
		{
			// Oracle はカタログが使われない
			return base.GetTableList(null, schema);
		}
		
		public override string[] GetViewList(string catalog, string schema)
		{
			// Oracle はカタログが使われない
			return base.GetViewList(null, schema);
		}

		public override DatabaseObjectIndex[] GetIndexList(string catalog, string schema, string tableName)
		{
			// Oracle はカタログが使われない
			return base.GetIndexList(null, schema, tableName);
		}

		public override void GetTableColumnList(string catalog, string schema, string tableName, List<DatabaseColumn> list)
		{
			if (tableName == null) throw new ArgumentNullException("tableName");
			
			// A null schema or one equal to the cached name uses the user_ views with only the
			// table name bound; any other schema uses the all_ views with owner bound as well.
			bool isCurrentSchema = (schema == null || schema == _currentSchemaName);
			
			try
			{
				string command =
					"	SELECT " +
					"		NULL, " +
					"		NULL, " +
					"		table_name, " +
					"		column_name, " +
					"		NULL, " +
					"		data_type type_name, " +
					"		data_length column_size, " +
					"		NULL, " +
					"		data_scale decimal_digits, " +
					"		data_precision num_prec_radix, " +
					"		nullable, " +
					"		NULL, " +
					"		data_default" +
					"	FROM " +
					"		user_tab_columns " +
					"	WHERE " +
					"		table_name = ?" +
					"	ORDER BY column_id ";
					
				if (!isCurrentSchema)
				{
					command =
					"	SELECT " +
					"		NULL, " +
					"		NULL, " +
					"		table_name, " +
					"		column_name, " +
					"		NULL, " +
					"		data_type type_name, " +
					"		data_length column_size, " +
					"		NULL, " +
					"		data_scale decimal_digits, " +
					"		data_precision num_prec_radix, " +
					"		nullable, " +
					"		NULL, " +
					"		data_default" +
					"	FROM " +
					"		all_tab_columns " +
					"	WHERE " +
					"		owner = ?" +
					"		AND table_name = ?" +
					"	ORDER BY column_id ";
				}
				
				using DbCommand cmd = CreateCommand(command);
				
				// ODBC binds ? markers by position, so owner must be added before the table name
				// to match the order in the all_ query.
				if (!isCurrentSchema)
				{
					cmd.Parameters.Add(CreateParameter(null, schema));
				}
				cmd.Parameters.Add(CreateParameter(null, tableName));
				
				using DbDataReader r = cmd.ExecuteReader();
				
				// Maps each column name to the object already added to list, so the key query can
				// set IsKey on it.
				Dictionary<string, DatabaseColumn> dict = new Dictionary<string, DatabaseColumn>();
				 
				int index = 0;
				while (r.Read())
				{
					// 1. m 格納先用オブジェクト
					DatabaseColumn c = new DatabaseColumn();
					
					// 2. 序数位置
					c.Index = index++;
					
					// 4. カラム名
					c.ColumnName = r.GetString(3);
					
					// 6. データ型名
					c.TypeName = r.GetString(5);
					
					// 1. データ型名 + サイズ
					c.TypeAndSize = c.TypeName;
					
					// Any type name containing CHAR, such as VARCHAR2 or NCHAR, gets data_length
					// appended, e.g. VARCHAR2 with length 20 becomes VARCHAR2(20).
					if (c.TypeName.IndexOf("CHAR") >= 0)
					{
						c.TypeAndSize += "(" + r.GetString(6) + ")";
					}
					else if (c.TypeName.IndexOf("NUMBER") >= 0)
					{
						// 9. 小数点以下桁数
						string numScale = "";
						if (!r.IsDBNull(8))
						{
							numScale = r.GetDouble(8).ToString();
						}
						
						// 10. 基数
						string numPrecRadix = "";
						if (!r.IsDBNull(9))
						{
							numPrecRadix = r.GetDouble(9).ToString();
						}
						
						// Precision 10 with scale 2 gives NUMBER(10, 2), precision 10 with scale 0
						// or null gives NUMBER(10), precision 22 with scale 0 stays plain NUMBER,
						// and a null precision adds no suffix.
						if (numPrecRadix.Length > 0)
						{
							if (numPrecRadix != "22" || numScale != "0")
							{
								if (numScale != "" && numScale != "0")
								{
									numScale = ", " + numScale;
								}
								else
								{
									numScale = "";
								}
								c.TypeAndSize += "(" + numPrecRadix + numScale + ")";
							}
						}
					}
					
					// 11. NULL を許可  YES / NO
					string isNullable = r.GetString(10);
					// Anything other than Y counts as not nullable.
					c.IsNullable = (isNullable == "Y");
					
					// プライマリキー情報はここでは取れない
					
					list.Add(c);
					dict.Add(c.ColumnName, c);
				}
				// Closed before the key query runs on the same connection.
				r.Close();
				
					
				string command2 =
					"	SELECT ucc.column_name " +
					"	FROM " +
					"		user_constraints ucs, " +
					"		user_cons_columns ucc " +
					"	WHERE " +
					"	ucs.table_name = ? " +
					"	AND ucs.constraint_type = 'P' " +
					"	AND ucc.table_name = ucs.table_name " +
					"	AND ucc.constraint_name = ucs.constraint_name " +
					"	ORDER BY ucc.position ";
					
				if (!isCurrentSchema)
				{
					command2 =
						"	SELECT ucc.column_name " +
						"	FROM " +
						"		all_constraints ucs, " +
						"		all_cons_columns ucc " +
						"	WHERE " +
						"	ucs.owner = ? " +
						"	AND ucs.table_name = ? " +
						"	AND ucs.constraint_type = 'P' " +
						"	AND ucc.owner = ucs.owner " +
						"	AND ucc.table_name = ucs.table_name " +
						"	AND ucc.constraint_name = ucs.constraint_name " +
						"	ORDER BY ucc.position ";
				}
				
				using DbCommand cmd2 = CreateCommand(command2);
				
				if (!isCurrentSchema)
				{
					cmd2.Parameters.Add(CreateParameter(null, schema));
				}
				cmd2.Parameters.Add(CreateParameter(null, tableName));
				
				using DbDataReader r2 = cmd2.ExecuteReader();
				
				// Key columns arrive in constraint position order; each one sets IsKey on the
				// matching entry of list.
				while (r2.Read())
				{
					string columnName = r2.GetString(0);
					dict[columnName].IsKey = true;
				}
			}
			catch (DbException ex)
			{
				// Only database errors are wrapped; the ArgumentNullException for tableName is
				// thrown before the try.
				throw new DatabaseContextException("列情報の取得に失敗しました。", ex);
			}
		}
	}
}
