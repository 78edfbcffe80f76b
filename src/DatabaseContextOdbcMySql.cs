/*
 * MySQL variant of the ODBC context: it sets its product type and reads the current schema by
 * running SELECT SCHEMA(), caching the result in _currentSchemaName.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Data.Odbc;
using System.Data.Common;

namespace Oratorio
{
    public class DatabaseContextOdbcMySql : DatabaseContextOdbc
    {
        public DatabaseContextOdbcMySql(OdbcConnection connection)
            : base(connection)
        {
            _productType = DatabaseContextCommon.ProductTypes.MySql;
            _connection = connection;
        }
        public override string GetCurrentSchema()
        {
			string sql = "SELECT SCHEMA()";
			using (DbCommand command = CreateCommand(sql))
			using (DbDataReader dr = command.ExecuteReader())
			{
				// An empty result raises NotSupportedException instead of returning null.
				if(dr.Read() == false)
				{
	                throw new NotSupportedException();
				}
				_currentSchemaName = dr.GetString(0);
			}

			return _currentSchemaName;
        }
    }
}
