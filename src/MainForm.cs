/*
 * Hosts the MDI parent window. It holds the one current database context, opens table sheets,
 * query sheets and table-definition windows as MDI children, and routes each menu command to
 * whichever child is active. The context chosen in the connect dialog goes to the object tree and
 * is passed to each sheet when that sheet is created. Closing the window or disconnecting closes
 * the context. Children write to the log and status bar through OutputScriptLogLine and
 * SetStatusMessage, so a child's MdiParent must be set to this form before it runs any query.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Oratorio
{
    /// <summary>
    /// メインウィンドウ。オブジェクトツリー、スクリプトログ、シートの MDI 親です。
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// Null until the connect dialog returns OK, and null again after disconnect. Each sheet
        /// receives whatever this holds when the sheet is created and keeps that reference
        /// afterwards.
        /// </summary>
        private DatabaseContext _database;
        public DatabaseContext Database
        {
            get { return _database; }
            set { _database = value; }
        }

        public MainForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// テーブルのシートを開きます。失敗した場合は null を返します。
        /// </summary>
        public ScriptForm CreateGridForm(string catalog, string schema, string name, bool newRecord)
        {
            // The sheet is parented and shown before the query because DoQueryTable logs through
            // the sheet's MainForm property, which casts MdiParent. On a ProgramException the
            // half-built window is closed and null is returned, so callers must check the result.
            ScriptForm form = new ScriptForm(_database, ScriptForm.SheetTypes.Table);
            form.MdiParent = this;
            form.Show();
            try
            {
                form.DoQueryTable(catalog, schema, name);
            }
            catch (ProgramException ex)
            {
                form.Close();
                ex.Report(this);
                return null;
            }
            // With newRecord, the current cell moves to the first column of the grid's new-row
            // placeholder. NewRowIndex is -1 when DoQuery made the grid read-only, and ColumnCount
            // is 0 when nothing was loaded; in both cases the current cell stays where it is.
            DataGridView grid = form.GridCtrl;
            if (newRecord && grid.NewRowIndex >= 0 && grid.ColumnCount > 0)
            {
                grid.CurrentCell = grid[0, grid.NewRowIndex];
            }
            return form;
        }

        /// <summary>
        /// クエリのシートを開きます。
        /// </summary>
        public ScriptForm CreateEditForm()
        {
            // The query sheet opens with an empty editor, and nothing runs until the user executes
            // its text.
            ScriptForm form = new ScriptForm(_database, ScriptForm.SheetTypes.Query);
            form.MdiParent = this;
            form.Show();
            return form;
        }

        /// <summary>
        /// テーブル定義を表示します。
        /// </summary>
        public void CreateTableDefineForm(string catalog, string schema, string name)
        {
            TableDefineForm form = new TableDefineForm(_database, catalog ?? "", schema ?? "", name);
            // A level the database lacks stays null, which ODBC reads as "no restriction"
            // (MariaDB matches an empty schema literally and lists nothing).
            form.CatalogName = catalog;
            form.SchemaName = schema;
            form.MdiParent = this;
            form.Text = name;
            form.Show();
            try
            {
                // Unlike CreateGridForm, a failed RefreshPanel is only reported. The window stays
                // open with whatever it already shows.
                form.RefreshPanel();
            }
            catch (ProgramException ex)
            {
                ex.Report(this);
            }
        }

        public void OutputScriptLogLine(string message)
        {
            // Writes in Color.Transparent; coloured log lines use the overload below.
            OutputScriptLogLine(message, Color.Transparent);
        }

        public void OutputScriptLogLine(string message, Color color)
        {
            _scriptLogControl.WriteLogLine(message, color);
        }

        public void SetStatusMessage(string message)
        {
            _statusLabel.Text = message;
        }

        /// <summary>
        /// Null when no child is active, or when the active child is not a ScriptForm (for example
        /// a TableDefineForm or ImportGridForm). Every handler below checks for null before acting.
        /// </summary>
        protected ScriptForm ActiveScriptForm
        {
            get { return this.ActiveMdiChild as ScriptForm; }
        }

        /// <summary>
        /// Closing the main window closes the context that every open sheet still holds.
        /// </summary>
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (_database != null)
            {
                _database.Close();
            }
        }

        #region File menu

        private void _newScriptMenuItem_Click(object sender, EventArgs e)
        {
            CreateEditForm();
        }

        private void _openMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "SQL Files (*.sql)|*.sql|All Files (*.*)|*.*";
            if (dlg.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            // The file always opens into a fresh query sheet, never into the active one.
            CreateEditForm().OpenFile(dlg.FileName);
        }

        private void _saveMenuItem_Click(object sender, EventArgs e)
        {
            ScriptForm form = ActiveScriptForm;
            if (form == null)
            {
                return;
            }
            // A sheet that was never saved or opened has no path, so Save falls through to Save
            // As. Save As records the path only when the write succeeds.
            if (form.FilePath == null)
            {
                _saveAsMenuItem_Click(sender, e);
                return;
            }
            form.SaveFile(form.FilePath);
        }

        private void _saveAsMenuItem_Click(object sender, EventArgs e)
        {
            ScriptForm form = ActiveScriptForm;
            if (form == null)
            {
                return;
            }
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "SQL Files (*.sql)|*.sql|All Files (*.*)|*.*";
            if (dlg.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            // A failed write is reported inside SaveFile and leaves the sheet's FilePath and title
            // unchanged.
            form.SaveFile(dlg.FileName);
        }

        private void _saveGridMenuItem_Click(object sender, EventArgs e)
        {
            ScriptForm form = ActiveScriptForm;
            if (form == null)
            {
                return;
            }
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "CSV Files (*.csv)|*.csv|All Files (*.*)|*.*";
            if (dlg.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            // Exports the rows the active sheet's grid holds right now, not a fresh query.
            form.SaveFileFromGrid(dlg.FileName);
        }

        private void _importMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "CSV Files (*.csv)|*.csv|All Files (*.*)|*.*";
            if (dlg.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            // The import window is created without the database context and opens the chosen file
            // itself.
            ImportGridForm form = new ImportGridForm();
            form.MdiParent = this;
            form.Show();
            form.OpenFile(dlg.FileName);
        }

        private void _exitMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion

        #region Edit menu

        /// <summary>
        /// Item states are recomputed each time the menu drops down, so they follow whichever sheet
        /// and control has focus at that moment. With no active sheet, every item is disabled.
        /// </summary>
        private void _editMenu_DropDownOpening(object sender, EventArgs e)
        {
            ScriptForm form = ActiveScriptForm;
            ProgramUtility.EnableStripMenuItem(_menuStrip, _cutMenuItem, form != null && form.IsCallEditActionEnable(ProgramUtility.CallEditActionModes.CUT));
            ProgramUtility.EnableStripMenuItem(_menuStrip, _copyMenuItem, form != null && form.IsCallEditActionEnable(ProgramUtility.CallEditActionModes.COPY));
            ProgramUtility.EnableStripMenuItem(_menuStrip, _pasteMenuItem, form != null && form.IsCallEditActionEnable(ProgramUtility.CallEditActionModes.PASTE));
            ProgramUtility.EnableStripMenuItem(_menuStrip, _deleteMenuItem, form != null && form.IsCallEditActionEnable(ProgramUtility.CallEditActionModes.DELETE));
            ProgramUtility.EnableStripMenuItem(_menuStrip, _selectAllMenuItem, form != null && form.IsCallEditActionEnable(ProgramUtility.CallEditActionModes.SELECT_ALL));
        }

        /// <summary>
        /// Edit commands go only to an active ScriptForm. With any other kind of child active, they
        /// do nothing.
        /// </summary>
        private void CallEditAction(ProgramUtility.CallEditActionModes mode)
        {
            ScriptForm form = ActiveScriptForm;
            if (form != null)
            {
                form.CallEditAction(mode);
            }
        }

        private void _cutMenuItem_Click(object sender, EventArgs e)
        {
            CallEditAction(ProgramUtility.CallEditActionModes.CUT);
        }

        private void _copyMenuItem_Click(object sender, EventArgs e)
        {
            CallEditAction(ProgramUtility.CallEditActionModes.COPY);
        }

        private void _pasteMenuItem_Click(object sender, EventArgs e)
        {
            CallEditAction(ProgramUtility.CallEditActionModes.PASTE);
        }

        private void _deleteMenuItem_Click(object sender, EventArgs e)
        {
            CallEditAction(ProgramUtility.CallEditActionModes.DELETE);
        }

        private void _selectAllMenuItem_Click(object sender, EventArgs e)
        {
            CallEditAction(ProgramUtility.CallEditActionModes.SELECT_ALL);
        }

        private void _findMenuItem_Click(object sender, EventArgs e)
        {
            // Find is sent to either kind of window that supports it. Other children ignore the
            // command.
            if (this.ActiveMdiChild is ScriptForm)
            {
                ((ScriptForm)this.ActiveMdiChild).ShowFindForm();
            }
            else if (this.ActiveMdiChild is TableDefineForm)
            {
                ((TableDefineForm)this.ActiveMdiChild).ShowFindForm();
            }
        }

        private void _findColumnMenuItem_Click(object sender, EventArgs e)
        {
            ScriptForm form = ActiveScriptForm;
            if (form == null)
            {
                return;
            }
            DataGridView grid = form.GridCtrl;
            // The dialog receives the column names in the grid's column-collection order.
            List<string> columnList = new List<string>();
            foreach (DataGridViewColumn column in grid.Columns)
            {
                columnList.Add(column.Name);
            }
            FindColumnForm dlg = new FindColumnForm();
            dlg.ColumnList = columnList;
            if (dlg.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            // The column that the dialog's list selects for the typed text: the first name, in
            // its sorted order, that starts with it.
            DataGridViewColumn target = null;
            // Example: with columns ID, NAME_KANA and NAME and the typed text "na", NAME and
            // NAME_KANA both match. string.Compare orders NAME first, so NAME is chosen. The
            // prefix test ignores case, while the ordering uses the culture-sensitive comparison.
            foreach (DataGridViewColumn column in grid.Columns)
            {
                if (column.Name.StartsWith(dlg.ColumnName, StringComparison.OrdinalIgnoreCase)
                    && (target == null || string.Compare(column.Name, target.Name) < 0))
                {
                    target = column;
                }
            }
            // No matching column, or a grid with no rows, leaves the selection as it is.
            if (target == null || grid.RowCount == 0)
            {
                return;
            }
            // Only the column changes and the current row is kept. With no current cell, row 0 is
            // used.
            int rowIndex = (grid.CurrentCell != null) ? grid.CurrentCell.RowIndex : 0;
            grid.CurrentCell = grid[target.Index, rowIndex];
        }

        #endregion

        #region Database menu

        private void _connectMenuItem_Click(object sender, EventArgs e)
        {
            ConnectListForm dlg = new ConnectListForm();
            if (dlg.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            // The dialog's context becomes the shared one and is handed to the object tree, which
            // reloads its nodes. Sheets opened earlier keep the context they were created with.
            _database = dlg.Database;
            _objectTreeControl.Database = _database;
            _objectTreeControl.RefreshNode();
        }

        private void _disconnectMenuItem_Click(object sender, EventArgs e)
        {
            if (_database == null)
            {
                return;
            }
            // After Close, the reference is dropped and the tree is emptied. Open sheets still
            // hold the closed context; their ExecuteScript and DoQuery check Connected before
            // running anything.
            _database.Close();
            _database = null;
            _objectTreeControl.Database = null;
            _objectTreeControl.TreeView.Nodes.Clear();
        }

        private void _refreshMenuItem_Click(object sender, EventArgs e)
        {
            if (_database == null)
            {
                return;
            }
            _objectTreeControl.RefreshNode();
        }

        private void _odbcAdminMenuItem_Click(object sender, EventArgs e)
        {
            CommonUtility.OpenOdbcAdmin();
        }

        #endregion
    }
}
