/*
 * Edits one ConnectSettingData in a modal dialog. The caller may assign Setting before showing the
 * form; Load copies its values into the controls, creating an empty setting if none was given, and
 * OK writes the controls back into that same object and closes with DialogResult.OK. Cancel closes
 * without writing anything, so the object keeps its earlier values.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Oratorio
{
    /// <summary>
    /// 接続設定の編集ダイアログ。ユーザ ID とパスワードは ConnectListForm で入力します。
    /// </summary>
    public partial class ConnectDetailForm : Form
    {
        /// <summary>
        /// The caller's instance is edited in place, so after OK the caller's own reference already
        /// holds the new values.
        /// </summary>
        private ConnectSettingData _setting;
        public ConnectSettingData Setting
        {
            get { return _setting; }
            set { _setting = value; }
        }

        public ConnectDetailForm()
        {
            InitializeComponent();
        }

        private void ConnectDetailForm_Load(object sender, EventArgs e)
        {
            if (_setting == null)
            {
                _setting = new ConnectSettingData();
            }
            // Oracle の TNS 名は Path の候補にする
            List<string> tnsList = Program.GetOracleTnsList();
            // With a null list the Path box gets no candidates, but it still accepts typed text.
            if (tnsList != null)
            {
                _dbqCombo.Items.AddRange(tnsList.ToArray());
            }

            _settingNameText.Text = _setting.SettingName;
            // IndexOf gives -1 when the stored method is not in the list, for example the empty
            // string of a new setting. Math.Max then selects item 0, "ODBC(General)".
            _connectMethodCombo.SelectedIndex = Math.Max(_connectMethodCombo.Items.IndexOf(_setting.SettingMethod), 0);
            _driverText.Text = _setting.Driver;
            _dataSourceText.Text = _setting.Dsn;
            _serverText.Text = _setting.Server;
            _portText.Text = _setting.Port;
            _databaseText.Text = _setting.Database;
            _dbqCombo.Text = _setting.Dbq;
            _optionsText.Text = _setting.SettingOptions;
        }

        private void _okButton_Click(object sender, EventArgs e)
        {
            // Only the setting name is required. Returning here leaves DialogResult unset, so the
            // dialog stays open.
            if (_settingNameText.Text.Length == 0)
            {
                MessageBox.Show(this, "Input setting name.", Application.ProductName);
                return;
            }
            // Uid, Pwd and the unsave-cert flag are not shown here and keep their existing values.
            _setting.SettingName = _settingNameText.Text;
            // The visible item text is stored, and Load matches this same text back with IndexOf.
            _setting.SettingMethod = _connectMethodCombo.Text;
            _setting.Driver = _driverText.Text;
            _setting.Dsn = _dataSourceText.Text;
            _setting.Server = _serverText.Text;
            _setting.Port = _portText.Text;
            _setting.Database = _databaseText.Text;
            _setting.Dbq = _dbqCombo.Text;
            _setting.SettingOptions = _optionsText.Text;

            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
