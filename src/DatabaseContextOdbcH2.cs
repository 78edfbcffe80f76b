using System;
using System.Data.Odbc;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Oratorio
{
	/// <summary>
	/// DatabaseContextOdbcH2 に定義されているメソッドは ODBC 経由で H2 Database にアクセスし、その情報を返します。
	/// </summary>
	public class DatabaseContextOdbcH2 : DatabaseContextOdbc
	{
		/// <summary>
		/// OdbcConnection 用のコンストラクタです。
		/// 何らかの方法で用意された OdbcConnection を引数にします。
		/// </summary>
		/// <param name="connection">
		/// 使用する OdbcConnection オブジェクトへの参照
		/// </param>
		public DatabaseContextOdbcH2(OdbcConnection connection) : base(connection)
		{
			_productType = DatabaseContextCommon.ProductTypes.H2;
			_connection = connection;
		}

		/// <summary>
		/// H2 context; the current schema comes from SCHEMA() and is cached in _currentSchemaName.
		/// </summary>
		public override string GetCurrentSchema()
		{
			string sql = "SELECT SCHEMA()";
			using (var reader = CreateCommand(sql).ExecuteReader())
			{
				// An empty result set is treated as unsupported, not as a null schema.
				if (!reader.Read()) throw new NotSupportedException();
				return _currentSchemaName = reader.GetString(0);
			}
		}

		/// <summary>
		/// 現時点でデータベースに存在する Schema 一覧を取得します。
		/// </summary>
		public override string[] GetSchemaList()
		{
            // Sorting by name gives callers a stable order; an empty result yields an empty array,
            // not null.
            string sql = "SELECT schema_name FROM INFORMATION_SCHEMA.SCHEMATA ORDER BY schema_name";
			using (var reader = CreateCommand(sql).ExecuteReader())
			{
                var names = new List<string>();
				while (reader.Read()) names.Add(reader.GetString(0));
				return names.ToArray();
			}
		}
	}
}
