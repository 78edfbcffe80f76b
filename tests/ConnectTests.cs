/*
 * Drives the connection dialogs through their named controls, which TestSupport.Find looks up,
 * instead of through mouse input. ConnectDetailForm is tested on its own: a setting object is
 * handed in, some controls are edited, and OK must write them back into that same object while
 * leaving the other fields alone. The ConnectListForm tests first use ConnectSettingStore to save
 * settings into a fresh settings home, so the list shows exactly those entries. They then select
 * one, type credentials and press the login button. The attempt runs on the thread held in
 * _connectThread, so the helpers pump messages until the form closes or the attempt ends.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Oratorio.Tests
{
    /// <summary>
    /// The connect dialogs: ConnectDetailForm edits a setting, ConnectListForm saves and connects.
    /// </summary>
    public class ConnectTests
    {
        /// <summary>
        /// Sets no user or password; callers add them to the setting or type them into the list
        /// form's text boxes.
        /// </summary>
        static ConnectSettingData PostgreSqlSetting(string name)
        {
            ConnectSettingData setting = new ConnectSettingData();
            setting.SettingName = name;
            setting.SettingMethod = "ODBC(General)";
            setting.Driver = "PostgreSQL Unicode";
            setting.Server = "localhost";
            setting.Port = "5432";
            setting.Database = "oradb";
            return setting;
        }

        [Fact]
        public void ConnectDetailFormWritesItsFieldsIntoTheSetting()
        {
            ConnectDetailForm form = new ConnectDetailForm();
            ConnectSettingData setting = PostgreSqlSetting("before");
            setting.Uid = "orauser";
            form.Setting = setting;
            form.Show();
            // Showing the form loads the setting into the controls, so the port can be read back
            // before any edit.
            Assert.Equal("5432", TestSupport.Find<TextBox>(form, "_portText").Text);

            TestSupport.Find<TextBox>(form, "_settingNameText").Text = "after";
            // Index 1 of the method combo is the entry that must be stored as ODBC(Oracle) below.
            TestSupport.Find<ComboBox>(form, "_connectMethodCombo").SelectedIndex = 1;
            TestSupport.Find<ComboBox>(form, "_dbqCombo").Text = "ORCL";
            TestSupport.Find<TextBox>(form, "_optionsText").Text = "X=1";
            TestSupport.Find<Button>(form, "_okButton").PerformClick();

            Assert.Equal(DialogResult.OK, form.DialogResult);
            Assert.Equal("after", setting.SettingName);
            Assert.Equal("ODBC(Oracle)", setting.SettingMethod);
            Assert.Equal("ORCL", setting.Dbq);
            Assert.Equal("X=1", setting.SettingOptions);
            // Driver and Uid were not edited, so OK must keep their values and not clear them.
            Assert.Equal("PostgreSQL Unicode", setting.Driver);
            Assert.Equal("orauser", setting.Uid);
        }

        [Fact]
        public void ConnectDetailFormRefusesAnEmptySettingName()
        {
            ConnectDetailForm form = new ConnectDetailForm();
            form.Show();
            // A form given no setting starts on ODBC(General), with a setting whose name is empty.
            Assert.Equal("ODBC(General)", TestSupport.Find<ComboBox>(form, "_connectMethodCombo").Text);
            // Answering OK only dismisses the message box; the form must stay open and the setting
            // must keep its empty name.
            var shown = TestSupport.Answering(TestSupport.Find<Button>(form, "_okButton").PerformClick, f => DialogResult.OK);
            Assert.Equal(new[] { "Input setting name." }, shown);
            Assert.True(form.Visible);
            Assert.Equal("", form.Setting.SettingName);
            form.Close();
        }

        /// <summary>
        /// Shows the list with the saved settings, selects one, and presses Connect.
        /// </summary>
        static ConnectListForm Connect(int index, string uid, string pwd, Func<Form, DialogResult> answer, out System.Collections.Generic.List<string> shown)
        {
            // Showing the list form reads the saved settings. Clearing the selection first leaves
            // the given index as the only selected item.
            ConnectListForm form = new ConnectListForm();
            form.Show();
            ListView list = TestSupport.Find<ListView>(form, "_settingList");
            list.SelectedIndices.Clear();
            list.SelectedIndices.Add(index);
            TestSupport.Find<TextBox>(form, "_userIdText").Text = uid;
            TestSupport.Find<TextBox>(form, "_passwordText").Text = pwd;
            shown = TestSupport.Answering(() =>
            {
                TestSupport.Find<Button>(form, "_loginButton").PerformClick();
                // The login does not finish inside the click. The loop pumps messages while the
                // form is visible and _newButton is disabled, so it ends on a successful close or
                // when the button is enabled again. A 20-second limit makes a hung connect fail
                // the test instead of blocking it.
                Stopwatch wait = Stopwatch.StartNew();
                while (form.Visible && TestSupport.Find<Button>(form, "_newButton").Enabled == false && wait.Elapsed.TotalSeconds < 20)
                {
                    Application.DoEvents();
                }
            }, answer);
            return form;
        }

        [Fact]
        public void ConnectListFormConnectsWithTheSelectedSetting()
        {
            // A fresh settings home starts the store empty, so indexes 0 and 1 are exactly the two
            // settings added here.
            TestSupport.NewSettingsHome();
            ConnectSettingStore store = new ConnectSettingStore();
            // Setting 0 has only a name, so connecting with it must stop at the missing-option
            // message.
            store.Add(new ConnectSettingData());
            store[0].SettingName = "empty";
            store.Add(PostgreSqlSetting("pg"));
            store.Save();

            System.Collections.Generic.List<string> shown;
            // A wrong password shows a message beginning with "Database Connect failed." and
            // leaves the form without a Database.
            ConnectListForm failed = Connect(1, "orauser", "wrong", f => DialogResult.OK, out shown);
            Assert.StartsWith("Database Connect failed.", shown[0]);
            Assert.Null(failed.Database);
            failed.Close();

            ConnectListForm empty = Connect(0, "", "", f => DialogResult.OK, out shown);
            Assert.Equal(new[] { "Setting option not inputed." }, shown);
            empty.Close();

            // The PostgreSQL driver in setting 1 must produce the PostgreSQL-specific context,
            // already connected.
            ConnectListForm connected = Connect(1, "orauser", "orapass", f => DialogResult.OK, out shown);
            Assert.Equal(DialogResult.OK, connected.DialogResult);
            Assert.IsType<DatabaseContextOdbcPostgreSql>(connected.Database);
            Assert.True(connected.Database.Connected);
            connected.Database.Close();

            // Reloading from disk shows that the password typed in the form was saved into setting
            // 1, and that the selected index was remembered.
            ConnectSettingStore saved = new ConnectSettingStore();
            saved.Load();
            Assert.Equal("orapass", saved[1].Pwd);
            Assert.Equal(1, Properties.Settings.Default.LatestSettingIndex);
        }

        [Fact]
        public void ConnectAttemptIsNotRepeatedAndIsClosedWhenCancelled()
        {
            TestSupport.NewSettingsHome();
            ConnectSettingStore store = new ConnectSettingStore();
            store.Add(PostgreSqlSetting("slow"));
            // This option makes each connect wait about a second, so the attempt is still running
            // when the double-click and cancel below arrive.
            store[0].SettingOptions = "ConnSettings=SELECT pg_sleep(1)";
            store.Save();

            ConnectListForm form = new ConnectListForm();
            form.Show();
            ListView list = TestSupport.Find<ListView>(form, "_settingList");
            list.SelectedIndices.Add(0);
            TestSupport.Find<TextBox>(form, "_userIdText").Text = "orauser";
            TestSupport.Find<TextBox>(form, "_passwordText").Text = "orapass";
            TestSupport.Find<Button>(form, "_loginButton").PerformClick();
            // Reading the field right after the click captures the attempt's thread.
            Thread attempt = TestSupport.Field<Thread>(form, "_connectThread");

            // The double-click handler is invoked through reflection. While an attempt runs, it
            // must leave the same thread in _connectThread instead of starting a second one.
            form.GetType().GetMethod("_settingList_MouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, new object[] { list, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0) });
            Assert.Same(attempt, TestSupport.Field<Thread>(form, "_connectThread"));

            // After cancel, messages are pumped until the thread has ended. From then on the
            // form's Database must report that it is not connected.
            TestSupport.Find<Button>(form, "_cancelButton").PerformClick();
            while (attempt.IsAlive)
            {
                Application.DoEvents();
            }
            Assert.False(form.Database.Connected);
        }
    }
}
