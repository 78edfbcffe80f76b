using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Oratorio.Tests
{
    /// <summary>
    /// The test databases that .ci/databases makes, and the modal dialogs that a test answers.
    /// </summary>
    static class TestSupport
    {
        public static string ConnectString(string db)
        {
            return db == "pg"
                ? Setting("ORATORIO_TEST_PG", "DRIVER={PostgreSQL Unicode};SERVER=127.0.0.1;PORT=5432;DATABASE=oradb;UID=orauser;PWD=orapass")
                : Setting("ORATORIO_TEST_MARIADB", "DRIVER={MariaDB Unicode};SERVER=127.0.0.1;PORT=3306;DATABASE=oradb;UID=orauser;PWD=orapass");
        }

        static string Setting(string name, string fallback)
        {
            return Environment.GetEnvironmentVariable(name) ?? fallback;
        }

        public static DatabaseContextOdbc Connect(string db)
        {
            return DatabaseContextOdbc.Connect(ConnectString(db));
        }

        public static object Scalar(DatabaseContext database, string sql, params object[] values)
        {
            DbCommand command = database.CreateCommand(sql);
            foreach (object value in values)
            {
                command.Parameters.Add(database.CreateParameter(null, value));
            }
            return command.ExecuteScalar();
        }

        public static int Execute(DatabaseContext database, string sql, params object[] values)
        {
            DbCommand command = database.CreateCommand(sql);
            foreach (object value in values)
            {
                command.Parameters.Add(database.CreateParameter(null, value));
            }
            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// On PostgreSQL, the schema "other" holding its own table emp (one row, id 7). The test
        /// drops it again with DropOtherSchema.
        /// </summary>
        public static void CreateOtherSchema(DatabaseContext database)
        {
            DropOtherSchema(database);
            Execute(database, "CREATE SCHEMA other");
            Execute(database, "CREATE TABLE other.emp (id integer PRIMARY KEY, name varchar(20))");
            Execute(database, "INSERT INTO other.emp VALUES (7, 'Other')");
        }

        public static void DropOtherSchema(DatabaseContext database)
        {
            Execute(database, "DROP SCHEMA IF EXISTS other CASCADE");
        }

        /// <summary>
        /// A main window connected to the test database, as Database > Connect leaves it.
        /// </summary>
        public static MainForm OpenMainForm(string db)
        {
            MainForm main = new MainForm();
            main.Show();
            main.Database = Connect(db);
            ObjectTreeControl tree = Tree(main);
            tree.Database = main.Database;
            tree.RefreshNode();
            return main;
        }

        public static ObjectTreeControl Tree(MainForm main)
        {
            return main.Controls.OfType<ObjectTreeControl>().Single();
        }

        public static string Log(MainForm main)
        {
            return main.Controls.OfType<ScriptLogControl>().Single().Controls.OfType<RichTextBox>().Single().Text;
        }

        public static void Close(MainForm main)
        {
            if (main.Database != null)
            {
                main.Database.Close();
            }
            main.Close();
            main.Dispose();
        }

        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "oratorio-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Points the program's settings folder (ApplicationData) at a new empty folder.
        /// </summary>
        public static string NewSettingsHome()
        {
            string folder = NewFolder();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
            return folder;
        }

        /// <summary>
        /// Runs action and answers each modal dialog it opens; returns the text each one showed.
        /// </summary>
        public static List<string> Answering(Action action, Func<Form, DialogResult> answer)
        {
            List<string> shown = new List<string>();
            // Mono keeps the last DialogResult when a form is shown again, so a showing is
            // answered once until the form hides.
            HashSet<Form> answered = new HashSet<Form>();
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form.Modal && form.Visible && answered.Add(form))
                    {
                        form.VisibleChanged += delegate { if (!form.Visible) answered.Remove(form); };
                        FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        shown.Add(text != null ? (string)text.GetValue(form) : form.Text);
                        form.DialogResult = answer(form);
                    }
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
            return shown;
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// A designer field (menu item, control) of a form or control.
        /// </summary>
        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }
    }
}
