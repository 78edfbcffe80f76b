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
                Assert.Equal(new[] { "plain", "red", "blue", "" }, text.Lines);
                text.Select(text.Text.IndexOf("red"), 3);
                Assert.Equal(Color.Red.ToArgb(), text.SelectionColor.ToArgb());

                TestSupport.Field<ToolStripMenuItem>(log, "_clearMenuItem").PerformClick();
                Assert.Equal("", text.Text);
            }
            finally
            {
                main.Close();
            }
        }
    }
}
