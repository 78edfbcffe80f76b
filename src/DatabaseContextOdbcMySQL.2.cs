/*
 * Reads the current schema name from a MySQL connection over ODBC with SELECT SCHEMA() and returns
 * it.
 */
using System;
using System.Text;
using System.Data.Odbc;
using System.Windows.Forms;

namespace Oratorio
{
    public class DatabaseContextOdbcMySQL : DatabaseContextOdbc
    {
        public DatabaseContextOdbcMySQL(OdbcConnection connection) : base(connection)
        {
			_productType = DatabaseContextCommon.ProductTypes.MySql;
			_connection = connection;
		}

		public override string GetCurrentSchema()
		{
			string sql = "SELECT SCHEMA()";
			using (var reader = CreateCommand(sql).ExecuteReader())
			{
                if (!reader.Read())
                {
                    throw new NotSupportedException();
                }
                // The name is kept in the inherited _currentSchemaName as well as returned; a
                // query that yields no row raises NotSupportedException instead.
                _currentSchemaName = reader.GetString(0);
            }
            return _currentSchemaName;
        }
    }
}
