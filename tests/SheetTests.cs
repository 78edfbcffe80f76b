/*
 * Exercises the grid and script sheets of ScriptForm, plus the older GridFormOld, against the pg
 * and mariadb test databases opened through TestSupport. Each test opens a MainForm or a bare
 * connection and seeds its own rows. In finally it removes rows with id 50 and above and the memo
 * rows it inserted, so none of them outlive the test. Dialogs raised by paste, delete, execute and
 * find are answered through TestSupport.Answering, and the texts it returns are asserted as the
 * messages the user would see. Copy and paste are checked through the clipboard text.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace Oratorio.Tests
{
    /// <summary>
    /// Table and query sheets (ScriptForm) on the test databases.
    /// </summary>
    public class SheetTests
    {
        /// <summary>
        /// Finds the grid row whose first cell holds the given id, comparing both as Int32 so that
        /// a long column value still matches. Rows without a bound item, such as the new-row line,
        /// are skipped, and Single throws if the id is absent or repeated.
        /// </summary>
        static int RowOf(DataGridView grid, object id)
        {
            return grid.Rows.Cast<DataGridViewRow>().Single(r => r.DataBoundItem != null && Convert.ToInt32(r.Cells[0].Value) == Convert.ToInt32(id)).Index;
        }

        [Theory]
        [InlineData("pg")]
        [InlineData("mariadb")]
        public void TableGridWritesEditsDeletesAndPastesToTheTable(string db)
        {
            MainForm main = TestSupport.OpenMainForm(db);
            DatabaseContext database = main.Database;
            // Clears rows left by an earlier failed run before seeding row 50, which the edit and
            // delete steps below work on.
            TestSupport.Execute(database, "DELETE FROM emp WHERE id >= 50");
            TestSupport.Execute(database, "INSERT INTO emp (id, name, dept) VALUES (50, 'Edit', 'a')");
            try
            {
                ScriptForm form = main.CreateGridForm(database.CurrentCatalogName, database.CurrentSchemaName, "emp", false);
                DataGridView grid = form.GridCtrl;
                ScriptFormGridControl control = TestSupport.Find<ScriptFormGridControl>(form, "_gridControl");

                int row = RowOf(grid, 50);
                grid.CurrentCell = grid[0, grid.NewRowIndex];
                grid.ClearSelection();
                grid.Rows[row].Selected = true;
                // Two tab-separated rows of id, name and dept, the second with an empty dept. They
                // become new records 60 and 61, and row 50 is still found by id afterwards, so the
                // selected row was not overwritten.
                Clipboard.SetText("60\tPasted\tp\r\n61\tTwo\t\r\n");
                // The paste must raise no dialog at all; an empty result shows the answer callback
                // was never used.
                Assert.Empty(TestSupport.Answering(() => control.CallEditAction(ProgramUtility.CallEditActionModes.PASTE), f => DialogResult.OK));
                Assert.Equal("Pasted", TestSupport.Scalar(database, "SELECT name FROM emp WHERE id = 60"));
                Assert.Equal("Two", TestSupport.Scalar(database, "SELECT name FROM emp WHERE id = 61"));

                int changes = 0;
                // Counts CellValueChanged events to show the edit fires it; one or two are
                // accepted, and the query below confirms the value reached the table.
                grid.CellValueChanged += delegate { changes++; };
                // Column 2 is dept; the row is looked up again rather than reusing row, because
                // the paste added rows to the grid.
                grid.CurrentCell = grid[2, RowOf(grid, 50)];
                grid.BeginEdit(true);
                grid.EditingControl.Text = "edited";
                grid.EndEdit();
                Assert.InRange(changes, 1, 2);
                Assert.Equal("edited", TestSupport.Scalar(database, "SELECT dept FROM emp WHERE id = 50"));

                grid.ClearSelection();
                grid.Rows[RowOf(grid, 50)].Selected = true;
                // Delete asks exactly one confirmation, and answering Yes removes the record from
                // the table, not only from the grid.
                var shown = TestSupport.Answering(() => control.CallEditAction(ProgramUtility.CallEditActionModes.DELETE), f => DialogResult.Yes);
                Assert.Equal(new[] { "Remove record from database?" }, shown);
                Assert.Equal(0L, Convert.ToInt64(TestSupport.Scalar(database, "SELECT COUNT(*) FROM emp WHERE id = 50")));
            }
            finally
            {
                TestSupport.Execute(database, "DELETE FROM emp WHERE id >= 50");
                TestSupport.Close(main);
            }
        }

        [Fact]
        public void CopiedRowPastesBackWhenAValueHoldsALineBreakAndATab()
        {
            MainForm main = TestSupport.OpenMainForm("pg");
            DatabaseContext database = main.Database;
            // The note holds CR LF and a tab, the same characters that separate rows and cells in
            // clipboard text, and it is passed as a query parameter.
            TestSupport.Execute(database, "INSERT INTO memo VALUES (?, 'nl')", "two\r\nlines\tx");
            try
            {
                ScriptForm form = main.CreateGridForm("oradb", "public", "memo", false);
                DataGridView grid = form.GridCtrl;
                ScriptFormGridControl control = TestSupport.Find<ScriptFormGridControl>(form, "_gridControl");
                grid.CurrentCell = grid[0, grid.NewRowIndex];
                grid.ClearSelection();
                grid.Rows.Cast<DataGridViewRow>().Single(r => "nl".Equals(r.Cells[1].Value)).Selected = true;
                control.CallEditAction(ProgramUtility.CallEditActionModes.COPY);
                TestSupport.Answering(() => control.CallEditAction(ProgramUtility.CallEditActionModes.PASTE), f => DialogResult.OK);
                // Two matching rows mean the pasted copy kept the note whole instead of splitting
                // it across rows or cells.
                Assert.Equal(2L, Convert.ToInt64(TestSupport.Scalar(database, "SELECT COUNT(*) FROM memo WHERE note = ? AND tag = 'nl'", "two\r\nlines\tx")));
            }
            finally
            {
                // Removes both copies; note = 'lines' also catches a fragment that a split paste
                // would leave as its own note.
                TestSupport.Execute(database, "DELETE FROM memo WHERE note LIKE 'two%' OR note = 'lines'");
                TestSupport.Close(main);
            }
        }

        [Fact]
        public void OldGridSheetRefreshesItsSchemaTableCopiesCellsAndReportsRejectedEdits()
        {
            DatabaseContextOdbc database = TestSupport.Connect("pg");
            // The other schema gets its own emp table, whose first row has id 7, which tells it
            // apart from public.emp.
            TestSupport.CreateOtherSchema(database);
            GridFormOld form = new GridFormOld(database, GridFormOld.SheetTypes.Table);
            form.Show();
            try
            {
                form.DoQueryTable("oradb", "other", "emp");
                // After the refresh, row 0 must still show the other schema's id 7.
                form.OnDataRefresh(null, EventArgs.Empty);
                DataGridView grid = form.GridCtrl;
                Assert.Equal(7, Convert.ToInt32(grid[0, 0].Value));

                // A sentinel text: after copying a two-cell selection in the old sheet, the
                // clipboard must still hold it unchanged.
                Clipboard.SetText("before");
                grid.ClearSelection();
                grid[0, 0].Selected = true;
                grid[1, 0].Selected = true;
                form.OnEditCopy(null, EventArgs.Empty);
                Assert.Equal("before", Clipboard.GetText());

                form.DoQueryTable("oradb", "public", "emp");
                object name = grid[1, 0].Value;
                grid.CurrentCell = grid[1, 0];
                grid.BeginEdit(true);
                // The text exceeds the name column's length, so the update fails with the
                // database's "value too long" error once the current cell moves to row 1.
                grid.EditingControl.Text = "longer than twenty characters";
                grid.EndEdit();
                var shown = TestSupport.Answering(() => grid.CurrentCell = grid[1, 1], f => DialogResult.OK);
                Assert.Contains("value too long", shown.Single());
                // After the rejection, both the grid cell and the stored row keep the original
                // name.
                Assert.Equal(name, grid[1, 0].Value);
                Assert.Equal(name, TestSupport.Scalar(database, "SELECT name FROM emp WHERE id = ?", grid[0, 0].Value));
            }
            finally
            {
                form.Close();
                TestSupport.DropOtherSchema(database);
                database.Close();
            }
        }

        [Fact]
        public void TableWithoutKeyCannotDeleteRows()
        {
            MainForm main = TestSupport.OpenMainForm("pg");
            try
            {
                ScriptForm form = main.CreateGridForm("oradb", "public", "memo", false);
                // memo has no key, so its sheet forbids deleting rows, while emp allows it.
                Assert.False(form.GridCtrl.AllowUserToDeleteRows);
                Assert.True(main.CreateGridForm("oradb", "public", "emp", false).GridCtrl.AllowUserToDeleteRows);
            }
            finally
            {
                TestSupport.Close(main);
            }
        }

        [Fact]
        public void SeveralStatementsRunInOneTransactionThatIsCommittedOnlyWhenAsked()
        {
            MainForm main = TestSupport.OpenMainForm("pg");
            DatabaseContext database = main.Database;
            try
            {
                ScriptForm form = main.CreateEditForm();
                // Two statements, separated by a semicolon and a line break, run before a single
                // commit prompt.
                form.EditControl.TextBox.Text = "INSERT INTO memo VALUES ('tx', 'one');\r\nUPDATE memo SET tag = 'two' WHERE note = 'tx';";
                // Answering No to that one question rolls back both statements, so the insert
                // leaves no row.
                var shown = TestSupport.Answering(form.ExecuteScript, f => DialogResult.No);
                Assert.Equal(new[] { "Execute success.\r\nCommit transaction?" }, shown);
                Assert.Equal(0L, Convert.ToInt64(TestSupport.Scalar(database, "SELECT COUNT(*) FROM memo WHERE note = 'tx'")));
                Assert.Contains("-- #Rollback success.", TestSupport.Log(main));

                // The same script is run again and answered Yes; the update's tag is then visible,
                // and the log records the update count and the commit.
                TestSupport.Answering(form.ExecuteScript, f => DialogResult.Yes);
                Assert.Equal("two", TestSupport.Scalar(database, "SELECT tag FROM memo WHERE note = 'tx'"));
                Assert.Contains("-- #Update 1 record(s).", TestSupport.Log(main));
                Assert.Contains("-- #Commit success.", TestSupport.Log(main));
            }
            finally
            {
                TestSupport.Execute(database, "DELETE FROM memo WHERE note = 'tx'");
                TestSupport.Close(main);
            }
        }

        [Fact]
        public void EmptyScriptAndFailingStatementAreReported()
        {
            MainForm main = TestSupport.OpenMainForm("pg");
            try
            {
                ScriptForm form = main.CreateEditForm();
                // Text made only of whitespace counts as empty and is refused before anything
                // runs.
                form.EditControl.TextBox.Text = " \r\n ";
                Assert.Equal(new[] { "Input sql." }, TestSupport.Answering(form.ExecuteScript, f => DialogResult.OK));

                // With AutoCommit on there is no commit prompt; the failure message repeats the
                // failing statement on its second line.
                form.AutoCommit = true;
                form.EditControl.TextBox.Text = "UPDATE no_such_table SET x = 1";
                var shown = TestSupport.Answering(form.ExecuteScript, f => DialogResult.OK);
                Assert.StartsWith("Execute failed.\r\nUPDATE no_such_table SET x = 1\r\n", shown.Single());
                Assert.Contains("-- #Execute failed. ", TestSupport.Log(main));
            }
            finally
            {
                TestSupport.Close(main);
            }
        }

        [Fact]
        public void FindMovesToTheNextCellHoldingTheText()
        {
            MainForm main = TestSupport.OpenMainForm("pg");
            try
            {
                ScriptForm form = main.CreateGridForm("oradb", "public", "emp", false);
                form.GridCtrl.CurrentCell = form.GridCtrl[0, 0];
                int step = 0;
                // The callback sees every dialog. It fills in the find form twice and cancels it
                // on the third showing, and it acknowledges any other dialog, here the not-found
                // message.
                var shown = TestSupport.Answering(form.ShowFindForm, dialog =>
                {
                    FindTextForm find = dialog as FindTextForm;
                    if (find == null)
                    {
                        return DialogResult.OK;
                    }
                    find.TargetText = ++step == 1 ? "BOB" : "nothing like it";
                    return step <= 2 ? DialogResult.OK : DialogResult.Cancel;
                });
                // The first search finds "BOB"; the second, for absent text, is followed by "Not
                // found."; the third Find is cancelled.
                Assert.Equal(new[] { "Find", "Find", "Not found.", "Find" }, shown);
                // "BOB" matched "Bob" at row 1, column 1 (name), so the search ignores case, and
                // the failed second search leaves the cell there.
                Assert.Equal(1, form.GridCtrl.CurrentCell.RowIndex);
                Assert.Equal(1, form.GridCtrl.CurrentCell.ColumnIndex);
            }
            finally
            {
                TestSupport.Close(main);
            }
        }

        [Fact]
        public void FindColumnMovesTheCurrentCellToTheColumn()
        {
            MainForm main = TestSupport.OpenMainForm("pg");
            try
            {
                ScriptForm form = main.CreateGridForm("oradb", "public", "emp", false);
                form.GridCtrl.CurrentCell = form.GridCtrl[0, 2];
                TestSupport.Answering(TestSupport.Field<ToolStripMenuItem>(main, "_findColumnMenuItem").PerformClick, dialog =>
                {
                    ((FindColumnForm)dialog).ColumnName = "De";
                    return DialogResult.OK;
                });
                // The partial name "De" reaches dept at column 2, and the row the cell started on,
                // 2, is kept.
                Assert.Equal(2, form.GridCtrl.CurrentCell.ColumnIndex);
                Assert.Equal(2, form.GridCtrl.CurrentCell.RowIndex);
            }
            finally
            {
                TestSupport.Close(main);
            }
        }

        [Fact]
        public void ScriptAndGridAreSavedToFiles()
        {
            MainForm main = TestSupport.OpenMainForm("pg");
            try
            {
                string folder = TestSupport.NewFolder();
                ScriptForm form = main.CreateEditForm();
                // Non-ASCII text checks that the script survives a save and a reopen unchanged;
                // the save also renames the sheet to the file name.
                form.EditControl.TextBox.Text = "SELECT '日本語' AS word";
                form.SaveFile(Path.Combine(folder, "a.sql"));
                Assert.Equal("a.sql", form.Text);

                ScriptForm opened = main.CreateEditForm();
                opened.OpenFile(Path.Combine(folder, "a.sql"));
                Assert.Equal("SELECT '日本語' AS word", opened.EditControl.TextBox.Text);

                ScriptForm grid = main.CreateEditForm();
                grid.DoQueryScript("SELECT * FROM emp ORDER BY id");
                grid.SaveFileFromGrid(Path.Combine(folder, "emp.csv"));
                // The CSV is read back as Shift_JIS. An empty dept is written as nothing after the
                // last comma, and O'Neil needs no quoting.
                Encoding shiftJis = Encoding.GetEncoding("Shift_JIS");
                Assert.Equal("id,name,dept\r\n1,Alice,sales\r\n2,Bob,\r\n3,O'Neil,dev\r\n", File.ReadAllText(Path.Combine(folder, "emp.csv"), shiftJis));

                grid.DoQueryScript("SELECT note, tag FROM memo WHERE tag = 'a'");
                grid.SaveFileFromGrid(Path.Combine(folder, "memo.csv"));
                // A value holding quotes is wrapped in quotes with each inner quote doubled, so
                // say "hi" becomes "say ""hi""".
                Assert.Equal("note,tag\r\n\"say \"\"hi\"\"\",a\r\n", File.ReadAllText(Path.Combine(folder, "memo.csv"), shiftJis));
            }
            finally
            {
                TestSupport.Close(main);
            }
        }

        [Fact]
        public void EditMenuCopiesAndSelectsTheFocusedGrid()
        {
            MainForm main = TestSupport.OpenMainForm("pg");
            try
            {
                ScriptForm form = main.CreateGridForm("oradb", "public", "emp", false);
                form.GridCtrl.Focus();
                form.GridCtrl.ClearSelection();
                form.GridCtrl[1, 0].Selected = true;
                Assert.True(form.IsCallEditActionEnable(ProgramUtility.CallEditActionModes.COPY));
                // A new query sheet that has run nothing reports copy as unavailable.
                Assert.False(new ScriptForm(main.Database, ScriptForm.SheetTypes.Query).IsCallEditActionEnable(ProgramUtility.CallEditActionModes.COPY));
                TestSupport.Field<ToolStripMenuItem>(main, "_copyMenuItem").PerformClick();
                // The main menu's copy acts on the focused grid: the cell at column 1 of row 0 is
                // the first employee's name.
                Assert.Equal("Alice", Clipboard.GetText());

                TestSupport.Field<ToolStripMenuItem>(main, "_selectAllMenuItem").PerformClick();
                // Select all selects every cell, so the count is three columns times the row
                // count.
                Assert.Equal(form.GridCtrl.RowCount * 3, form.GridCtrl.SelectedCells.Count);
            }
            finally
            {
                TestSupport.Close(main);
            }
        }

        [Fact]
        public void CopyWithTypeCopiesTheSelectedRowsUnderNamesAndTypes()
        {
            MainForm main = TestSupport.OpenMainForm("mariadb");
            try
            {
                ScriptForm form = main.CreateGridForm("oradb", null, "emp", false);
                form.GridCtrl.ClearSelection();
                form.GridCtrl.Rows[0].Selected = true;
                ScriptFormGridControl control = TestSupport.Find<ScriptFormGridControl>(form, "_gridControl");
                TestSupport.Field<ToolStripMenuItem>(control, "_copyWithTypeMenuItem").PerformClick();
                // Tab-separated with CR LF endings: a header of column names, then one line of
                // types with their lengths, then the values of the selected row.
                Assert.Equal("id\tname\tdept\r\nINT(2)*\tVARCHAR(80)*\tVARCHAR(40)\r\n1\tAlice\tsales\r\n", Clipboard.GetText());
            }
            finally
            {
                TestSupport.Close(main);
            }
        }
    }
}
