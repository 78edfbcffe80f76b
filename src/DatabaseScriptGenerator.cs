/*
 * Builds SQL script text for one table from its column metadata: CREATE TABLE, a column-listing
 * SELECT, a keyed SELECT, UPDATE, DELETE and INSERT with ? placeholders, plus SELECT * and DROP
 * TABLE. Most methods pass catalog, schema and table to the shared DatabaseContextCommon's
 * GetTableColumnList. They then walk the resulting list once, building comma-separated column text
 * and, for columns whose IsKey is set, a key clause. Catalog and schema never appear in the
 * generated text. The table name is lowercased in all but GetDropScript, column names are
 * lowercased too, and lines are joined with \r\n and indented with tabs.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Oratorio
{
    public class DatabaseScriptGenerator
    {
        /// <summary>
        /// Context queried for column lists by every script method except GetSelectAsteriskScript,
        /// GetDropScript and the INSERT overload that takes its own columns; it is set once, in the
        /// constructor.
        /// </summary>
        private DatabaseContextCommon _database;

        public DatabaseContextCommon Database
        {
            get { return _database; }
        }

        public DatabaseScriptGenerator(DatabaseContextCommon database)
        {
            _database = database;
        }

        /// <summary>
        /// CREATE TABLE スクリプトを作成する。
        /// </summary>
        public string GetCreateTableScript(string catalog, string schema, string table)
        {
            // sbColumn collects one tab-indented definition per column, and sbKeyColumn collects
            // the key column names for the PRIMARY KEY clause.
            StringBuilder sbColumn = new StringBuilder();
            StringBuilder sbKeyColumn = new StringBuilder();

            List<DatabaseColumn> columnList = new List<DatabaseColumn>();
            // The list handed in is afterwards read as the table's columns in their given order,
            // and that order decides both the column order and the key order in the output.
            _database.GetTableColumnList(catalog, schema, table, columnList);

            foreach (DatabaseColumn column in columnList)
            {
                // A separator goes before every column but the first, so the last definition
                // carries no trailing comma unless a key clause follows it.
                if (sbColumn.Length > 0)
                {
                    sbColumn.Append(",\r\n");
                }

                sbColumn.Append("\t");
                String columnName = column.ColumnName;
                // The lowercased name is reused below for the key list, so both clauses spell the
                // column the same way.
                columnName = columnName.ToLower();
                sbColumn.Append(columnName);
                sbColumn.Append(" ");
                sbColumn.Append(column.TypeAndSize);
                // TypeLength is written in parentheses after TypeAndSize only when it is non-null;
                // a null leaves the type text as it stands.
                if (column.TypeLength != null)
                {
                    sbColumn.Append("(");
                    sbColumn.Append(column.TypeLength);
                    sbColumn.Append(")");
                }

                if (!column.IsNullable)
                {
                    sbColumn.Append(" NOT NULL");
                }


                // Key columns are gathered in column-list order, each on its own line indented by
                // two tabs.
                if (column.IsKey)
                {
                    if (sbKeyColumn.Length > 0)
                    {
                        sbKeyColumn.Append(",\r\n\t\t");
                    }
                    else
                    {
                        sbKeyColumn.Append("\t\t");
                    }
                    sbKeyColumn.Append(columnName);
                }
            }

            string sPrimaryScript = "";
            if (sbKeyColumn.Length > 0)
            {
                // The comma after the last column is added only here, because PRIMARY KEY follows
                // as one more list item. Example: with columns ID (key, not nullable) and NAME,
                // the body reads "\tid <type> NOT NULL," and "\tname <type>,", then "\tPRIMARY
                // KEY", "\t(", "\t\tid", "\t)".
                sbColumn.Append(",");
                sPrimaryScript = "\tPRIMARY KEY\r\n\t(\r\n" + 
                    sbKeyColumn + "\r\n\t)\r\n";
            }

            table = table.ToLower();
            string sColumnScript = sbColumn.ToString();

            // With no columns, the body between the parentheses is a blank line; with no key
            // columns, the PRIMARY KEY block is left out.
            string sReturn = 
                "CREATE TABLE " + table + "\r\n" +
                "(\r\n" +
                sColumnScript + "\r\n" +
                sPrimaryScript + 
                ")\r\n";
            return sReturn;
        }

        /// <summary>
        /// SELECT スクリプトを作成する。
        /// </summary>
        public string GetSelectScript(string catalog, string schema, string table)
        {
            StringBuilder sb = new StringBuilder();

            List<DatabaseColumn> columnList = new List<DatabaseColumn>();
            // Lists every column on its own tab-indented line, in column-list order, with no WHERE
            // clause.
            _database.GetTableColumnList(catalog, schema, table, columnList);

            foreach (DatabaseColumn column in columnList)
            {
                if (sb.Length > 0)
                {
                    sb.Append(",\r\n");
                }

                sb.Append("\t");
                String columnName = column.ColumnName;
                columnName = columnName.ToLower();
                sb.Append(columnName);
            }

            table = table.ToLower();
            string sColumnScript = sb.ToString();

            string sReturn = 
                "SELECT\r\n" +
                sColumnScript + "\r\n" +
                "FROM\r\n" +
                "\t" + table + "\r\n";
            return sReturn;
        }

        /// <summary>
        /// SELECT スクリプトを作成する。
        /// </summary>
        public string GetSelectAsteriskScript(string catalog, string schema, string table)
        {
            // Unlike the other SELECT builders, this one never queries the database; catalog and
            // schema are ignored, and the result has no trailing line break.
            table = table.ToLower();

            return "SELECT * FROM " + table;
        }

        /// <summary>
        /// SELECT スクリプトを作成する。
        /// </summary>
        public string GetSelectWhereScript(string catalog, string schema, string table)
        {
            StringBuilder sb = new StringBuilder();

            List<DatabaseColumn> columnList = new List<DatabaseColumn>();
            _database.GetTableColumnList(catalog, schema, table, columnList);

            // sbKey builds the WHERE conditions and sbOrder the ORDER BY list from the same key
            // columns, so the rows come back sorted by the key they are filtered on.
            StringBuilder sbKey = new StringBuilder();
            StringBuilder sbOrder = new StringBuilder();
            foreach (DatabaseColumn column in columnList)
            {
                if (sb.Length > 0)
                {
                    sb.Append(",\r\n");
                }

                sb.Append("\t");
                String columnName = column.ColumnName;
                columnName = columnName.ToLower();
                sb.Append(columnName);

                if (column.IsKey)
                {
                    if (sbKey.Length > 0)
                    {
                        // Conditions after the first are joined with AND on a new line. Example:
                        // keys A and B give "\ta = ?\r\n\tAND b = ?" and an ORDER BY list of
                        // "\ta,\r\n\tb".
                        sbKey.Append("\r\n\tAND ");
                        sbOrder.Append(",\r\n\t");
                    }
                    else
                    {
                        sbKey.Append("\t");
                        sbOrder.Append("\t");
                    }
                    sbKey.Append(columnName);
                    sbKey.Append(" = ?");

                    sbOrder.Append(columnName);
                }
            }

            table = table.ToLower();

            string sColumnScript = sb.ToString();

            string sReturn =
                "SELECT\r\n" +
                sColumnScript + "\r\n" +
                "FROM\r\n" +
                "\t" + table + "\r\n";
            // WHERE and ORDER BY are added only when at least one key column exists; otherwise the
            // text matches GetSelectScript's output.
            if (sbKey.Length > 0)
            {
                sReturn += "WHERE\r\n" + sbKey.ToString() + "\r\n";
                sReturn += "ORDER BY\r\n" + sbOrder.ToString() + "\r\n";
            }
            return sReturn;
        }

        /// <summary>
        /// UPDATE スクリプトを作成する。
        /// </summary>
        public string GetUpdateScript(string catalog, string schema, string table)
        {
            StringBuilder sb = new StringBuilder();

            List<DatabaseColumn> columnList = new List<DatabaseColumn>();
            // Every column, key columns included, goes into the SET list as "name = ?".
            _database.GetTableColumnList(catalog, schema, table, columnList);

            StringBuilder sbKey = new StringBuilder();
            foreach (DatabaseColumn column in columnList)
            {
                if (sb.Length > 0)
                {
                    sb.Append(",\r\n");
                }

                sb.Append("\t");
                String columnName = column.ColumnName;
                columnName = columnName.ToLower();
                sb.Append(columnName);
                sb.Append(" = ?");

                // Key columns are also collected for the WHERE clause, so the placeholders to bind
                // run through all columns in list order and then through the keys again. Example:
                // columns ID (key) and NAME give SET id = ?, name = ? WHERE id = ?, which takes
                // three parameters.
                if (column.IsKey)
                {
                    if (sbKey.Length > 0)
                    {
                        sbKey.Append("\r\n\tAND ");
                    }
                    else
                    {
                        sbKey.Append("\t");
                    }
                    sbKey.Append(columnName);
                    sbKey.Append(" = ?");
                }
            }

            table = table.ToLower();

            string sColumnScript;
            sColumnScript = sb.ToString();

            string sReturn;
            sReturn = "UPDATE " + table + " SET\r\n" +
                sColumnScript + "\r\n";
            // Without key columns, no WHERE clause is written and the statement applies to every
            // row.
            if (sbKey.Length > 0)
            {
                sReturn += "WHERE\r\n" + sbKey.ToString() + "\r\n";
            }

            return sReturn;
        }

        /// <summary>
        /// DELETE スクリプトを作成する。
        /// </summary>
        public string GetDeleteScript(string catalog, string schema, string table)
        {
            List<DatabaseColumn> columnList = new List<DatabaseColumn>();
            // Only key columns matter here; their names form the WHERE conditions, one ? each, in
            // list order.
            _database.GetTableColumnList(catalog, schema, table, columnList);

            StringBuilder sbKey = new StringBuilder();
            foreach (DatabaseColumn column in columnList)
            {
                String columnName = column.ColumnName;
                columnName = columnName.ToLower();

                if (column.IsKey)
                {
                    if (sbKey.Length > 0)
                    {
                        sbKey.Append("\r\n\tAND ");
                    }
                    else
                    {
                        sbKey.Append("\t");
                    }
                    sbKey.Append(columnName);
                    sbKey.Append(" = ?");
                }
            }

            table = table.ToLower();

            // With no key columns, the result is a bare DELETE FROM with no trailing line break
            // and no WHERE clause.
            string sReturn = "DELETE FROM " + table + "";
            if (sbKey.Length > 0)
            {
                sReturn += "\r\nWHERE\r\n" + sbKey.ToString() + "\r\n";
            }

            return sReturn;
        }

        /// <summary>
        /// INSERT スクリプトを作成する。
        /// </summary>
        public string GetInsertScript(string catalog, string schema, string table)
        {
            StringBuilder sb = new StringBuilder();

            List<DatabaseColumn> columnList = new List<DatabaseColumn>();
            // Column names and placeholders are built in lockstep, so the n-th ? lines up with the
            // n-th column; three columns give three "\t?" lines.
            _database.GetTableColumnList(catalog, schema, table, columnList);

            StringBuilder sbValue = new StringBuilder("");
            foreach (DatabaseColumn column in columnList)
            {
                if (sb.Length > 0)
                {
                    sb.Append(",\r\n");
                    sbValue.Append(",\r\n");
                }

                sb.Append("\t");
                sbValue.Append("\t");

                string columnName = column.ColumnName;
                columnName = columnName.ToLower();
                sb.Append(columnName);

                sbValue.Append("?");
            }

            table = table.ToLower();

            string sColumnScript;
            sColumnScript = sb.ToString();

            String sReturn;
            sReturn = "INSERT INTO " + table + "\r\n" +
                "(\r\n" +
                sColumnScript + "\r\n";
            sReturn += ")\r\n";
            sReturn += "VALUES\r\n";
            sReturn += "(";
            sReturn += "\r\n";
            sReturn += sbValue.ToString();
            sReturn += "\r\n)\r\n";

            return sReturn;
        }

        /// <summary>
        /// INSERT スクリプトを作成する。
        /// </summary>
        public string GetInsertScript(string catalog, string schema, string table, 
            List<DatabaseColumn> columns)
        {
            // Uses the caller's columns instead of querying the database, so the list may be a
            // subset or a reordering of the table's columns; catalog and schema are unused, and
            // the output format matches the other overload.
            StringBuilder sb = new StringBuilder();

            StringBuilder sbValue = new StringBuilder("");
            foreach (DatabaseColumn column in columns)
            {
                if (sb.Length > 0)
                {
                    sb.Append(",\r\n");
                    sbValue.Append(",\r\n");
                }

                sb.Append("\t");
                sbValue.Append("\t");

                string columnName = column.ColumnName;
                columnName = columnName.ToLower();
                sb.Append(columnName);

                sbValue.Append("?");
            }

            table = table.ToLower();

            string sColumnScript;
            sColumnScript = sb.ToString();

            string sReturn;
            sReturn = "INSERT INTO " + table + "\r\n" +
                "(\r\n" +
                sColumnScript + "\r\n";
            sReturn += ")\r\n";
            sReturn += "VALUES\r\n";
            sReturn += "(";
            sReturn += "\r\n";
            sReturn += sbValue.ToString();
            sReturn += "\r\n)\r\n";

            return sReturn;
        }

        public string GetDropScript(string catalog, string schema, string table)
        {
            StringBuilder sb = new StringBuilder();
            // The table name is used exactly as given, without lowercasing, and catalog and schema
            // are ignored.
            sb.Append("DROP TABLE " + table);
            return sb.ToString();
        }
    }
}
