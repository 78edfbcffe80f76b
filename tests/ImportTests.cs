/*
 * Imports a CSV file into the memo table through ImportGridForm, opened as an MDI child of a
 * connected main window, on both test databases. The file's header row names memo's columns, and
 * the form must choose memo as its target from the file name. The finally block removes the
 * imported rows and closes the main window even when an assertion fails.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Oratorio.Tests
{
    public class ImportTests
    {
        [Theory]
        [InlineData("pg")]
        [InlineData("mariadb")]
        public void ImportInsertsTheRowsOfTheCsvFile(string db)
        {
            MainForm main = TestSupport.OpenMainForm(db);
            DatabaseContext database = main.Database;
            try
            {
                string file = Path.Combine(TestSupport.NewFolder(), "memo.csv");
                // The second row quotes a value that contains a comma and leaves tag empty.
                File.WriteAllText(file, "note,tag\r\nimported one,i\r\n\"imported, two\",\r\n");
                ImportGridForm form = new ImportGridForm();
                form.MdiParent = main;
                form.Show();
                form.OpenFile(file);
                Assert.Equal("memo", TestSupport.Field<ToolStripComboBox>(form, "_targetTableCombo").Text);

                TestSupport.Field<ToolStripButton>(form, "_importButton").PerformClick();
                // COUNT(*) comes back as a different numeric type on each driver, so it is
                // converted to long before comparing.
                Assert.Equal(2L, Convert.ToInt64(TestSupport.Scalar(database, "SELECT COUNT(*) FROM memo WHERE note LIKE 'imported%'")));
                Assert.Equal("i", TestSupport.Scalar(database, "SELECT tag FROM memo WHERE note = ?", "imported one"));
            }
            finally
            {
                // Both imported rows start with "imported", so one LIKE removes them and leaves
                // memo as it was.
                TestSupport.Execute(database, "DELETE FROM memo WHERE note LIKE 'imported%'");
                TestSupport.Close(main);
            }
        }
    }
}
