/*
 * Opens MainForm connected to the test PostgreSQL database and checks what its parts produce: the
 * object tree, grid sheets, query sheets, the table definition form and the disconnect command.
 * Each test closes the main window in finally, so a failed assertion leaves no windows behind.
 * Dialogs and message boxes are answered through TestSupport.Answering, which returns the texts
 * that were shown.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Oratorio.Tests
{
    /// <summary>
    /// What the main window does, on the test PostgreSQL database.
    /// </summary>
    public class MainFormTests
    {
        [Fact]
        public void RefreshNodeListsTheTablesOfTheDatabase()
        {
            MainForm main = TestSupport.OpenMainForm("pg");
            try
            {
                TreeView tree = TestSupport.Tree(main).TreeView;
                TreeNode root = tree.Nodes[0];
                Assert.Equal("Database [oradb]", root.Text);
                // The root holds three group nodes in this order, and the first of them, Tables,
                // lists the tables.
                Assert.Equal(new[] { "Tables", "Views", "Schemas" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal(new[] { "emp", "memo", "sales" }, root.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Contains("-- #Update object tree success.", TestSupport.Log(main));
            }
            finally
            {
                TestSupport.Close(main);
            }
        }

        [Fact]
        public void CreateGridFormFillsTheGridWithTheTable()
        {
            MainForm main = TestSupport.OpenMainForm("pg");
            try
            {
                // False opens the table's rows; true opens the grid positioned on its new row.
                ScriptForm form = main.CreateGridForm("oradb", "public", "emp", false);
                Assert.Equal("emp", form.Text);
                Assert.Same(main, form.MdiParent);
                // emp has three rows, and each grid column's Tag carries the DatabaseColumn it
                // shows.
                Assert.Equal(3, ((System.Data.DataTable)form.GridCtrl.DataSource).Rows.Count);
                Assert.Equal("name", ((DatabaseColumn)form.GridCtrl.Columns[1].Tag).ColumnName);

                ScriptForm newRecord = main.CreateGridForm("oradb", "public", "emp", true);
                Assert.True(newRecord.GridCtrl.CurrentRow.IsNewRow);
            }
            finally
            {
                TestSupport.Close(main);
            }
        }

        [Fact]
        public void CreateEditFormRunsASelectIntoTheGridAndTheLog()
        {
            MainForm main = TestSupport.OpenMainForm("pg");
            try
            {
                ScriptForm form = main.CreateEditForm();
                Assert.Equal(ScriptForm.SheetTypes.Query, form.SheetType);
                form.EditControl.TextBox.Text = "SELECT name FROM emp ORDER BY id";
                // Running the query fills the grid and writes the statement, ended by a semicolon,
                // and the row count to the log.
                form.ExecuteScript();

                Assert.Equal("Alice", form.GridCtrl[0, 0].Value);
                Assert.True(form.GridCtrl.Height > 0);
                Assert.Contains("SELECT name FROM emp ORDER BY id;", TestSupport.Log(main));
                Assert.Contains("-- Select 3 row(s).", TestSupport.Log(main));
            }
            finally
            {
                TestSupport.Close(main);
            }
        }

        [Fact]
        public void CreateTableDefineFormListsTheColumns()
        {
            MainForm main = TestSupport.OpenMainForm("pg");
            try
            {
                // The schema is passed as null here.
                main.CreateTableDefineForm("oradb", null, "emp");
                TableDefineForm form = main.MdiChildren.OfType<TableDefineForm>().Single();
                DataGridView grid = form.GetSelectedDataGridView();
                Assert.Equal(new object[] { "id", "name", "dept" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
                Assert.Equal("2", grid[4, 1].Value);

                // A repeated find goes on along the last row.
                grid.CurrentCell = grid[0, 2];
                // step counts the find dialogs. The first searches for "dept", the second for
                // "varchar", and the third is cancelled, which ends the loop. Starting on the dept
                // row, the search ends in column 1 of that same row.
                int step = 0;
                TestSupport.Answering(form.ShowFindForm, dialog =>
                {
                    ((FindTextForm)dialog).TargetText = ++step == 1 ? "dept" : "varchar";
                    return step <= 2 ? DialogResult.OK : DialogResult.Cancel;
                });
                Assert.Equal(1, grid.CurrentCell.ColumnIndex);
                Assert.Equal(2, grid.CurrentCell.RowIndex);
            }
            finally
            {
                TestSupport.Close(main);
            }
        }

        [Fact]
        public void DisconnectClosesTheContextAndClearsTheTree()
        {
            MainForm main = TestSupport.OpenMainForm("pg");
            DatabaseContext database = main.Database;
            ScriptForm sheet = main.CreateEditForm();
            TestSupport.Field<ToolStripMenuItem>(main, "_disconnectMenuItem").PerformClick();

            // Disconnect closes the context the window held, drops it and empties the tree. The
            // sheet opened before stays open.
            Assert.False(database.Connected);
            Assert.Null(main.Database);
            Assert.Empty(TestSupport.Tree(main).TreeView.Nodes);

            sheet.EditControl.TextBox.Text = "SELECT 1";
            // Running a script on a sheet after the disconnect only shows this message.
            var shown = TestSupport.Answering(sheet.ExecuteScript, form => DialogResult.OK);
            Assert.Equal(new[] { "データベースから切断したためスクリプトを実行できません。" }, shown);
            TestSupport.Close(main);
        }

        [Fact]
        public void OdbcAdministratorIsReportedMissingHere()
        {
            // No connection is needed here; the test machine has no ODBC administrator to launch,
            // and no Oracle TNS list either.
            MainForm main = new MainForm();
            main.Show();
            var shown = TestSupport.Answering(TestSupport.Field<ToolStripMenuItem>(main, "_odbcAdminMenuItem").PerformClick, f => DialogResult.OK);
            Assert.Equal(new[] { "ODBCデータソース管理が見つかりません。" }, shown);
            Assert.Null(Program.GetOracleTnsList());
            main.Close();
        }
    }
}
