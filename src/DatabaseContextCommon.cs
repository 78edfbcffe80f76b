/*
 * Wraps an open DbConnection and reads catalog metadata through DbConnection.GetSchema, turning
 * the returned DataTables into table, view, index and column lists. The constructor marks the
 * context connected, but it leaves the provider factory, script generator and product type unset
 * for a derived class to fill in. The factory-based Create methods throw NotSupportedException
 * until the factory is set. The column reader calls the virtual IsDateType and IsNumberType hooks
 * to flag column kinds. Close shuts and disposes the connection, and Dispose calls Close and then
 * drops the connection reference.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace Oratorio
{
	/// <summary>
	/// DatabaseContextの基底実装
	/// </summary>
	public class DatabaseContextCommon :DatabaseContext, IDisposable
	{
		/// <summary>
		/// 各データベースで特別な機能を有する場合に、
		/// プロダクト種別を判定する数値
		/// </summary>
		public enum ProductTypes
		{
			/// <summary>
			/// Unknown is 0 and the rest take 1 to 6 in declaration order, so reordering members
			/// changes ProductTypeNumber.
			/// </summary>
			Unknown = 0,
			Odbc,
			Oracle,
			MsSqlServer,
			Postgres,
			MySql,
			H2,
		}

		// スキーマ情報取得にODBCの定数値を使用する
		public static readonly string META_DATA_TABLE = System.Data.Odbc.OdbcMetaDataCollectionNames.Tables;
		public static readonly string META_DATA_VIEWS = System.Data.Odbc.OdbcMetaDataCollectionNames.Views;
		public static readonly string META_DATA_COLUMNS = System.Data.Odbc.OdbcMetaDataCollectionNames.Columns;
		public static readonly string META_DATA_INDEX = System.Data.Odbc.OdbcMetaDataCollectionNames.Indexes;

		protected DbConnection _connection;
		protected DbProviderFactory _factory;
		protected bool _connected;

		protected DatabaseScriptGenerator _scriptGenerator;
		protected ProductTypes _productType;
		protected string _currentSchemaName;
		protected string _currentCatalogName;

		/// <summary>
		/// スクリプトジェネレータを取得
		/// </summary>
		public DatabaseScriptGenerator ScriptGenerator { get { return _scriptGenerator; } }
		/// <summary>
		/// プロダクト種別を取得
		/// </summary>
		public ProductTypes ProductType { get { return _productType; } }
		/// <summary>
		/// プロダクト種別を数値型で取得
		/// </summary>
		public int ProductTypeNumber { get { return (int)_productType; } }

		/// <summary>
		/// 接続可能
		/// </summary>
		public bool Connected { get { return _connected; } }
		/// <summary>
		/// データベース接続情報
		/// </summary>
		public DbProviderFactory Factory { get { return _factory; } }
		/// <summary>
		/// データベース接続オブジェクト
		/// </summary>
		public DbConnection Connection { get { return _connection; } }

		/// <summary>
		/// 編集対象スキーマ名を取得(OracleではDB上のスキーマとは別に保持する)
		/// </summary>
		public virtual string CurrentSchemaName { get { return _currentSchemaName; } }
		public virtual string CurrentCatalogName { get { return _currentCatalogName; } }

		/// <summary>
		/// Only the connection is stored here; _factory stays null, so CreateDataAdapter,
		/// CreateCommand, CreateCommandBuilder and CreateParameter throw NotSupportedException
		/// until a derived class assigns it.
		/// </summary>
		protected DatabaseContextCommon(DbConnection conn)
		{
			// 設定が確定次第、Connectedフラグをオンに
			if (conn == null) throw new ArgumentNullException();
			this._connection = conn;
			_connected = true;
		}

		public virtual void Close()
		{
			if (_connection != null)
			{
				_connection.Close();
				_connection.Dispose();
			}
			// Only the schema name is reset; the catalog name keeps its value, and _connection
			// still refers to the disposed object until Dispose clears it.
			_currentSchemaName = "";
			_connected = false;
		}

		public virtual string[] GetSchemaList()
		{
			throw new NotSupportedException();
		}
		public virtual string GetCurrentSchema()
		{
			throw new NotSupportedException();
		}

		public virtual DbDataAdapter CreateDataAdapter()
		{
			if (_factory == null) throw new NotSupportedException();
			return _factory.CreateDataAdapter();
		}

		public virtual DbCommand CreateCommand(string sql)
		{
			if (_factory == null) throw new NotSupportedException();
			// The command comes from the connection itself, so it is bound to that connection,
			// even though the guard above tests the factory.
			DbCommand cmd = this._connection.CreateCommand();
			cmd.CommandText = sql;
			return cmd;
		}

		public virtual DbCommandBuilder CreateCommandBuilder()
		{
			if (_factory == null) throw new NotSupportedException();
			return _factory.CreateCommandBuilder();
		}

		public virtual DbParameter CreateParameter(string name, object value)
		{
			if (_factory == null) throw new NotSupportedException();
			DbParameter p = _factory.CreateParameter();
			p.ParameterName = name;
			p.Value = value;
			return p;
		}

		public virtual string[] GetTableList(string catalog, string schema)
		{
			// GetSchema restrictions are positional, catalog then schema, and a null entry leaves
			// that position unfiltered.
			string[] restrictions = { catalog, schema };
			System.Data.DataTable tables = null;

			try
			{
				// Only InvalidOperationException is wrapped here; any other exception from
				// GetSchema passes through unchanged.
				tables = Connection.GetSchema(META_DATA_TABLE, restrictions);
			}
			catch (InvalidOperationException ex)
			{
				throw new DatabaseContextException("Get table infomation failed.", ex);
			}

			List<string> list = new List<string>();
			foreach (System.Data.DataRow row in tables.Rows)
			{
				string tableName = row["TABLE_NAME"].ToString();
				list.Add(tableName);
			}
			return list.ToArray();
		}

		public virtual DatabaseObjectIndex[] GetIndexList(
			string catalogFilter, string schemaFilter, string objectFilter)
		{
			string[] restrictions = { catalogFilter, schemaFilter, objectFilter };
			System.Data.DataTable indices = Connection.GetSchema(META_DATA_INDEX, restrictions);

			List<DatabaseObjectIndex> list
				= new List<DatabaseObjectIndex>();
			DatabaseObjectIndex obj = null;

			foreach (System.Data.DataRow row in indices.Rows)
			{
				string catalog = row["TABLE_CAT"].ToString();
				string schema = row["TABLE_SCHEM"].ToString();
				string tableName = row["TABLE_NAME"].ToString();
				string unique = row["NON_UNIQUE"].ToString();
				string indexName = row["INDEX_NAME"].ToString();
				string colName = row["COLUMN_NAME"].ToString();

				// Each row is compared only with the previous row's index name, so one object
				// collects an index's columns only while its rows arrive consecutively; for
				// INDEX_NAME rows IX_A, IX_A, IX_B the result holds two indexes, the first with
				// two columns.
				if (obj == null || obj.ObjectName != indexName)
				{
					obj = new DatabaseObjectIndex(catalog, schema, indexName);
					obj.ObjectName = indexName;
					// Any NON_UNIQUE text other than "1", including an empty value from a database
					// null, marks the index unique.
					obj.IsUnique = unique != "1";
					list.Add(obj);
				}

				DatabaseColumn col = new DatabaseColumn();
				col.ColumnName = colName;
				// Index is the column's position within its own index, counted from 0.
				col.Index = obj.ColumnList.Count;
				obj.ColumnList.Add(col);
			}
			return list.ToArray();
		}

		public virtual string[] GetViewList(string catalog, string schema)
		{
			string[] restrictions = { catalog, schema };
			System.Data.DataTable tables = Connection.GetSchema(META_DATA_VIEWS, restrictions);

			List<string> list = new List<string>();
			foreach (System.Data.DataRow row in tables.Rows)
			{
				string tableName = row["TABLE_NAME"].ToString();
				list.Add(tableName);
			}
			return list.ToArray();
		}

		public virtual void GetTableColumnList(
			string catalog, string schema, string tableName, List<DatabaseColumn> list)
		{
			string[] restrictions = { catalog, schema, tableName };
			System.Data.DataTable cols = null;

			try
			{
				cols = Connection.GetSchema(META_DATA_COLUMNS, restrictions);
			}
			catch (System.Data.Common.DbException ex)
			{
				throw new DatabaseContextException("Get schema information failed.", ex);
			}

			// Columns are numbered 0, 1, 2 in the order GetSchema returns the rows, and they are
			// appended to the caller's list without clearing it first.
			int colIndex = 0;

			foreach (System.Data.DataRow row in cols.Rows)
			{
				DatabaseColumn col = new DatabaseColumn();
				col.Index = colIndex++;
				col.IsNullable = row["IS_NULLABLE"].ToString() == "YES";
				col.ColumnName = row["COLUMN_NAME"].ToString();
				col.TypeName = row["TYPE_NAME"].ToString();
				string typeAndSize = col.TypeName;

				// LENGTHのキーを探し、数値を取ったらかっこつきで結合する
				object charLen = row["CHAR_OCTET_LENGTH"];
				// A database null prints as an empty string and is skipped, as is "0"; for
				// TYPE_NAME VARCHAR with a length of 20, TypeAndSize becomes VARCHAR(20).
				if (charLen != null && (charLen.ToString().Length > 0 && charLen.ToString() != "0"))
				{
					typeAndSize = typeAndSize + "(" + charLen + ")";
				}

				if (IsDateType(col.TypeName))
				{
					col.IsDate = true;
				}
				else if (IsNumberType(col.TypeName))
				{
					col.IsNumber = true;
				}

				col.TypeAndSize = typeAndSize;

				list.Add(col);
			}
		}

		/// <summary>
		/// Both hooks return false here, so no column is flagged as a date or a number unless a
		/// derived class overrides them.
		/// </summary>
		public virtual bool IsDateType(string typeName) { return false; }

		public virtual bool IsNumberType(string typeName) { return false; }

		/// <summary>
		/// After Dispose, _connection is null, so a later Close skips the connection and only
		/// resets the schema name and the connected flag.
		/// </summary>
		public virtual void Dispose()
		{
			// 接続を閉じる
			Close();
			// オブジェクトの不正使用を防ぐ
			_connection = null;
		}
	}
}
