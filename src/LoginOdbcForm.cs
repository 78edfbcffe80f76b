/*
 * Login dialog that collects connection fields, turns them into an ODBC-style connection string
 * and opens a database context from it. On load it fills the driver and data-source lists from the
 * registry, the method list from ConnectTypeNames and the setting list from ConnectSettingStore.
 * It then reselects the last used setting name. Picking a setting copies its stored values into
 * the boxes, and picking a method enables, disables or clears boxes. Connect saves the fields
 * under the setting name, connects, keeps the result in Database and closes with OK; a
 * DatabaseContextException keeps the dialog open.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Oratorio
{
	public class LoginOdbcForm : Form
	{
		/// <summary>
		/// Display names for the method combo. Their order must match ConnectTypes, because the
		/// selected index is cast straight to that enum and RefreshFromData matches saved settings
		/// against these strings.
		/// </summary>
		protected static readonly string[] ConnectTypeNames = new string[] { "ODBC", 
				"Oracle (.NET Managed Provider)", 
				"Oracle 10(ODBC)", 
				"Oracle 9(ODBC)", 
				"SQL Server 2005(ODBC)" };

		protected enum ConnectTypes
		{
			OdbcDefault,

			OracleProvider,
			Oracle10,
			Oracle9,

			SqlServer2005
		}

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label _driverLabel;
		private System.Windows.Forms.ComboBox _driverCombo;
		private System.Windows.Forms.Button ctrlOk;
		private System.Windows.Forms.Button ctrlCancel;
		private System.Windows.Forms.Label _userLabel;
		private System.Windows.Forms.TextBox _userText;
		private System.Windows.Forms.TextBox _passwordText;
		private System.Windows.Forms.Label _passwordLabel;
		private System.Windows.Forms.TextBox _serverText;
		private System.Windows.Forms.Label _serverLabel;
		private System.Windows.Forms.TextBox _databaseText;
		private System.Windows.Forms.Label _databaseLabel;
		private System.Windows.Forms.Label _settingNameLabel;
		private System.Windows.Forms.ComboBox _settingCombo;
		private System.Windows.Forms.Label _dbqLabel;
		private System.Windows.Forms.TextBox _dbqText;
		private System.Windows.Forms.ComboBox _connectMethodCombo;
		private System.Windows.Forms.Label _connectMethodLabel;
		private System.Windows.Forms.TextBox _portText;
		private System.Windows.Forms.ComboBox _dataSourceCombo;
		private System.Windows.Forms.Label label1;

		/// <summary>
		/// Filled by a successful Connect; callers read it through Database after the dialog
		/// returns OK.
		/// </summary>
		protected DatabaseContextCommon _database;
		public DatabaseContextCommon Database
		{
			get
			{
				return _database;
			}
			set
			{
				_database = value;
			}
		}
		/// <summary>
		/// Saved connection settings. After load, entry i matches setting combo item i + 1, since
		/// item 0 is a blank entry.
		/// </summary>
		protected ConnectSettingStore _settings = new ConnectSettingStore();

		public LoginOdbcForm()
		{
			InitializeComponent();
		}

		private void ctrlOk_Click(object sender, EventArgs e)
		{
			// Disabled to stop a second click during a slow connect; finally re-enables it on
			// every exit path.
			ctrlOk.Enabled = false;
			try {
				string connectionStr = "";
				// The driver is added by hand with braces, ahead of the builder text: driver X
				// with user u gives DRIVER={X}; followed by the UID pair.
				if(_driverCombo.Text.Length > 0) {
					connectionStr += "DRIVER={" + _driverCombo.Text + "};";
				}

				// Only non-empty boxes add a key, so blank fields never reach the connection
				// string; the builder handles quoting of values.
				System.Data.Common.DbConnectionStringBuilder csTemp = new System.Data.Common.DbConnectionStringBuilder();
				if(_dataSourceCombo.Text.Length > 0) {
					csTemp.Add("DSN", _dataSourceCombo.Text);
				}
				if(_userText.Text.Length > 0) {
					csTemp.Add("UID", _userText.Text);
				}
				if(_passwordText.Text.Length > 0) {
					csTemp.Add("PWD", _passwordText.Text);
				}
				if(_serverText.Text.Length > 0) {
					csTemp.Add("SERVER", _serverText.Text);
				}
				if(_portText.Text.Length > 0) {
					csTemp.Add("PORT", _portText.Text);
				}
				if(_databaseText.Text.Length > 0) {
					csTemp.Add("DATABASE", _databaseText.Text);
				}
				if(_dbqText.Text.Length > 0) {
					csTemp.Add("DBQ", _dbqText.Text);
				}
				// Relies on ConnectTypeNames and the enum sharing one order; an index of -1
				// reaches the default case below.
				ConnectTypes method = (ConnectTypes)_connectMethodCombo.SelectedIndex;

				// Oracle10 packs host and port into SERVER, so db1 and 1521 give SERVER=db1:1521;
				// the separate PORT key stays in as well.
				if(method == ConnectTypes.Oracle10) {
					if(_serverText.Text.Length > 0 && _portText.Text.Length > 0) {
						csTemp.Remove("SERVER");
						csTemp.Add("SERVER", _serverText.Text + ":" + _portText.Text);
					}
				}
				connectionStr += csTemp.ToString();
				// Every box is empty, so the user is told and the dialog stays open.
				if(connectionStr.Length == 0) {
					MessageBox.Show(this, "項目がいずれも入力されていません。");
					return;
				}

				// The last used name is saved before connecting, and a config failure is only
				// reported, so the connect still goes ahead.
				Oratorio.Properties.Settings.Default.LatestSettingName = _settingCombo.Text;
				try {
					Oratorio.Properties.Settings.Default.Save();
				}
				catch(System.Configuration.ConfigurationException ex2) {
					ProgramUtility.ShowError(ex2);
				}

				// Only named settings are stored. The method is kept as its display text, which
				// RefreshFromData matches on later.
				if(_settingCombo.Text.Length > 0) {
					ConnectSettingData csd = new ConnectSettingData();
					csd.SettingName = _settingCombo.Text;
					csd.Uid = _userText.Text;
					csd.Pwd = _passwordText.Text;
					csd.Driver = _driverCombo.Text;
					csd.Server = _serverText.Text;
					csd.Database = _databaseText.Text;
					csd.Dbq = _dbqText.Text;
					csd.SettingMethod = _connectMethodCombo.Text;
					csd.Dsn = _dataSourceCombo.Text;
					csd.Port = _portText.Text;

					// A new name goes at Items.Count - 1, which, with the leading blank item,
					// equals the number of names listed at load. An existing name is removed and
					// reinserted at its old index, so each name appears once.
					int insertIndex = System.Math.Max(_settingCombo.Items.Count - 1, 0);
					for(int i = 0;i < _settings.Count;i++) {
						if(_settings[i].SettingName == _settingCombo.Text) {
							insertIndex = i;
							_settings.RemoveAt(i);
							break;
						}
					}
					_settings.Insert(insertIndex, csd);
					_settings.Save();
				}

				// Both Oracle ODBC modes and the plain ODBC modes open the same ODBC context; only
				// OracleProvider uses the managed provider, with the same string.
				switch(method) {
					case ConnectTypes.Oracle10:
					case ConnectTypes.Oracle9:
					{
						DatabaseContextOdbc db = DatabaseContextOdbc.Connect(connectionStr);
						_database = db;
						break;
					}
					case ConnectTypes.OdbcDefault:
					case ConnectTypes.SqlServer2005:
					{
						DatabaseContextOdbc db = DatabaseContextOdbc.Connect(connectionStr);
						_database = db;
						break;
					}
					case ConnectTypes.OracleProvider:
					{
						DatabaseContextProviderOracle db = DatabaseContextProviderOracle.Connect(connectionStr);
						_database = db;
						break;
					}
					default:
					{
						// Not caught below, so it leaves the handler once finally has re-enabled
						// the button.
						throw new NotSupportedException();
					}
				}
			}
			catch(DatabaseContextException ex) {
				// The error is shown and the dialog stays open for another attempt.
				ProgramUtility.ShowError(ex);
				return;
			}
			finally {
				ctrlOk.Enabled = true;
			}
			// Reached only after a context was opened.
			DialogResult = DialogResult.OK;
			this.Close();
		}

		private void LoginForm_Load(object sender, EventArgs e)
		{
			// Blank first entries let the user pick no driver or no data source; the sorted combos
			// keep the empty string at the top.
			_driverCombo.Items.Add("");
			Microsoft.Win32.RegistryKey subKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\ODBC\\ODBCINST.INI\\ODBC Drivers");
			// Without the machine driver key there are no drivers to offer, so the dialog reports
			// this and closes.
			if(subKey == null) {
				ProgramUtility.ShowError("ODBC driver listing failed.");
				Close();
				return;
			}
			try {
				string[] driverList = subKey.GetValueNames();
				foreach(string keyName in driverList) {
					_driverCombo.Items.Add(keyName);
				}
			}
			finally {
				subKey.Close();
			}

			_dataSourceCombo.Items.Add("");
			// User data sources come first, then machine ones not yet listed; a missing key is
			// skipped.
			subKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\ODBC\\ODBC.INI\\ODBC Data Sources");
			if(subKey != null) {
				try {
					string[] dataSourcesList = subKey.GetValueNames();
					foreach(string keyName in dataSourcesList) {
						_dataSourceCombo.Items.Add(keyName);
					}
				}
				finally {
					subKey.Close();
				}
			}

			subKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\ODBC\\ODBC.INI\\ODBC Data Sources");
			if(subKey != null) {
				try {
					string[] dataSourcesList = subKey.GetValueNames();
					foreach(string keyName in dataSourcesList) {
						if(_dataSourceCombo.Items.Contains(keyName) == false) {
							_dataSourceCombo.Items.Add(keyName);
						}
					}
				}
				finally {
					subKey.Close();
				}
			}

			foreach(string s in ConnectTypeNames) {
				_connectMethodCombo.Items.Add(s);
			}
			// Setting the index fires the method handler, which puts the boxes in the plain ODBC
			// state.
			_connectMethodCombo.SelectedIndex = 0;

			//Setting
			_settingCombo.Items.Add("");
			// Without a settings file the list holds only the blank entry.
			if(System.IO.File.Exists(_settings.SettingPath)) {
				_settings.Load();

				System.Collections.Generic.Dictionary<string, bool> dicValues = new Dictionary<string, bool>();
				for(int i = 0;i < _settings.Count;i++) {
					ConnectSettingData csd = _settings[i];
					// A repeated name is dropped from the store as well as the list, keeping the
					// first. i-- revisits the index that now holds the next entry, so store index
					// i stays at combo index i + 1.
					if(dicValues.ContainsKey(csd.SettingName)) {
						//重複は削除
						_settings.RemoveAt(i);
						i--;
					}
					else {
						dicValues.Add(csd.SettingName, true);
						_settingCombo.Items.Add(csd.SettingName);
					}
				}
			}

			// Selecting the remembered name fires the setting handler, which copies that setting
			// into the boxes; a name no longer listed leaves nothing selected.
			string settingName = Oratorio.Properties.Settings.Default.LatestSettingName;
			for(int i = 0;i < _settingCombo.Items.Count;i++) {
				if(_settingCombo.Items[i].ToString() == settingName) {
					_settingCombo.SelectedIndex = i;
					break;
				}
			}

		}

		/// <summary>
		/// Fills the boxes first and selects the method last, so a changed selection lets the
		/// method handler clear and disable the boxes that method does not use. Method text that
		/// matches no entry falls back to the first, plain ODBC.
		/// </summary>
		protected void RefreshFromData(ConnectSettingData settingData)
		{
			_userText.Text = settingData.Uid;
			_passwordText.Text = settingData.Pwd;
			_driverCombo.Text = settingData.Driver;
			_serverText.Text = settingData.Server;
			_databaseText.Text = settingData.Database;
			_dataSourceCombo.Text = settingData.Dsn;
			_dbqText.Text = settingData.Dbq;
			_portText.Text = settingData.Port;

			bool findMethod = false;
			for(int i = 0;i < _connectMethodCombo.Items.Count;i++) {
				if(_connectMethodCombo.Items[i].ToString() == settingData.SettingMethod) {
					_connectMethodCombo.SelectedIndex = i;
					findMethod = true;
					break;
				}
			}
			if(findMethod == false) {
				_connectMethodCombo.SelectedIndex = 0;
			}
		}

		private void _settingList_SelectedIndexChanged(object sender, EventArgs e)
		{
			int selectedIndex = _settingCombo.SelectedIndex;
			// Index 0 is the blank entry and -1 means typed text. Both, and any index past the
			// store, reset the boxes and set the method to plain ODBC.
			if(selectedIndex < 1 || selectedIndex > _settings.Count) {
				ConnectSettingData csd = new ConnectSettingData();
				RefreshFromData(csd);

				_userText.Text = "";
				_passwordText.Text = "";
				_driverCombo.Text = "";
				_serverText.Text = "";
				_databaseText.Text = "";
				_dbqText.Text = "";

				_connectMethodCombo.SelectedIndex = 0;
				return;
			}
			// The combo index is one ahead of the store, so item 2 reads _settings[1].
			selectedIndex--;

			ConnectSettingData settingData = _settings[selectedIndex];
			RefreshFromData(settingData);
		}

		/// <summary>
		/// Starts from the plain ODBC state, with every box on and default labels, and only the
		/// Oracle cases change it. The default case therefore restores everything after leaving an
		/// Oracle mode.
		/// </summary>
		private void _connectMethodList_SelectedIndexChanged(object sender, EventArgs e)
		{
			string serverLabelText = "Server(&S)";
			string dbqLabelText = "Path(&Q)";
			bool serverBoxEnable = true;
			bool databaseBoxEnable = true;
			bool portBoxEnable = true;
			bool driverBoxEnable = true;
			bool dataSourceBoxEnable = true;
			bool dbqBoxEnable = true;

			switch((ConnectTypes)_connectMethodCombo.SelectedIndex) {
				// The Oracle ODBC modes take a TNS name in the path box and clear server, database
				// and port.
				case ConnectTypes.Oracle10:
				{
					dbqLabelText = "TNS Name(&T)";
					_serverText.Text = "";
					_databaseText.Text = "";
					_portText.Text = "";
					serverBoxEnable = false;
					databaseBoxEnable = false;
					portBoxEnable = false;
					break;
				}
				case ConnectTypes.Oracle9:
				{
					dbqLabelText = "TNS Name(&T)";
					_serverText.Text = "";
					_databaseText.Text = "";
					_portText.Text = "";
					serverBoxEnable = false;
					databaseBoxEnable = false;
					portBoxEnable = false;
					break;
				}
				// The managed provider takes the TNS name in the server box and leaves only
				// server, user and password enabled.
				case ConnectTypes.OracleProvider:
				{
					serverLabelText = "TNS Name(&T)";
					databaseBoxEnable = false;
					portBoxEnable = false;
					driverBoxEnable = false;
					dataSourceBoxEnable = false;
					_databaseText.Text = "";
					_dataSourceCombo.Text = "";
					_portText.Text = "";
					_driverCombo.Text = "";
					_dbqText.Text = "";
					dbqBoxEnable = false;
					break;
				}
				default:
				{
					break;
				}
			}

			_serverLabel.Text = serverLabelText;
			_dbqLabel.Text = dbqLabelText;
			_serverText.Enabled = serverBoxEnable;
			_databaseText.Enabled = databaseBoxEnable;
			_portText.Enabled = portBoxEnable;
			_driverCombo.Enabled = driverBoxEnable;
			_dataSourceCombo.Enabled = dataSourceBoxEnable;
			_dbqText.Enabled = dbqBoxEnable;
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.Windows.Forms.Label _portLabel;
			this._driverLabel = new System.Windows.Forms.Label();
			this._driverCombo = new System.Windows.Forms.ComboBox();
			this.ctrlOk = new System.Windows.Forms.Button();
			this.ctrlCancel = new System.Windows.Forms.Button();
			this._userLabel = new System.Windows.Forms.Label();
			this._userText = new System.Windows.Forms.TextBox();
			this._passwordText = new System.Windows.Forms.TextBox();
			this._passwordLabel = new System.Windows.Forms.Label();
			this._serverText = new System.Windows.Forms.TextBox();
			this._serverLabel = new System.Windows.Forms.Label();
			this._databaseText = new System.Windows.Forms.TextBox();
			this._databaseLabel = new System.Windows.Forms.Label();
			this._settingNameLabel = new System.Windows.Forms.Label();
			this._settingCombo = new System.Windows.Forms.ComboBox();
			this._dbqLabel = new System.Windows.Forms.Label();
			this._dbqText = new System.Windows.Forms.TextBox();
			this._connectMethodCombo = new System.Windows.Forms.ComboBox();
			this._connectMethodLabel = new System.Windows.Forms.Label();
			this._portText = new System.Windows.Forms.TextBox();
			this._dataSourceCombo = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			_portLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// _portLabel
			// 
			_portLabel.AutoSize = true;
			_portLabel.Location = new System.Drawing.Point(10, 180);
			_portLabel.Name = "_portLabel";
			_portLabel.Size = new System.Drawing.Size(42, 12);
			_portLabel.TabIndex = 23;
			_portLabel.Text = "Port(&R)";
			// 
			// _driverLabel
			// 
			this._driverLabel.AutoSize = true;
			this._driverLabel.Location = new System.Drawing.Point(10, 132);
			this._driverLabel.Name = "_driverLabel";
			this._driverLabel.Size = new System.Drawing.Size(88, 12);
			this._driverLabel.TabIndex = 0;
			this._driverLabel.Text = "ODBC Driver(&O)";
			// 
			// _driverCombo
			// 
			this._driverCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._driverCombo.FormattingEnabled = true;
			this._driverCombo.Location = new System.Drawing.Point(121, 132);
			this._driverCombo.Name = "_driverCombo";
			this._driverCombo.Size = new System.Drawing.Size(218, 20);
			this._driverCombo.Sorted = true;
			this._driverCombo.TabIndex = 4;
			// 
			// ctrlOk
			// 
			this.ctrlOk.Location = new System.Drawing.Point(167, 254);
			this.ctrlOk.Name = "ctrlOk";
			this.ctrlOk.Size = new System.Drawing.Size(83, 23);
			this.ctrlOk.TabIndex = 9;
			this.ctrlOk.Text = "Connect(&C)";
			this.ctrlOk.UseVisualStyleBackColor = true;
			this.ctrlOk.Click += new System.EventHandler(this.ctrlOk_Click);
			// 
			// ctrlCancel
			// 
			this.ctrlCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ctrlCancel.Location = new System.Drawing.Point(256, 254);
			this.ctrlCancel.Name = "ctrlCancel";
			this.ctrlCancel.Size = new System.Drawing.Size(83, 23);
			this.ctrlCancel.TabIndex = 10;
			this.ctrlCancel.Text = "Cancel(&L)";
			this.ctrlCancel.UseVisualStyleBackColor = true;
			// 
			// _userLabel
			// 
			this._userLabel.AutoSize = true;
			this._userLabel.Location = new System.Drawing.Point(10, 35);
			this._userLabel.Name = "_userLabel";
			this._userLabel.Size = new System.Drawing.Size(45, 12);
			this._userLabel.TabIndex = 9;
			this._userLabel.Text = "User(&U)";
			// 
			// _userText
			// 
			this._userText.Location = new System.Drawing.Point(121, 35);
			this._userText.Name = "_userText";
			this._userText.Size = new System.Drawing.Size(179, 19);
			this._userText.TabIndex = 1;
			// 
			// _passwordText
			// 
			this._passwordText.Location = new System.Drawing.Point(121, 60);
			this._passwordText.Name = "_passwordText";
			this._passwordText.PasswordChar = '*';
			this._passwordText.Size = new System.Drawing.Size(179, 19);
			this._passwordText.TabIndex = 2;
			// 
			// _passwordLabel
			// 
			this._passwordLabel.AutoSize = true;
			this._passwordLabel.Location = new System.Drawing.Point(10, 60);
			this._passwordLabel.Name = "_passwordLabel";
			this._passwordLabel.Size = new System.Drawing.Size(69, 12);
			this._passwordLabel.TabIndex = 7;
			this._passwordLabel.Text = "Password(&P)";
			// 
			// _serverText
			// 
			this._serverText.Location = new System.Drawing.Point(121, 157);
			this._serverText.Name = "_serverText";
			this._serverText.Size = new System.Drawing.Size(218, 19);
			this._serverText.TabIndex = 5;
			// 
			// _serverLabel
			// 
			this._serverLabel.AutoSize = true;
			this._serverLabel.Location = new System.Drawing.Point(10, 157);
			this._serverLabel.Name = "_serverLabel";
			this._serverLabel.Size = new System.Drawing.Size(53, 12);
			this._serverLabel.TabIndex = 13;
			this._serverLabel.Text = "Server(&S)";
			// 
			// _databaseText
			// 
			this._databaseText.Location = new System.Drawing.Point(121, 205);
			this._databaseText.Name = "_databaseText";
			this._databaseText.Size = new System.Drawing.Size(218, 19);
			this._databaseText.TabIndex = 7;
			// 
			// _databaseLabel
			// 
			this._databaseLabel.AutoSize = true;
			this._databaseLabel.Location = new System.Drawing.Point(10, 205);
			this._databaseLabel.Name = "_databaseLabel";
			this._databaseLabel.Size = new System.Drawing.Size(69, 12);
			this._databaseLabel.TabIndex = 15;
			this._databaseLabel.Text = "Database(&B)";
			// 
			// _settingNameLabel
			// 
			this._settingNameLabel.AutoSize = true;
			this._settingNameLabel.Location = new System.Drawing.Point(10, 10);
			this._settingNameLabel.Name = "_settingNameLabel";
			this._settingNameLabel.Size = new System.Drawing.Size(90, 12);
			this._settingNameLabel.TabIndex = 17;
			this._settingNameLabel.Text = "Setting Name(&N)";
			// 
			// _settingCombo
			// 
			this._settingCombo.FormattingEnabled = true;
			this._settingCombo.Location = new System.Drawing.Point(121, 10);
			this._settingCombo.Name = "_settingCombo";
			this._settingCombo.Size = new System.Drawing.Size(218, 20);
			this._settingCombo.TabIndex = 0;
			this._settingCombo.SelectedIndexChanged += new System.EventHandler(this._settingList_SelectedIndexChanged);
			// 
			// _dbqLabel
			// 
			this._dbqLabel.AutoSize = true;
			this._dbqLabel.Location = new System.Drawing.Point(10, 234);
			this._dbqLabel.Name = "_dbqLabel";
			this._dbqLabel.Size = new System.Drawing.Size(44, 12);
			this._dbqLabel.TabIndex = 19;
			this._dbqLabel.Text = "Path(&Q)";
			// 
			// _dbqText
			// 
			this._dbqText.Location = new System.Drawing.Point(121, 231);
			this._dbqText.Name = "_dbqText";
			this._dbqText.Size = new System.Drawing.Size(218, 19);
			this._dbqText.TabIndex = 8;
			// 
			// _connectMethodCombo
			// 
			this._connectMethodCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._connectMethodCombo.FormattingEnabled = true;
			this._connectMethodCombo.Location = new System.Drawing.Point(121, 108);
			this._connectMethodCombo.Name = "_connectMethodCombo";
			this._connectMethodCombo.Size = new System.Drawing.Size(218, 20);
			this._connectMethodCombo.TabIndex = 3;
			this._connectMethodCombo.SelectedIndexChanged += new System.EventHandler(this._connectMethodList_SelectedIndexChanged);
			// 
			// _connectMethodLabel
			// 
			this._connectMethodLabel.AutoSize = true;
			this._connectMethodLabel.Location = new System.Drawing.Point(10, 108);
			this._connectMethodLabel.Name = "_connectMethodLabel";
			this._connectMethodLabel.Size = new System.Drawing.Size(105, 12);
			this._connectMethodLabel.TabIndex = 20;
			this._connectMethodLabel.Text = "Connect Method(&M)";
			// 
			// _portText
			// 
			this._portText.Location = new System.Drawing.Point(121, 180);
			this._portText.Name = "_portText";
			this._portText.Size = new System.Drawing.Size(70, 19);
			this._portText.TabIndex = 6;
			// 
			// _dataSourceCombo
			// 
			this._dataSourceCombo.FormattingEnabled = true;
			this._dataSourceCombo.Location = new System.Drawing.Point(121, 83);
			this._dataSourceCombo.Name = "_dataSourceCombo";
			this._dataSourceCombo.Size = new System.Drawing.Size(218, 20);
			this._dataSourceCombo.Sorted = true;
			this._dataSourceCombo.TabIndex = 24;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(10, 83);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(84, 12);
			this.label1.TabIndex = 25;
			this.label1.Text = "Data Source(&D)";
			// 
			// LoginOdbcForm
			// 
			this.AcceptButton = this.ctrlOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.ctrlCancel;
			this.ClientSize = new System.Drawing.Size(355, 290);
			this.Controls.Add(this._dataSourceCombo);
			this.Controls.Add(this.label1);
			this.Controls.Add(this._portText);
			this.Controls.Add(_portLabel);
			this.Controls.Add(this._connectMethodCombo);
			this.Controls.Add(this._connectMethodLabel);
			this.Controls.Add(this._dbqText);
			this.Controls.Add(this._dbqLabel);
			this.Controls.Add(this._settingCombo);
			this.Controls.Add(this._settingNameLabel);
			this.Controls.Add(this._databaseText);
			this.Controls.Add(this._databaseLabel);
			this.Controls.Add(this._serverText);
			this.Controls.Add(this._serverLabel);
			this.Controls.Add(this._passwordLabel);
			this.Controls.Add(this._passwordText);
			this.Controls.Add(this._userText);
			this.Controls.Add(this._userLabel);
			this.Controls.Add(this.ctrlCancel);
			this.Controls.Add(this.ctrlOk);
			this.Controls.Add(this._driverCombo);
			this.Controls.Add(this._driverLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LoginOdbcForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ODBC Connect";
			this.Load += new System.EventHandler(this.LoginForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
