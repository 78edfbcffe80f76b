/*
 * Adapts the ODBC database context to SQL Server: the constructor records the product type and the
 * connection's current database as the catalog, and the two overrides query system views for
 * schema names and the current schema. Database failures are rethrown as DatabaseContextException,
 * and the current schema lookup also stores its result in _currentSchemaName.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Odbc;

namespace Oratorio
{
	/// <summary>
	/// MsSqlServer 用の DatabaseContextOdbc です。
	/// </summary>
	public class DatabaseContextOdbcMsSqlServer : DatabaseContextOdbc
	{
		/// <summary>
		/// 接続した OdbcConnection を使用して、DatabaseContextOdbcMsSqlServer
		/// クラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="connection">OdbcConnection</param>
		public DatabaseContextOdbcMsSqlServer(OdbcConnection connection)
			: base(connection)
		{
			_productType = DatabaseContextCommon.ProductTypes.MsSqlServer;
			// The catalog name is read once here, at construction.
			_currentCatalogName = connection.Database;
		}
		/// <summary>
		/// 該当カタログ内に存在するスキーマ一覧を返します。
		/// </summary>
		/// <returns></returns>
		public override string[] GetSchemaList()
		{
			using DbCommand command = this.Connection.CreateCommand();
			command.CommandText =
				"SELECT * FROM information_schema.schemata ORDER BY schema_name";
			try
			{
				using DbDataReader reader = command.ExecuteReader();
				List<string> list = new List<string>();
				while (reader.Read())
				{
					// Ordinal 1 of information_schema.schemata is schema_name; ordinal 0 is
					// catalog_name.
					list.Add(reader.GetString(1));
				}
				return list.ToArray();
			}
			catch (InvalidOperationException ex)
			{
				throw new DatabaseContextException("Get schema list failed.", ex);
			}
			catch (DbException ex)
			{
				throw new DatabaseContextException("Get schema list failed.", ex);
			}
		}
		/// <summary>
		/// カレントスキーマ名を取得します。
		/// </summary>
		/// <returns>カレントスキーマ名</returns>
		public override string GetCurrentSchema()
		{
			try
			{
				using DbCommand command = this.Connection.CreateCommand();
				command.CommandText =
					"SELECT name FROM sys.schemas WHERE schema_id = schema_id()";

				using DbDataReader reader = command.ExecuteReader();
				if (!reader.Read())
				{
					// With no row, this exception escapes unwrapped, because the handler below
					// catches only DbException.
					throw new NotSupportedException();
				}
				_currentSchemaName = reader.GetString(0);
				return _currentSchemaName;
			}
			catch (DbException ex)
			{
				throw new DatabaseContextException(
					"スキーマ情報の取得に失敗しました。", ex);
			}
		}
	}
}
