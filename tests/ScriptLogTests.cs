/*
 * Drives the main window's script log through its public output method and its context menu items,
 * then reads the log back from the rich text box it hosts. Each test shows a real MainForm and
 * closes it in finally, so a failed assertion still closes the window.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Oratorio.Tests
{
    public class ScriptLogTests
    {
        [Fact]
        public void LogLinesEndWithOneLineBreakAndKeepTheirColour()
        {
            MainForm main = new MainForm();
            main.Show();
            try
            {
                main.OutputScriptLogLine("plain");
                main.OutputScriptLogLine("red\n", Color.Red);
                main.OutputScriptLogLine("blue\r\n", Color.Blue);
                ScriptLogControl log = main.Controls.OfType<ScriptLogControl>().Single();
                RichTextBox text = log.Controls.OfType<RichTextBox>().Single();
                // Four entries, not three or five: each call adds exactly one line break whatever
                // ending the text had, and that last break leaves an empty final line.
                Assert.Equal(new[] { "plain", "red", "blue", "" }, text.Lines);
                // Selects the three characters of "red" to read its colour back through
                // SelectionColor; comparing ToArgb values compares the colour itself rather than
                // the named Color.
                text.Select(text.Text.IndexOf("red"), 3);
                Assert.Equal(Color.Red.ToArgb(), text.SelectionColor.ToArgb());

                // The clear item is a private field, so it is fetched by name and clicked the way
                // a user would.
                TestSupport.Field<ToolStripMenuItem>(log, "_clearMenuItem").PerformClick();
                Assert.Equal("", text.Text);
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void SaveAsReportsAFileThatCannotBeWritten()
        {
            MainForm main = new MainForm();
            main.Show();
            try
            {
                ScriptLogControl log = main.Controls.OfType<ScriptLogControl>().Single();
                // Root may write nearly anywhere, but not into /sys.
                var shown = TestSupport.Answering(TestSupport.Field<ToolStripMenuItem>(log, "_saveAsMenuItem").PerformClick, dialog =>
                {
                    // Any dialog other than the save dialog, such as the error message, is
                    // answered Yes, and its text still ends up in shown.
                    if (dialog.Text != "Save As")
                    {
                        return DialogResult.Yes;
                    }
                    // Replaces the default name in the save dialog's combo box; the expected
                    // message shows ".log" being appended to a name with no extension.
                    dialog.Controls.OfType<ComboBox>().Single(c => c.Text == "script.log").Text = "/sys/kernel/notes";
                    dialog.Controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
                    return DialogResult.OK;
                });
                Assert.StartsWith("Access to the path \"/sys/kernel/notes.log\" is denied.", shown.Last());
            }
            finally
            {
                main.Close();
            }
        }
    }
}
