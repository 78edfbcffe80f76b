/*
 * Wraps an open OdbcConnection as a DatabaseContextCommon. Connect opens the connection and then
 * chooses a database-specific subclass by the ODBC driver name, falling back to this generic
 * class. ConnectOdbc builds a DSN, UID and PWD string and delegates to Connect. The constructor
 * sets up the script generator, current catalog and ODBC factory, and for subclasses it also
 * queries the current schema.
 */
using System;
using System.Data.Common;
using System.Data.Odbc;

namespace Oratorio
{
    /// <summary>
    /// ODBCデータベースとの接続を保持し、SQLの実行・スキーマ情報の取得を行う汎用クラス。
    /// </summary>
    public class DatabaseContextOdbc : DatabaseContextCommon
    {
        public OdbcConnection Connection
        {
            // Casts the base class's stored connection, which the constructor received as an
            // OdbcConnection.
            get { return (OdbcConnection)_connection; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="connection">データベースとの接続</param>
        public DatabaseContextOdbc(OdbcConnection connection)
            :
            base(connection)
        {
            _scriptGenerator = new DatabaseScriptGenerator(this);
            // The catalog is whatever database the opened connection reports.
            _currentCatalogName = connection.Database;
            // The ODBC factory lets shared base-class code create ODBC-specific objects.
            _factory = OdbcFactory.Instance;
            // Only subclasses query the current schema. A NotSupportedException from that query
            // leaves the schema name unset, and any other exception propagates after the
            // connection is closed.
            if (GetType() != typeof(DatabaseContextOdbc))
            {
                try
                {
                    _currentSchemaName = GetCurrentSchema();
                }
                catch (NotSupportedException)
                {
                    // ODBC標準では対応していないので何もしない
                }
                catch (Exception)
                {
                    // The caller gets no context to close, so the opened connection is closed here.
                    connection.Close();
                    throw;
                }
            }
        }

        /// <summary>
        /// ODBCを使用してデータベースへ接続し、データベース実装の特定を試みる。
        /// 特定に失敗した場合は、汎用クラスであるこのクラスのインスタンスが返される。
        /// </summary>
        /// <param name="sDataSource">データソース</param>
        /// <param name="sUser">ユーザ名</param>
        /// <param name="sPassword">パスワード</param>
        /// <returns>データベースとの接続</returns>
        public static DatabaseContextOdbc ConnectOdbc(
            string sDataSource,
            string sUser,
            string sPassword
        )
        {
            System.Data.Common.DbConnectionStringBuilder conv = new System.Data.Common.DbConnectionStringBuilder( );
            conv.Add( "DSN", sDataSource );
            // UID and PWD are added only when non-null and non-empty, so ("db", "", null) yields a
            // string with DSN only.
            if ( sUser != null && sUser.Length > 0 )
                conv.Add( "UID", sUser);
            if ( sPassword != null && sPassword.Length > 0 )
                conv.Add( "PWD", sPassword );
            return Connect( conv.ToString( ) );
        }

        /// <summary>
        /// ODBCを使用してデータベースへ接続し、データベース実装の特定を試みる。
        /// 特定に失敗した場合は、汎用クラスであるこのクラスのインスタンスが返される。
        /// </summary>
        /// <param name="sConnectString">ODBC接続文字列</param>
        /// <returns>データベースとの接続</returns>
        public static DatabaseContextOdbc Connect(
            string sConnectString)
        {
            OdbcConnection connection = new OdbcConnection();
            connection.ConnectionString = sConnectString;
            try
            {
                // An open failure becomes a DatabaseContextException carrying the DbException,
                // which is the type ConnectListForm's worker catches.
                connection.Open();
            }
            catch (DbException e)
            {
                throw new DatabaseContextException("データベースへの接続に失敗しました。", e);
            }

            // Matching uses the upper-cased prefix of the driver library name; for example,
            // "sqlsrv32.dll" becomes "SQLSRV32.DLL" and selects the SQL Server class. Any
            // unrecognised driver gets this generic class.
            string driver = connection.Driver.ToUpper();
            if (driver.StartsWith("SQORA"))
            {
                // Oracle
                return new DatabaseContextOdbcOracle(connection);
            }
            else if (driver.StartsWith("SQLNCLI") || driver.StartsWith("SQLSRV32"))
            {
                // MS SQL Server
                return new DatabaseContextOdbcMsSqlServer(connection);
            }
            else if (driver.StartsWith("MYSQL"))
            {
                // MySQL
                return new DatabaseContextOdbcMySql(connection);
            }
            else if (driver.StartsWith("PSQLODBC"))
            {
                // PostgreSQL
                return new DatabaseContextOdbcPostgreSql(connection);
            }
            else
            {
                // その他
                return new DatabaseContextOdbc(connection);
            }
        }

        public override DbParameter CreateParameter(string name, object value)
        {
            return new OdbcParameter(null, value);
        }

    }
}
