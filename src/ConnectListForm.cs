/*
 * Shows the saved connection settings in a list, lets the user add, edit and delete them, and
 * opens a connection for the selected one. Each list item's Tag holds its ConnectSettingData, and
 * list index i matches store index i, so every add, edit or delete updates both and then saves the
 * store. Connecting builds an ODBC connection string, saves the settings and the chosen index, and
 * then opens the connection on a worker thread. The worker reports back to the UI thread by Invoke
 * on the success or fail delegate. While the thread field is non-null, RefreshButtonEnable keeps
 * the buttons disabled; on success the form closes with DialogResult.OK and the caller reads
 * Database.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Configuration;
using System.Data.Common;
using System.Data.Odbc;
using System.Threading;

namespace Oratorio
{
    public partial class ConnectListForm : Form
    {
        /// <summary>
        /// Assigned by the worker thread once a connection opens, and read by the caller after the
        /// dialog returns OK.
        /// </summary>
        private DatabaseContextCommon _database;
        public DatabaseContextCommon Database
        {
            get { return _database; }
            set { _database = value; }
        }

        protected ConnectSettingStore _settings = new ConnectSettingStore();
        /// <summary>
        /// These hold the setting and connection string for the current attempt. They are written
        /// on the UI thread before the worker starts and read only by _connectThread_Start, because
        /// ThreadStart takes no arguments.
        /// </summary>
        protected ConnectSettingData _trySettingData;
        protected string _tryConnectString;

        /// <summary>
        /// Both callbacks run on the UI thread through Invoke; the exception argument is null on
        /// success.
        /// </summary>
        protected delegate void ConnectResultDelegate(Exception ex);
        protected ConnectResultDelegate _connectSuccessDelegate;
        protected ConnectResultDelegate _connectFailDelegate;
        /// <summary>
        /// Non-null from the start of an attempt until the fail handler clears it;
        /// RefreshButtonEnable locks every button while it is set.
        /// </summary>
        private Thread _connectThread;

        public ConnectListForm()
        {
            InitializeComponent();
        }

        private void ConnectListForm_Load(object sender, EventArgs e)
        {
            // The texts of these controls, including the form itself, are replaced from resources
            // keyed by this form's full type name.
            Control[] enableControlList = new Control[] { 
                this,
                _newButton, 
                _editButton, 
                _deleteButton,
                _settingNameLabel,
                _userIdLabel, 
                _passwordLabel, 
                _donotSaveCertCheck, 
                _loginButton, 
                _cancelButton };
            ProgramUtility.LoadControlStringsFromResource(enableControlList, this.GetType().FullName);

            // A column header is not a Control, so its text is loaded separately, with the
            // designer text passed along.
            _nameColumn.Text = ProgramUtility.LoadStringsFromResource(this.GetType(), "_nameColumn", _nameColumn.Text);

            if (System.IO.File.Exists(_settings.SettingPath))
            {
                // 設定ファイルが存在するならば設定一覧画面表示可能
                _settings.Load();
                // Items are added in store order, so a list index can be used directly as a store
                // index.
                for (int i = 0; i < _settings.Count; i++)
                {
                    ConnectSettingData setting = _settings[i];
                    ListViewItem item = _settingList.Items.Add(setting.SettingName);
                    item.Tag = setting;
                }
            }

            // Reselects the setting from the last connect attempt only if that index still exists;
            // for example, with 3 items a saved index of 3 is ignored.
            int latestSelectIndex = Properties.Settings.Default.LatestSettingIndex;
            if (_settingList.Items.Count > latestSelectIndex)
            {
                _settingList.SelectedIndices.Add(latestSelectIndex);
            }

            // Brings buttons and fields in line with the selection, including the case where
            // nothing was selected.
            RefreshButtonEnable();
        }

        private void _newButton_Click(object sender, EventArgs e)
        {
            ConnectDetailForm dlg = new ConnectDetailForm();
            // A cancelled detail dialog leaves both the list and the store unchanged.
            if (dlg.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            ConnectSettingData setting = dlg.Setting;
            ListViewItem item = _settingList.Items.Add(setting.SettingName);
            item.Tag = setting;

            // Appended at the end of the store, matching the item just appended to the list.
            _settings.Add(setting);
            _settings.Save();

            // Clearing first makes the new item the only selection, which fills the credential
            // fields through SelectedIndexChanged.
            _settingList.SelectedItems.Clear();
            item.Selected = true;
        }

        private void _editButton_Click(object sender, EventArgs e)
        {
            if (_settingList.SelectedIndices.Count != 1)
            {
                return;
            }

            ConnectDetailForm dlg = new ConnectDetailForm();
            dlg.Setting = (ConnectSettingData)_settingList.SelectedItems[0].Tag;
            // The dialog edits a copy, so the stored object stays unchanged if the user cancels.
            dlg.Setting = new ConnectSettingData(dlg.Setting);

            if (dlg.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            // 選択中の接続情報を上書きする
            ListViewItem item = _settingList.SelectedItems[0];
            item.Tag = dlg.Setting;
            item.Text = dlg.Setting.SettingName;

            // The list index addresses the same entry in the store because the two are kept in
            // parallel.
            _settings[_settingList.SelectedIndices[0]] = dlg.Setting;
            _settings.Save();

            _settingList.SelectedItems.Clear();
            item.Selected = true;
        }

        private void _settingList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Like the Connect button, only when it is enabled (not while an attempt runs).
            if (e.Button == MouseButtons.Left && _loginButton.Enabled)
            {
                _loginButton_Click(sender, e);
            }
        }

        private void _settingList_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshButtonEnable();
        }

        /// <summary>
        /// Derives every button and field state from the selection and the connect thread. Connect
        /// and Edit need exactly one selected item, and Delete needs at least one.
        /// </summary>
        protected void RefreshButtonEnable()
        {
            if (_connectThread != null)
            {
                _loginButton.Enabled = false;
                _deleteButton.Enabled = false;
                _editButton.Enabled = false;
                _newButton.Enabled = false;
                return;
            }

            _newButton.Enabled = true;
            _loginButton.Enabled = (_settingList.SelectedIndices.Count == 1);
            _deleteButton.Enabled = (_settingList.SelectedIndices.Count >= 1);
            _editButton.Enabled = (_settingList.SelectedIndices.Count == 1);
            if (_settingList.SelectedIndices.Count == 1)
            {
                _donotSaveCertCheck.Enabled = true;
                ConnectSettingData setting = (ConnectSettingData)_settingList.SelectedItems[0].Tag;
                // For a setting that keeps no credentials, Uid and Pwd are blanked on the object
                // itself, so the fields show empty and must be typed.
                if (setting.IsUnsaveCert())
                {
                    setting.Uid = "";
                    setting.Pwd = "";
                }
                else
                {
                    // save cert.
                    _userIdText.Enabled = true;
                    _passwordText.Enabled = true;
                }
                _userIdText.Enabled = true;
                _passwordText.Enabled = true;

                // _loginButton_Click reads these fields back into the setting.
                _userIdText.Text = setting.Uid;
                _passwordText.Text = setting.Pwd;
                _donotSaveCertCheck.Checked = setting.IsUnsaveCert();
                _settingName.Text = setting.SettingName;

            }
            else
            {
                // With zero or several items selected there is no single setting to show, so the
                // fields are cleared and locked.
                _userIdText.Enabled = false;
                _passwordText.Enabled = false;
                _donotSaveCertCheck.Enabled = false;

                _userIdText.Text = "";
                _passwordText.Text = "";
                _donotSaveCertCheck.Checked = false;
                _settingName.Text = "";
            }
        }

        protected void _connectThread_ConnectSuccess( Exception ex ) {
            // Setting DialogResult before Close makes ShowDialog return OK to the caller.
            DialogResult = DialogResult.OK;
            this.Close(); 
        }

        protected void _connectThread_ConnectFail( Exception ex ) {
            // Clearing the reference is what lets RefreshButtonEnable re-enable the buttons for
            // another attempt.
            _connectThread = null;
            ProgramUtility.ShowError(this, "Database Connect failed.", ex);
            RefreshButtonEnable();
        }

        /// <summary>
        /// Runs on the worker thread. Both ODBC method names go through
        /// DatabaseContextOdbc.Connect, which picks a subclass from the driver; any other method
        /// name throws NotSupportedException.
        /// </summary>
        private void _connectThread_Start( ) {
            try {
                if (_trySettingData.SettingMethod == "ODBC(General)") {
                    DatabaseContextOdbc conn = DatabaseContextOdbc.Connect(_tryConnectString);
                    _database = conn;
                }
                else if (_trySettingData.SettingMethod == "ODBC(Oracle)") {
                    DatabaseContextOdbc conn = DatabaseContextOdbc.Connect(_tryConnectString);
                    _database = conn;
                }
                else {
                    throw new NotSupportedException();
                }

                // If the dialog was closed meanwhile, the connection is not handed on but closed.
                if ( this.Visible )
                    Invoke(_connectSuccessDelegate, new object[] { null });
                else
                    _database.Close();
            }
            catch ( DatabaseContextException ex ) {
                // If the form is no longer visible, the failure is not reported.
                if ( this.Visible )
                    Invoke(_connectFailDelegate, new object[] { ex });
            }
        }

        /// <summary>
        /// Copies the credential fields into the selected setting, builds the connection string,
        /// saves the settings and the index, and then starts the background connect.
        /// </summary>
        private void _loginButton_Click(object sender, EventArgs e)
        {
            ConnectSettingData setting = (ConnectSettingData)_settingList.SelectedItems[0].Tag;
            setting.Uid = _userIdText.Text;
            setting.Pwd = _passwordText.Text;
            setting.SettingUnsaveCert = _donotSaveCertCheck.Checked ? "1" : "0";

            string connectString = "";
            // For example, Driver "X" gives the prefix "DRIVER={X};". The builder's key=value
            // pairs follow it directly, since the prefix already ends with a semicolon.
            if (setting.Driver.Length > 0) {
                connectString += "DRIVER={" + setting.Driver + "};";
            }

            DbConnectionStringBuilder conv = new DbConnectionStringBuilder( );
            foreach ( KeyValuePair<string, string> var in setting ) {
                // Keys starting with "__setting" are skipped, and so is DRIVER, because it was
                // already written with braces. Empty values are left out.
                if ( ! var.Key.StartsWith( "__setting" )
                         && ! var.Key.Equals( "DRIVER", StringComparison.OrdinalIgnoreCase ) 
                         && var.Value.Length != 0 ) {
                    conv.Add( var.Key.ToUpper(), var.Value ); 	 
                }
            }

            connectString += conv.ToString( );

            // The options are raw text, added after a semicolon without the builder's quoting.
            if ( setting.SettingOptions.Length > 0 ) {
                if ( connectString.Length > 0 ) {
                    connectString += ";";
                }
                connectString += setting.SettingOptions;
            }

            // This is reached only when the driver, every key value and the options are all empty.
            if ( connectString.Length == 0 ) {
                // no setting!
                MessageBox.Show(this, "Setting option not inputed.");
                return;
            }

            // 接続
            {
                // 接続試行前にログイン情報の更新をしておく
                int latestIndex = _settingList.SelectedIndices[0];
                // Credentials and the unsave flag are saved before connecting, so they persist
                // even if the attempt fails.
                _settings[latestIndex] = setting;
                _settings.Save();

                // 前回の情報として記憶
                Properties.Settings.Default.LatestSettingIndex = latestIndex;
                try {
                    // If saving the last index fails, the error is shown and no connection is
                    // attempted.
                    Properties.Settings.Default.Save();
                }
                catch ( ConfigurationException ex ) {
                    ProgramUtility.ShowError( ex );
                    return; 
                }

                _trySettingData = setting;
                _tryConnectString = connectString;

                _loginButton.Enabled = false;
                // The handlers are subscribed only once, so repeated attempts don't add them again
                // and run them twice per Invoke.
                if ( _connectSuccessDelegate == null )
                    _connectSuccessDelegate += _connectThread_ConnectSuccess;
                if ( _connectFailDelegate == null )
                    _connectFailDelegate += _connectThread_ConnectFail;

                _connectThread = new Thread(
                    new ThreadStart( _connectThread_Start ) );

                // Called after _connectThread is assigned, so every button is already disabled
                // when the thread starts.
                RefreshButtonEnable( );
                _connectThread.Start( );
            }
        }

        private void _deleteButton_Click(object sender, EventArgs e)
        {
            List<int> selectedIndices = new List<int>();
            foreach (int index in _settingList.SelectedIndices)
            {
                selectedIndices.Add(index);
            }

            // Removing from the highest index down keeps lower indices valid; with 1 and 3
            // selected, removing 1 first would shift item 3 to index 2.
            for (int i = selectedIndices.Count - 1; i >= 0; i--)
            {
                _settingList.Items.RemoveAt(selectedIndices[i]);
                _settings.RemoveAt(selectedIndices[i]);
            }
            // The store is saved once, after all removals.
            _settings.Save();
        }

        private void _cancelButton_Click(object sender, EventArgs e)
        {
            // Escape reaches here too, since this button is the form's CancelButton.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
