/*
 * Exercises the object tree of a connected MainForm. It expands the Schemas node and clicks the
 * table menu items, which are reached through their private fields via TestSupport.Field. Tables
 * sit at Nodes[0].Nodes[0], the Tables group under the database root, and the selected node is
 * what the menu items act on. An item that opens a sheet leaves it as the active MDI child, which
 * ClickForSheet returns. Export answers the export dialog with a folder, format and filter, then
 * reads back the file named after the table with the lower-case format as its extension.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace Oratorio.Tests
{
    /// <summary>
    /// The object tree's nodes and its table menu on the test databases.
    /// </summary>
    public class ObjectTreeTests
    {
        static TreeNode SelectTable(MainForm main, string table)
        {
            TreeView tree = TestSupport.Tree(main).TreeView;
            // Single fails if the table is missing or listed twice.
            tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == table);
            return tree.SelectedNode;
        }

        static ScriptForm ClickForSheet(MainForm main, string menuItem)
        {
            TestSupport.Field<ToolStripMenuItem>(TestSupport.Tree(main), menuItem).PerformClick();
            // Relies on the newly opened sheet becoming the active MDI child.
            return (ScriptForm)main.ActiveMdiChild;
        }

        [Fact]
        public void SchemasNodeListsEachSchemaWithItsTablesAndViews()
        {
            MainForm main = TestSupport.OpenMainForm("pg");
            try
            {
                // Nodes[2] is Schemas, after Tables and Views.
                TreeNode schemas = TestSupport.Tree(main).TreeView.Nodes[0].Nodes[2];
                // Each expand loads the children of that node. A schema node holds a Tables group
                // and a Views group, each expanded in turn.
                schemas.Expand();
                TreeNode publicNode = schemas.Nodes.Cast<TreeNode>().Single(n => n.Text == "public");
                publicNode.Nodes[0].Expand();
                publicNode.Nodes[1].Expand();
                Assert.Equal(new[] { "emp", "memo", "sales" }, publicNode.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal(new[] { "emp_view" }, publicNode.Nodes[1].Nodes.Cast<TreeNode>().Select(n => n.Text));
            }
            finally
            {
                TestSupport.Close(main);
            }
        }

        [Fact]
        public void SchemasNodeOfAContextWithoutSchemasStaysCollapsed()
        {
            MainForm main = TestSupport.OpenMainForm("mariadb");
            try
            {
                TreeNode schemas = TestSupport.Tree(main).TreeView.Nodes[0].Nodes[2];
                // The MariaDB context throws NotSupportedException, whose message is shown in a
                // box. The node stays collapsed and its first child is still a reload node.
                var shown = TestSupport.Answering(schemas.Expand, f => DialogResult.OK);
                Assert.StartsWith("Specified method is not supported.", shown.Single());
                Assert.False(schemas.IsExpanded);
                Assert.True(ObjectTreeData.IsReloadNode(schemas.Nodes[0]));
            }
            finally
            {
                TestSupport.Close(main);
            }
        }

        [Fact]
        public void EditScriptMenusOpenQuerySheetsHoldingTheScripts()
        {
            MainForm main = TestSupport.OpenMainForm("pg");
            try
            {
                SelectTable(main, "emp");
                DatabaseScriptGenerator generator = main.Database.ScriptGenerator;
                // The expected scripts come from the same generator, so this checks which script
                // each menu item opens.
                var expected = new[]
                {
                    new { Item = "_selectMenuItem", Script = generator.GetSelectScript("oradb", "public", "emp") },
                    new { Item = "_selectAsteriskMenuItem", Script = generator.GetSelectAsteriskScript("oradb", "public", "emp") },
                    new { Item = "_selectWhereMenuItem", Script = generator.GetSelectWhereScript("oradb", "public", "emp") },
                    new { Item = "_insertScriptMenuItem", Script = generator.GetInsertScript("oradb", "public", "emp") },
                    new { Item = "_updateScriptMenuItem", Script = generator.GetUpdateScript("oradb", "public", "emp") },
                    new { Item = "_deleteScriptMenuItem", Script = generator.GetDeleteScript("oradb", "public", "emp") },
                    new { Item = "_createSubMenu", Script = generator.GetCreateTableScript("oradb", "public", "emp") },
                    new { Item = "_dropScriptMenuItem", Script = generator.GetDropScript("oradb", "public", "emp") },
                };
                foreach (var menu in expected)
                {
                    ScriptForm sheet = ClickForSheet(main, menu.Item);
                    Assert.Equal(ScriptForm.SheetTypes.Query, sheet.SheetType);
                    // Line breaks are normalised to LF on both sides before comparing.
                    Assert.Equal(menu.Script.Replace("\r\n", "\n"), sheet.EditControl.TextBox.Text.Replace("\r\n", "\n"));
                }
                // Each of the eight items opened its own sheet.
                Assert.Equal(8, main.MdiChildren.Length);
            }
            finally
            {
                TestSupport.Close(main);
            }
        }

        [Fact]
        public void OpenGridNewRecordCopyNameAndPropertyActOnTheSelectedTable()
        {
            MainForm main = TestSupport.OpenMainForm("mariadb");
            try
            {
                SelectTable(main, "sales");
                Assert.Equal("sales", ClickForSheet(main, "_openMenuItem").Text);
                // New record opens a grid positioned on its new row.
                Assert.True(ClickForSheet(main, "_newRecordMenuItem").GridCtrl.CurrentRow.IsNewRow);

                TestSupport.Field<ToolStripMenuItem>(TestSupport.Tree(main), "_copyNameMenuItem").PerformClick();
                Assert.Equal("sales", Clipboard.GetText());

                TestSupport.Field<ToolStripMenuItem>(TestSupport.Tree(main), "_propertyMenuItem").PerformClick();
                TableDefineForm property = (TableDefineForm)main.ActiveMdiChild;
                DataGridView columns = property.GetSelectedDataGridView();
                Assert.Equal(new object[] { "id", "sold", "amount" }, columns.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
                // Column 2 shows NOT NULL only for id, and an empty string for nullable columns.
                Assert.Equal(new object[] { "NOT NULL", "", "" }, columns.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[2].Value));

                // Tab 1 lists the indexes: row 0 is PRIMARY, unique, on id.
                TestSupport.Find<TabControl>(property, "_tabPanel").SelectedIndex = 1;
                DataGridView indexes = property.GetSelectedDataGridView();
                Assert.Equal("PRIMARY", indexes[0, 0].Value);
                Assert.Equal("UNIQUE", indexes[1, 0].Value);
                Assert.Equal("id", indexes[2, 0].Value);
            }
            finally
            {
                TestSupport.Close(main);
            }
        }

        static string Export(MainForm main, TreeNode table, string folder, ExportForm.Formats format, string filter)
        {
            table.TreeView.SelectedNode = table;
            // The answer fills in the export dialog and accepts it.
            TestSupport.Answering(TestSupport.Field<ToolStripMenuItem>(TestSupport.Tree(main), "_exportMenuItem").PerformClick, dialog =>
            {
                ExportForm export = (ExportForm)dialog;
                export.Folder = folder;
                export.Format = format;
                export.Filter = filter;
                return DialogResult.OK;
            });
            // For example, table memo in CSV format is read from folder\memo.csv, using
            // Encoding.Default.
            return File.ReadAllText(Path.Combine(folder, table.Text + "." + format.ToString().ToLower()), Encoding.Default);
        }

        [Theory]
        [InlineData("pg")]
        [InlineData("mariadb")]
        public void ExportWritesCsvTsvAndSqlFilesOfTheTable(string db)
        {
            MainForm main = TestSupport.OpenMainForm(db);
            try
            {
                string folder = TestSupport.NewFolder();
                // The CSV header wraps each column name in brackets and quotes. Every value is
                // quoted, and an empty tag becomes "".
                Assert.Equal("\"[note]\",\"[tag]\"\r\n\"plain\",\"\"\r\n",
                    Export(main, SelectTable(main, "memo"), folder, ExportForm.Formats.CSV, "WHERE note = 'plain'"));
                // TSV uses tabs and doubles a quote inside a value.
                Assert.Equal("\"[note]\"\t\"[tag]\"\r\n\"say \"\"hi\"\"\"\t\"a\"\r\n",
                    Export(main, SelectTable(main, "memo"), folder, ExportForm.Formats.TSV, "WHERE tag = 'a'"));
                // The filter "WHERE " with nothing after it still exports all three emp rows.
                // Splitting on the INSERT header gives one piece more than the number of
                // statements.
                string sql = Export(main, SelectTable(main, "emp"), folder, ExportForm.Formats.SQL, "WHERE ");
                Assert.Equal(3, sql.Split(new[] { "INSERT INTO emp\r\n(\r\n\tid,\r\n\tname,\r\n\tdept\r\n)\r\nVALUES\r\n(" }, System.StringSplitOptions.None).Length - 1);
                // Values are quoted even when numeric, a null is written as NULL, and each
                // statement ends with a semicolon on its own line.
                Assert.Contains("\r\n\t'2',\r\n\t'Bob',\r\n\tNULL\r\n)\r\n;\r\n", sql);
                // A single quote inside a value is doubled.
                Assert.Contains("\r\n\t'O''Neil',", sql);
            }
            finally
            {
                TestSupport.Close(main);
            }
        }

        [Fact]
        public void ExportOfATableUnderASchemaNodeReadsThatSchema()
        {
            MainForm main = TestSupport.OpenMainForm("pg");
            // The other schema is created before the tree reads Schemas, and it is dropped in
            // finally.
            TestSupport.CreateOtherSchema(main.Database);
            try
            {
                TreeNode schemas = TestSupport.Tree(main).TreeView.Nodes[0].Nodes[2];
                schemas.Expand();
                // Nodes[0] of the other schema is its Tables group. The exported row 7 shows that
                // the export read that schema, not public.
                TreeNode tables = schemas.Nodes.Cast<TreeNode>().Single(n => n.Text == "other").Nodes[0];
                tables.Expand();
                Assert.Equal("\"[id]\",\"[name]\"\r\n\"7\",\"Other\"\r\n",
                    Export(main, tables.Nodes[0], TestSupport.NewFolder(), ExportForm.Formats.CSV, ""));
            }
            finally
            {
                TestSupport.DropOtherSchema(main.Database);
                TestSupport.Close(main);
            }
        }
    }
}
