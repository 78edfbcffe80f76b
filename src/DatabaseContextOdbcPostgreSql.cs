/*
 * Implements the PostgreSQL flavour of the ODBC database context by running metadata queries and
 * turning the returned rows into arrays. Index rows come back sorted by index name and column
 * position, so each run of rows with the same name is folded into one index object. The type
 * checks match exact type names only.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;

namespace Oratorio {
	public class DatabaseContextOdbcPostgreSql : DatabaseContextOdbc {
		public DatabaseContextOdbcPostgreSql(System.Data.Odbc.OdbcConnection connection) : base(connection) {
			_productType = ProductTypes.Postgres;
			_connection = connection;
		}

        public override string GetCurrentSchema() {
            // PostgreSQL'ではCATALOG指定なし
            string query = "select current_schema()";

            using (System.Data.Common.DbCommand command = CreateCommand(query))
            using (System.Data.Common.DbDataReader reader = command.ExecuteReader()) {
                // An empty result throws NotSupportedException rather than returning whatever
                // _currentSchemaName held before.
                if (!reader.Read()) {
                    throw new NotSupportedException();
                }
                // The name is kept in _currentSchemaName as well as returned.
                _currentSchemaName = reader.GetString(0);
            }
            return _currentSchemaName;
        }

        public override string[] GetSchemaList() {
            // The result is alphabetical; a server with no rows gives an empty array.
            string query = @"SELECT schema_name FROM information_schema.schemata ORDER BY schema_name";
            using (System.Data.Common.DbCommand command = CreateCommand(query))
            using (System.Data.Common.DbDataReader reader = command.ExecuteReader()) {
                List<string> results = new List<string>();
                while (reader.Read()) {
                    results.Add(reader.GetString(0));
                }
                return results.ToArray();
            }
        }

		// インデックス一覧取得
		public override DatabaseObjectIndex[] GetIndexList(string catalogFilter, string schemaFilter, string objectFilter) {
			// カタログ、スキーマ、テーブルを使用したフィルタ指定にする
			string query = @"
	SELECT 
		table_catalog, 
		table_schema, 
		table_name, 
		non_unique, 
		index_name, 
		ordinal_position, 
		column_name 
	FROM 
		information_schema.indexes 
	WHERE 
		table_catalog LIKE ?
		AND table_schema LIKE ?
		AND table_name LIKE ?
	ORDER BY index_name, ordinal_position " ;

			// エラーチェック
			try {
				using System.Data.Common.DbCommand command = CreateCommand(query );
				// Catalog, schema and table each narrow their LIKE; a null catalog or schema
				// matches all, as a null restriction does in the base class.
				command.Parameters.Add(CreateParameter(null, catalogFilter ?? "%"));
				command.Parameters.Add(CreateParameter(null, schemaFilter ?? "%"));
				// Unlike the catalog and schema filters, objectFilter gets no "%" fallback.
				command.Parameters.Add(CreateParameter(null, objectFilter));
                
				using System.Data.Common.DbDataReader reader = command.ExecuteReader();

				// データベースからデータを取得し結果リストに格納していく
				List<DatabaseObjectIndex> results = new List<DatabaseObjectIndex>();
				// Rows of one index arrive together, so a change of name starts a new object:
				// idx_a/1, idx_a/2, idx_b/1 yields idx_a with two columns and idx_b with one.
				DatabaseObjectIndex current = null;
                while (reader.Read()) {
                    // すでにあるかチェック
                    // とりあえす名前で決めておく

					IDataRecord rec = reader;
					string cat = rec["table_catalog"].ToString();
					string schem = rec["table_schema"].ToString();
					string table = rec["table_name"].ToString();
					string nonunique = rec["non_unique"].ToString();
					string indexName = rec["index_name"].ToString();
					string colName = rec["column_name"].ToString();
	
					if (current == null || current.ObjectName != indexName) {
						current = new DatabaseObjectIndex(cat, schem, indexName);
						current.ObjectName = indexName;
						// Only the text "1" marks the index non-unique; any other value counts as
						// unique.
						current.IsUnique = nonunique != "1";
						results.Add(current);
					}

					DatabaseColumn column = new DatabaseColumn();
					column.ColumnName = colName;
					// The column's Index is its zero-based position in the order the rows were
					// read, not ordinal_position.
					column.Index = current.ColumnList.Count;
					current.ColumnList.Add(column);
                }
                return results.ToArray();
            } catch (System.Data.Common.DbException exc) {
                // Only DbException is wrapped; other exceptions pass through unchanged.
                throw new DatabaseContextException("Select index information failed.", exc);
            }
        }	

		// 日時系の型を判定
		public override bool IsDateType(string typeName) {
			// The match is case-sensitive, so only the exact string "DATE" returns true.
			if (typeName == "DATE") return true;
			return false;
		}

		// 数値系の型を判定
		public override bool IsNumberType(string typeName) {
			// As with dates, only the exact string "DECIMAL" counts.
			if (typeName == "DECIMAL") return true;
			return false;
		}
	}
}
