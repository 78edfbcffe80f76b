/*
 * Runs the ODBC database contexts against the live test databases "pg" (PostgreSQL) and "mariadb".
 * Both hold the tables emp, memo and sales and the view emp_view in catalog oradb.
 * TestSupport.Connect yields a context class chosen by driver, and the tests check what each one
 * reads: catalog and schema names, object lists, column metadata and indexes.
 * DatabaseScriptGenerator builds its SQL from a context's column list. The last test therefore
 * uses GivenColumns, a context that returns fixed columns, to reach key and nullable columns the
 * live tables lack. Scripts use CRLF line breaks and tab indents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Oratorio.Tests
{
    /// <summary>
    /// The contexts' schema reading and the script generator on PostgreSQL and MariaDB.
    /// </summary>
    public class DatabaseTests
    {
        /// <summary>
        /// PostgreSQL gets its own subclass, which reports "public" as the current schema. MariaDB
        /// uses the base ODBC context, whose schema is null.
        /// </summary>
        [Theory]
        [InlineData("pg", typeof(DatabaseContextOdbcPostgreSql), "public")]
        [InlineData("mariadb", typeof(DatabaseContextOdbc), null)]
        public void ConnectPicksTheContextByDriver(string db, Type contextType, string schema)
        {
            using (DatabaseContextOdbc database = TestSupport.Connect(db))
            {
                Assert.Equal(contextType, database.GetType());
                Assert.Equal("oradb", database.CurrentCatalogName);
                Assert.Equal(schema, database.CurrentSchemaName);
            }
        }

        [Fact]
        public void ConnectFailureIsADatabaseContextException()
        {
            // Replace puts "wrong" in front of the existing password value, so only the password
            // differs from a working connect string.
            string wrongPassword = TestSupport.ConnectString("pg").Replace("PWD=", "PWD=wrong");
            Assert.Throws<DatabaseContextException>(() => DatabaseContextOdbc.Connect(wrongPassword));
        }

        [Theory]
        [InlineData("pg")]
        [InlineData("mariadb")]
        public void TablesViewsAndSchemasAreListed(string db)
        {
            using (DatabaseContextOdbc database = TestSupport.Connect(db))
            {
                string catalog = database.CurrentCatalogName, schema = database.CurrentSchemaName;
                // Assert.Equal compares sequences in order, so both drivers must return the names
                // in exactly this order.
                Assert.Equal(new[] { "emp", "memo", "sales" }, database.GetTableList(catalog, schema));
                Assert.Equal(new[] { "emp_view" }, database.GetViewList(catalog, schema));
                if (db == "pg")
                {
                    Assert.Contains("public", database.GetSchemaList());
                }
                else
                {
                    // The MariaDB context has no schema listing and throws NotSupportedException;
                    // the object tree reports this when its Schemas node is expanded.
                    Assert.Throws<NotSupportedException>(() => database.GetSchemaList());
                }
            }
        }

        /// <summary>
        /// GetTableColumnList appends to a list the caller supplies instead of returning one, so
        /// this helper creates the list.
        /// </summary>
        static List<DatabaseColumn> Columns(DatabaseContext database, string table)
        {
            List<DatabaseColumn> columns = new List<DatabaseColumn>();
            database.GetTableColumnList(database.CurrentCatalogName, database.CurrentSchemaName, table, columns);
            return columns;
        }

        [Fact]
        public void ColumnListTakesNullableAndLengthFromTheDriver()
        {
            using (DatabaseContextOdbc database = TestSupport.Connect("mariadb"))
            {
                List<DatabaseColumn> emp = Columns(database, "emp");
                Assert.Equal(new[] { "id", "name", "dept" }, emp.Select(c => c.ColumnName));
                // Index is the zero-based position of the column in the table.
                Assert.Equal(new[] { 0, 1, 2 }, emp.Select(c => c.Index));
                Assert.Equal(new[] { false, false, true }, emp.Select(c => c.IsNullable));
                // TypeAndSize joins the type and the length, as in VARCHAR(40); a DATE column has
                // no size part.
                Assert.Equal("VARCHAR(40)", emp[2].TypeAndSize);
                Assert.Equal("DATE", Columns(database, "sales")[1].TypeAndSize);
                // id carries the primary key (see the index test), yet the column list marks no
                // column as a key.
                Assert.DoesNotContain(emp, c => c.IsKey);
            }
            using (DatabaseContextOdbc database = TestSupport.Connect("pg"))
            {
                // psqlodbc leaves IS_NULLABLE null, and only "YES" counts as nullable.
                List<DatabaseColumn> emp = Columns(database, "emp");
                // Skip(1) leaves name and dept.
                Assert.Equal(new[] { "varchar", "varchar" }, emp.Skip(1).Select(c => c.TypeName));
                Assert.DoesNotContain(emp, c => c.IsNullable);
            }
        }

        [Theory]
        [InlineData("pg", "emp_pkey")]
        [InlineData("mariadb", "PRIMARY")]
        public void IndexListGroupsTheColumnsOfEachIndex(string db, string primaryKey)
        {
            using (DatabaseContextOdbc database = TestSupport.Connect(db))
            {
                // On PostgreSQL, other.emp has an index named emp_pkey as well.
                if (db == "pg") TestSupport.CreateOtherSchema(database);
                // The other schema is dropped in finally even when an assertion fails, so later
                // PostgreSQL tests see only public.
                try
                {
                    DatabaseObjectIndex[] indexes = database.GetIndexList(database.CurrentCatalogName, database.CurrentSchemaName, "emp");
                    // Single also proves that the emp_pkey of other.emp was not mixed into this
                    // list.
                    DatabaseObjectIndex key = indexes.Single(i => i.ObjectName == primaryKey);
                    DatabaseObjectIndex byName = indexes.Single(i => i.ObjectName == "emp_name_idx");
                    Assert.Equal(2, indexes.Length);
                    Assert.True(key.IsUnique);
                    Assert.Equal(new[] { "id" }, key.ColumnList.Select(c => c.ColumnName));
                    Assert.False(byName.IsUnique);
                    Assert.Equal(new[] { "name", "dept" }, byName.ColumnList.Select(c => c.ColumnName));
                    // In an index's ColumnList, Index is the position within the index (0 and 1).
                    // It is not the column's table position, which is 1 for name and 2 for dept.
                    Assert.Equal(new[] { 0, 1 }, byName.ColumnList.Select(c => c.Index));
                }
                finally
                {
                    if (db == "pg") TestSupport.DropOtherSchema(database);
                }
            }
        }

        [Theory]
        [InlineData("pg")]
        [InlineData("mariadb")]
        public void ScriptsAreBuiltFromTheColumnList(string db)
        {
            using (DatabaseContextOdbc database = TestSupport.Connect(db))
            {
                DatabaseScriptGenerator generator = database.ScriptGenerator;
                string catalog = database.CurrentCatalogName, schema = database.CurrentSchemaName;
                // The generator reads the live column list; both databases give the same
                // lower-case names.
                Assert.Equal("SELECT\r\n\tid,\r\n\tname,\r\n\tdept\r\nFROM\r\n\temp\r\n", generator.GetSelectScript(catalog, schema, "emp"));
                Assert.Equal("SELECT * FROM emp", generator.GetSelectAsteriskScript(catalog, schema, "emp"));
                Assert.Equal("INSERT INTO emp\r\n(\r\n\tid,\r\n\tname,\r\n\tdept\r\n)\r\nVALUES\r\n(\r\n\t?,\r\n\t?,\r\n\t?\r\n)\r\n",
                    generator.GetInsertScript(catalog, schema, "emp"));
                // memo has no key columns, so UPDATE sets every column and neither UPDATE nor
                // DELETE gets a WHERE clause.
                Assert.Equal("UPDATE memo SET\r\n\tnote = ?,\r\n\ttag = ?\r\n", generator.GetUpdateScript(catalog, schema, "memo"));
                Assert.Equal("DELETE FROM memo", generator.GetDeleteScript(catalog, schema, "memo"));
                // Only the start is compared, because column types are spelled differently by each
                // driver.
                Assert.StartsWith("CREATE TABLE emp\r\n(\r\n\tid ", generator.GetCreateTableScript(catalog, schema, "emp"));
                Assert.Equal("DROP TABLE emp", generator.GetDropScript(catalog, schema, "emp"));
                // The generated INSERT runs as it is.
                Assert.Equal(1, TestSupport.Execute(database, generator.GetInsertScript(catalog, schema, "memo"), "generated", "t"));
                // The generated row is deleted again so that memo holds the same rows on every
                // run.
                Assert.Equal(1, TestSupport.Execute(database, "DELETE FROM memo WHERE note = ?", "generated"));
            }
        }

        /// <summary>
        /// A context whose column list is given, for the generator's key rules.
        /// </summary>
        class GivenColumns : DatabaseContextCommon
        {
            /// <summary>
            /// These columns are returned on every request.
            /// </summary>
            readonly DatabaseColumn[] _columns;

            public GivenColumns(params DatabaseColumn[] columns) : base(new System.Data.Odbc.OdbcConnection())
            {
                _columns = columns;
            }

            /// <summary>
            /// Appends the given columns whatever catalog, schema or table is asked for.
            /// </summary>
            public override void GetTableColumnList(string catalog, string schema, string tableName, List<DatabaseColumn> list)
            {
                list.AddRange(_columns);
            }
        }

        /// <summary>
        /// TypeLength is a string, as the drivers' lengths are.
        /// </summary>
        static DatabaseColumn Column(string name, string type, string length, bool key, bool nullable)
        {
            DatabaseColumn column = new DatabaseColumn();
            column.ColumnName = name;
            column.TypeAndSize = type;
            column.TypeLength = length;
            column.IsKey = key;
            column.IsNullable = nullable;
            return column;
        }

        [Fact]
        public void KeyColumnsMakeTheWhereAndPrimaryKeyClauses()
        {
            // ID and CODE are keys and not nullable; NAME is nullable.
            DatabaseScriptGenerator generator = new DatabaseScriptGenerator(new GivenColumns(
                Column("ID", "NUMBER", "10", true, false),
                Column("CODE", "CHAR", "2", true, false),
                Column("NAME", "VARCHAR2", "20", false, true)));

            // Names are lower-cased. A column that is not nullable gets NOT NULL, and the key
            // columns form a PRIMARY KEY block in column order.
            Assert.Equal("CREATE TABLE emp\r\n(\r\n\tid NUMBER(10) NOT NULL,\r\n\tcode CHAR(2) NOT NULL,\r\n\tname VARCHAR2(20),\r\n"
                + "\tPRIMARY KEY\r\n\t(\r\n\t\tid,\r\n\t\tcode\r\n\t)\r\n)\r\n", generator.GetCreateTableScript(null, null, "EMP"));
            // The key columns make the WHERE clause, joined with AND, and the ORDER BY list.
            Assert.Equal("SELECT\r\n\tid,\r\n\tcode,\r\n\tname\r\nFROM\r\n\temp\r\nWHERE\r\n\tid = ?\r\n\tAND code = ?\r\nORDER BY\r\n\tid,\r\n\tcode\r\n",
                generator.GetSelectWhereScript(null, null, "EMP"));
            // UPDATE sets every column, the keys included, and matches the row by its keys.
            Assert.Equal("UPDATE emp SET\r\n\tid = ?,\r\n\tcode = ?,\r\n\tname = ?\r\nWHERE\r\n\tid = ?\r\n\tAND code = ?\r\n",
                generator.GetUpdateScript(null, null, "EMP"));
            Assert.Equal("DELETE FROM emp\r\nWHERE\r\n\tid = ?\r\n\tAND code = ?\r\n", generator.GetDeleteScript(null, null, "EMP"));
            // DROP keeps the table name as given, EMP, unlike the other scripts, which lower-case
            // it.
            Assert.Equal("DROP TABLE EMP", generator.GetDropScript(null, null, "EMP"));
        }
    }
}
