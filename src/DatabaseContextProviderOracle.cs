/*
 * Opens an Oracle session through System.Data.OracleClient and adapts it to the
 * DatabaseContextCommon base. Connect checks the connection string, creates and opens an
 * OracleConnection, and turns failures into DatabaseContextException after disposing the
 * connection. The constructor needs that open connection because it immediately queries the
 * session user and stores it as the current schema and catalog name. The command, adapter and
 * parameter factories return Oracle types, and the listing methods build on them.
 * GetTableColumnList runs a column query and then a primary-key query, linking the two through a
 * dictionary keyed by column name.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.OracleClient;
using System.Text;

namespace Oratorio
{
	/// <summary>
	/// Providerとして、System.Data.OracleClientを使うOracle用のDatabaseContext実装
	/// </summary>
	public class DatabaseContextProviderOracle : DatabaseContextCommon
	{
		/// <summary>
		/// System.Data.OracleClientに対応したリレーショナルデータベースに接続し、コンテキストを返す。
		/// </summary>
		/// <param name="connectString">接続文字列</param>
		/// <returns>データベースコンテキスト</returns>
		public static new DatabaseContextProviderOracle Connect(
			string connectString)
		{
			// 接続文字列がないと接続不可
			if (string.IsNullOrEmpty(connectString))
				throw new ArgumentNullException("connectString");

			// OracleConnectionの生成とinitialize exceptionのエラーハンドリング
			OracleConnection conn = null;
			// Creating OracleConnection can throw TypeInitializationException when the provider
			// cannot load, and at that point there is nothing to dispose.
			try
			{
				conn = new OracleConnection();
			}
			catch (TypeInitializationException ex)
			{
				throw new DatabaseContextException(
					".NET Managed Provider for Oracle initialize failed", ex);
			}

			// 接続とエラーハンドリング
			try
			{
				// 接続文字列の設定
				conn.ConnectionString = connectString;

				// コネクションの接続
				conn.Open();
			}
			catch (DbException ex)
			{
				// The connection is disposed before rethrowing so a failed Open does not leak it.
				// DbException covers server-side errors such as rejected credentials, and any
				// other exception falls through to the next catch.
				conn.Dispose();
				throw new DatabaseContextException(
					"database connect failed", ex);
			}
			catch (Exception ex)
			{
				conn.Dispose();
				throw new DatabaseContextException(
					".NET Managed Provider for Oracle connect failed", ex);
			}

			// コンテキストを生成して返す
			DatabaseContextProviderOracle context;
			// The constructor runs a query on the now-open connection, so construction can still
			// fail after Open has succeeded.
			try
			{
				context = new DatabaseContextProviderOracle(conn);
			}
			catch (Exception)
			{
				// The schema query in the constructor failed; no context holds the session.
				conn.Dispose();
				// A bare throw rethrows the constructor's exception with its original stack,
				// unwrapped.
				throw;
			}

			return context;
		}

		/// <summary>
		/// Connectionプロパティを得る。
		/// </summary>
		public new OracleConnection Connection
		{
			// The cast relies on _connection holding the OracleConnection handed to the base
			// constructor.
			get { return (OracleConnection)_connection; }
		}

		/// <summary>
		/// DatabaseContextProviderOracleのコンストラクタ
		/// </summary>
		/// <param name="conn">接続クラス</param>
		public DatabaseContextProviderOracle(OracleConnection conn)
			: base(conn)
		{
			// GetCurrentSchema goes through CreateCommand and Connection, so base(conn) must
			// already have stored the connection. It also sets _currentSchemaName as a side
			// effect.
			_productType = Oratorio.DatabaseContextCommon.ProductTypes.Oracle;
			_currentCatalogName = GetCurrentSchema();
			_scriptGenerator = new DatabaseScriptGenerator(this);
			_factory = OracleClientFactory.Instance;
		}

		/// <summary>
		/// コマンド作成
		/// </summary>
		/// <param name="sql">SQL文</param>
		/// <returns>コマンド</returns>
		public override DbCommand CreateCommand(string sql)
		{
			OracleCommand cmd = Connection.CreateCommand();
			cmd.CommandText = sql;
			return cmd;
		}

		/// <summary>
		/// データアダプタ作成
		/// </summary>
		/// <returns>データアダプタ</returns>
		public override DbDataAdapter CreateDataAdapter()
		{
			return new OracleDataAdapter();
		}

		/// <summary>
		/// パラメータ作成
		/// </summary>
		/// <param name="name">パラメータ名</param>
		/// <param name="value">パラメータ値</param>
		/// <returns>パラメータ</returns>
		public override DbParameter CreateParameter(string name, object value)
		{
			return new OracleParameter(name, value);
		}

		/// <summary>
		/// 現在のスキーマを取得する。
		/// </summary>
		/// <returns>現在のスキーマ</returns>
		public override string GetCurrentSchema()
		{
			// In Oracle, USER is the session's login name, which also names its default schema. If
			// no row comes back, NotSupportedException is thrown.
			string currentUserSql = "SELECT USER FROM DUAL";
			using (DbDataReader reader = CreateCommand(currentUserSql).ExecuteReader())
			{
				if (!reader.Read())
					throw new NotSupportedException();

				_currentSchemaName = reader.GetString(0);
			}
			return _currentSchemaName;
		}

		/// <summary>
		/// スキーマのリストを取得する。
		/// </summary>
		/// <returns>スキーマのリスト</returns>
		public override string[] GetSchemaList()
		{
			// Returns every user visible in all_users, sorted alphabetically.
			string userListSql = "SELECT username FROM all_users ORDER BY username";
			List<string> list = new List<string>();
			using (DbDataReader reader = CreateCommand(userListSql).ExecuteReader())
			{
				while (reader.Read())
					list.Add(reader.GetString(0));
			}
			return list.ToArray();
		}

		/// <summary>
		/// テーブル一覧を取得する。
		/// </summary>
		/// <param name="catalog">対象カタログ</param>
		/// <param name="schema">対象スキーマ</param>
		/// <returns>テーブル一覧</returns>
		public override string[] GetTableList(string catalog, string schema)
		{
			// The catalog argument is ignored and null is passed on, so only the schema filters
			// the list.
			return base.GetTableList(null, schema);
		}

		/// <summary>
		/// ビュー一覧を取得する。
		/// </summary>
		/// <param name="catalog">対象カタログ</param>
		/// <param name="schema">対象スキーマ</param>
		/// <returns>ビュー一覧</returns>
		public override string[] GetViewList(string catalog, string schema)
		{
			// As with tables, the catalog is dropped and only the schema is passed to the base.
			return base.GetViewList(null, schema);
		}

		/// <summary>
		/// 指定したテーブルの列一覧を取得する。
		/// </summary>
		/// <param name="catalog">対象カタログ</param>
		/// <param name="schema">対象スキーマ</param>
		/// <param name="tableName">対象テーブル</param>
		/// <param name="list">取得リスト</param>
		public override void GetTableColumnList(string catalog, string schema, string tableName, List<DatabaseColumn> list)
		{
			if (tableName == null)
				throw new ArgumentNullException("tableName");

			// A null schema, or one equal to the cached session schema, uses the user_* views
			// keyed only by table name. Any other value uses the all_* views filtered by owner.
			// The comparison is case-sensitive, so "scott" takes the all_* path even when the
			// session is SCOTT.
			bool isCurrentSchema = schema == null || schema == _currentSchemaName;

			try
			{
				#region カラム一覧取得SQL
				// 作成対象スキーマが接続ユーザのものか判定
				// カラム一覧取得SQL
				string columnListSql =
				(
					// 現在スキーマの場合
					"\tSELECT \t\tNULL, \t\tNULL, \t\ttable_name, \t\tcolumn_name, \t\tdata_type, \t\tDECODE(data_precision, NULL, '' || data_length, '' || data_precision || ',' || data_scale) type_length, \t\tNULL, \t\tnullable, \t\tNULL, \t\tdata_default" +
					"\tFROM \t\tuser_tab_columns " +
					"\tWHERE \t\ttable_name = :1" +
					"\tORDER BY column_id "
				);
				if (!isCurrentSchema)
				{
					columnListSql =
					(
						// 現在スキーマでない場合
						"\tSELECT \t\tNULL, \t\tNULL, \t\ttable_name, \t\tcolumn_name, \t\tdata_type, \t\tDECODE(data_precision, NULL, '' || data_length, '' || data_precision || ',' || data_scale) type_length, \t\tNULL, \t\tnullable, \t\tNULL, \t\tdata_default" +
						"\tFROM \t\tall_tab_columns " +
						"\tWHERE \t\towner = :1" +
						"\t\tAND table_name = :2" +
						"\tORDER BY column_id "
					);
				}
				#endregion

				// The parameters named "1" and "2" bind to the :1 and :2 placeholders of whichever
				// SQL text was chosen.
				DbCommand command = CreateCommand(columnListSql);

				if (!isCurrentSchema)
				{
					command.Parameters.Add(CreateParameter("1", schema));
					command.Parameters.Add(CreateParameter("2", tableName));
				}
				else
				{
					command.Parameters.Add(CreateParameter("1", tableName));
				}
				// Index numbers rows from 0 in column_id order. For example, the third column gets
				// Index 2.
				int index = 0;
				Dictionary<string, DatabaseColumn> dictionary = new Dictionary<string, DatabaseColumn>();
				using (DbDataReader reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						DatabaseColumn column = new DatabaseColumn();
						column.Index = index++;
						column.ColumnName = reader.GetString(3);
						column.TypeAndSize = reader.GetString(4);
						// Nullable holds 'Y' or 'N', and anything other than 'Y' counts as not
						// nullable.
						column.IsNullable = reader.GetString(7) == "Y" ? true : false;
						// Type_length is data_length when precision is null, otherwise
						// "precision,scale". For example, VARCHAR2(30) gives "30" and NUMBER(10,2)
						// gives "10,2". It is copied only when the type name contains CHAR or
						// NUMBER, so DATE leaves TypeLength unset.
						if (column.TypeAndSize.IndexOf("CHAR") >= 0 ||
							column.TypeAndSize.IndexOf("NUMBER") >= 0)
							column.TypeLength = reader.GetString(5);
						list.Add(column);
						// The dictionary lets the key query mark columns by name. A repeated name
						// would throw ArgumentException, which is not a DbException and so escapes
						// unwrapped.
						dictionary.Add(column.ColumnName, column);
					}
				}

				#region キー一覧取得SQL
				// constraint_type 'P' limits the rows to primary-key columns, and ucc.position
				// orders the columns of a composite key.
				string keyListSql = (
					// 現在スキーマの場合
					"\tSELECT ucc.column_name " +
					"\tFROM " +
					"\t\tuser_constraints ucs, " +
					"\t\tuser_cons_columns ucc " +
					"\tWHERE " +
					"\tucs.table_name = :1 " +
					"\tAND ucs.constraint_type = 'P' " +
					"\tAND ucc.table_name = ucs.table_name " +
					"\tAND ucc.constraint_name = ucs.constraint_name " +
					"\tORDER BY ucc.position ");
				if (!isCurrentSchema)
				{
					keyListSql = (
						// 現在スキーマでない場合
						"\tSELECT ucc.column_name " +
						"\tFROM " +
						"\t\tall_constraints ucs, " +
						"\t\tall_cons_columns ucc " +
						"\tWHERE " +
						"\tucs.owner = :1 " +
						"\tAND ucs.table_name = :2 " +
						"\tAND ucs.constraint_type = 'P' " +
						"\tAND ucc.owner = ucs.owner " +
						"\tAND ucc.table_name = ucs.table_name " +
						"\tAND ucc.constraint_name = ucs.constraint_name " +
						"\tORDER BY ucc.position ");
				}
				#endregion

				DbCommand keyCommand = CreateCommand(keyListSql);
				if (!isCurrentSchema)
				{
					keyCommand.Parameters.Add(CreateParameter("1", schema));
					keyCommand.Parameters.Add(CreateParameter("2", tableName));
				}
				else
				{
					keyCommand.Parameters.Add(CreateParameter("1", tableName));
				}
				using (DbDataReader keyReader = keyCommand.ExecuteReader())
				{
					while (keyReader.Read())
					{
						string columnName = keyReader.GetString(0);
						// A key column missing from the dictionary would throw
						// KeyNotFoundException, which is not wrapped.
						dictionary[columnName].IsKey = true;
					}
				}
			}
			catch (DbException ex)
			{
				// Only DbException is wrapped. Columns added to list before the failure stay in
				// it.
				throw new DatabaseContextException("列情報の取得に失敗しました。", ex);
			}
		}
	}
}
