/*
 * A sheet window with a SQL editor pane above a result grid, running SQL against the database
 * context handed in at construction. ExecuteScript splits the editor text into statements. A lone
 * SELECT is loaded into the grid through DoQuery, which also asks a command builder whether the
 * grid may insert, update and delete. Any other script runs statement by statement inside one
 * transaction, with results written to the main form's log. The sheet type set at construction
 * decides the pane layout at Load and whether a table load reads only the structure. Scripts and
 * grid exports are read and written as Shift_JIS.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Data.Common;

namespace Oratorio
{
    public class ScriptForm : Form
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The upper panel holds the editor and the lower panel the grid. ScriptForm_Load and
        /// DoQuery pin, collapse and resize it according to the sheet type.
        /// </summary>
        private System.Windows.Forms.SplitContainer _splitContainer;
        ScriptFormEditControl _editControl;
        ScriptFormGridControl _gridControl;
        private TableLayoutPanel tableLayoutPanel2;
        private ToolStrip toolStrip1;
        private ToolStripButton _runButton;
        private ToolStripSeparator toolStripSeparator1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScriptForm));
            this._splitContainer = new System.Windows.Forms.SplitContainer();
            this._editControl = new ScriptFormEditControl();
            this._gridControl = new ScriptFormGridControl();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._runButton = new System.Windows.Forms.ToolStripButton();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this._autoCommitButton = new System.Windows.Forms.ToolStripButton();
            this._splitContainer.Panel1.SuspendLayout();
            this._splitContainer.Panel2.SuspendLayout();
            this._splitContainer.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // _splitContainer
            // 
            this._splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this._splitContainer.Location = new System.Drawing.Point(3, 27);
            this._splitContainer.Name = "_splitContainer";
            this._splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // _splitContainer.Panel1
            // 
            this._splitContainer.Panel1.Controls.Add(this._editControl);
            // 
            // _splitContainer.Panel2
            // 
            this._splitContainer.Panel2.Controls.Add(this._gridControl);
            this._splitContainer.Size = new System.Drawing.Size(486, 228);
            this._splitContainer.SplitterDistance = 113;
            this._splitContainer.TabIndex = 0;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._runButton,
            this.toolStripSeparator1,
            this._autoCommitButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(492, 24);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 24);
            // 
            // _runButton
            // 
            this._runButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._runButton.Image = ((System.Drawing.Image)(resources.GetObject("_runButton.Image")));
            this._runButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._runButton.Name = "_runButton";
            this._runButton.Size = new System.Drawing.Size(29, 21);
            this._runButton.Text = "Run";
            this._runButton.Click += new System.EventHandler(this._runButton_Click);
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.toolStrip1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this._splitContainer, 0, 1);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(492, 258);
            this.tableLayoutPanel2.TabIndex = 2;
            // 
            // _autoCommitButton
            // 
            this._autoCommitButton.CheckOnClick = true;
            this._autoCommitButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._autoCommitButton.Image = ((System.Drawing.Image)(resources.GetObject("_autoCommitButton.Image")));
            this._autoCommitButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._autoCommitButton.Name = "_autoCommitButton";
            this._autoCommitButton.Size = new System.Drawing.Size(74, 21);
            this._autoCommitButton.Text = "Auto commit";
            this._autoCommitButton.Click += new System.EventHandler(this._autoCommitButton_Click);
            // 
            // _editControl
            // 
            this._editControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._editControl.Location = new System.Drawing.Point(0, 0);
            this._editControl.Name = "_editControl";
            this._editControl.Size = new System.Drawing.Size(486, 113);
            this._editControl.TabIndex = 0;
            // 
            // _gridControl
            // 
            this._gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._gridControl.Executer = null;
            this._gridControl.Location = new System.Drawing.Point(0, 0);
            this._gridControl.Name = "_gridControl";
            this._gridControl.Size = new System.Drawing.Size(486, 111);
            this._gridControl.TabIndex = 0;
            // 
            // ScriptForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(492, 258);
            this.Controls.Add(this.tableLayoutPanel2);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ScriptForm";
            this.Text = "GridForm";
            this.Load += new System.EventHandler(this.ScriptForm_Load);
            this._splitContainer.Panel1.ResumeLayout(false);
            this._splitContainer.Panel2.ResumeLayout(false);
            this._splitContainer.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        public ScriptFormEditControl EditControl
        {
            get
            {
                return _editControl;
            }
        }

        /// <summary>
        /// DoQueryTable sets this to the bare table name, without the schema prefix it uses in the
        /// SELECT.
        /// </summary>
        protected string _tableName = null;
        public string TableName
        {
            get
            {
                return _tableName;
            }
            set
            {
                _tableName = value;
            }
        }

        /// <summary>
        /// Null until a file is opened or saved. While it is set, queries leave the window title
        /// (the file name) alone.
        /// </summary>
        protected string _filePath = null;
        public string FilePath
        {
            get
            {
                return _filePath;
            }
            set
            {
                _filePath = value;
            }
        }

        public bool IsGridFocused
        {
            get
            {
                return _gridControl.ContainsFocus;
            }
        }

        public bool IsScriptFocused
        {
            get
            {
                return _editControl.ContainsFocus;
            }
        }

        protected DatabaseContext _database = null;
        public DatabaseContext Database
        {
            get
            {
                return _database;
            }
        }

        public enum SheetTypes
        {
            Table,
            Query,
            Schema
        }
        /// <summary>
        /// Replaced by the constructor. Table and Schema sheets hide the editor and Query sheets
        /// start with the grid collapsed; a Schema sheet also loads only table structure.
        /// </summary>
        protected SheetTypes _sheetType = SheetTypes.Query;
        public SheetTypes SheetType
        {
            get
            {
                return _sheetType;
            }
        }

        /// <summary>
        /// Casts MdiParent, so it is null until the sheet is attached to a MainForm. DoQuery and
        /// ExecuteScript log through it, so the sheet must be attached before either runs.
        /// </summary>
        public MainForm MainForm
        {
            get
            {
                return (MainForm)this.MdiParent;
            }
        }

        /// <summary>
        /// Mirrors the toolbar toggle. When it is checked, ExecuteScript commits without asking.
        /// </summary>
        public bool AutoCommit
        {
            get
            {
                return _autoCommitButton.Checked;
            }
            set
            {
                _autoCommitButton.Checked = value;
            }
        }

        /// <summary>
        /// Holds the last loaded result; the grid is bound to its first table.
        /// </summary>
        protected System.Data.DataSet _dataSet = null;
        protected System.Data.Common.DataAdapter _adapter = null;

        /// <summary>
        /// InitializeComponent runs before the sheet type is stored. The type-dependent layout
        /// waits for the Load event, where the type is known.
        /// </summary>
        public ScriptForm(DatabaseContext database, SheetTypes sheetType)
        {
            this.InitializeComponent();

            _sheetType = sheetType;

            _database = database;
        }

        /// <summary>
        /// Splits text into statements at semicolons that lie outside single-quoted literals,
        /// skipping whitespace between statements. Example: "SELECT 1;\n SELECT ';' ;" yields
        /// "SELECT 1" and "SELECT ';' ". Leading whitespace is skipped, but whitespace just before
        /// the semicolon is kept.
        /// </summary>
        protected void ParseScript(string script, out List<string> scriptList)
        {
            scriptList = new List<string>();
            int sLen = script.Length;
            for (int sPos = 0; sPos < sLen; sPos++)
            {
                char c = script[sPos];
                switch (c)
                {
                    case ' ':
                    case '\t':
                    case '\r':
                    case '\n':
                        break;
                    default:
                        // A statement begins at the first character that is not a space, tab or
                        // line break.
                        int sql_start = sPos;
                        for (; sPos < sLen; sPos++)
                        {
                            c = script[sPos];
                            if (c == ';')
                            {
                                sPos++;
                                break;
                            }
                            else if (c == '\'')
                            {
                                // A quote jumps sPos to its closing quote, so a semicolon inside
                                // the literal does not end the statement. An unclosed quote jumps
                                // to the last character, which makes the rest of the script one
                                // statement.
                                int xpos = script.IndexOf('\'', sPos + 1);
                                if (xpos < 0)
                                {
                                    xpos = script.Length - 1;
                                }
                                sPos = xpos;
                            }
                        }

                        string sql = script.Substring(sql_start, sPos - sql_start);
                        // A chunk whose trimmed text is only "/" is dropped. A "/" followed by
                        // more text before the next semicolon stays part of that statement.
                        if (sql.Trim() == "/")
                        {
                            sPos--;
                            break;
                        }
                        // The substring includes the terminating semicolon because sPos was
                        // advanced past it, so it is cut here. A chunk that was only ";" then
                        // becomes empty and is skipped below, so ";;" adds nothing.
                        if (sql.EndsWith((";")))
                        {
                            sql = sql.Substring(0, sql.Length - 1);
                        }
                        if (sql.Length == 0)
                        {
                            sPos--;
                            break;
                        }
                        ProgramUtility.WriteLine("sql[" + sql + "]");
                        scriptList.Add(sql);
                        // The inner loop left sPos one past the chunk. Stepping back cancels the
                        // outer loop's increment, so the next character is examined rather than
                        // skipped.
                        sPos--;
                        break;
                }
            }
        }

        /// <summary>
        /// Writes a result set to the main log: a header of quoted column names, a green rule of
        /// dashes, one line per row with each value's ToString() in quotes, then a green row count.
        /// Example: columns ID and NAME give the header "ID","NAME", which is 11 characters, so the
        /// rule is 11 dashes. A single column A gives a 3-character header, but the rule is still
        /// at least 8 dashes.
        /// </summary>
        protected void OutputRows(DbDataReader reader)
        {
            StringBuilder buffer = new StringBuilder("");
            int count = reader.FieldCount;
            for (int i = 0; i < count; i++)
            {
                string name = reader.GetName(i);
                if (buffer.Length > 0)
                {
                    buffer.Append(",");
                }
                buffer.Append("\"");
                buffer.Append(name);
                buffer.Append("\"");
            }
            // Measured before the line break is appended, so the rule matches the header's visible
            // width.
            int rowLen = buffer.Length;
            buffer.Append("\r\n");
            this.MainForm.OutputScriptLogLine(buffer.ToString());

            buffer = new StringBuilder("");
            for (int i = 0; i < Math.Max(rowLen, 8); i++)
            {
                buffer.Append("-");
            }
            buffer.Append("\r\n");
            this.MainForm.OutputScriptLogLine(buffer.ToString(), Color.Green);

            int rows = 0;
            while (reader.Read())
            {
                buffer = new StringBuilder("");
                for (int i = 0; i < count; i++)
                {
                    object value = reader.GetValue(i);
                    if (value == null)
                    {
                        value = "";
                    }
                    else
                    {
                        value = value.ToString();
                    }
                    if (buffer.Length > 0)
                    {
                        buffer.Append(",");
                    }
                    buffer.Append("\"");
                    buffer.Append(value);
                    buffer.Append("\"");
                }
                buffer.Append("\r\n");
                this.MainForm.OutputScriptLogLine(buffer.ToString());
                rows++;
            }
            this.MainForm.OutputScriptLogLine("-- #Select " + rows.ToString() + " record(s).", Color.Green);
        }

        /// <summary>
        /// Runs the editor text after checking that a context exists and is connected. It refuses
        /// an empty parse, then takes either the grid path or the transaction path below.
        /// </summary>
        public void ExecuteScript()
        {
            if (_database == null)
            {
                ProgramUtility.ShowError("Database not connected.");
                return;
            }

            if (!_database.Connected)
            {
                ProgramUtility.ShowError("データベースから切断したためスクリプトを実行できません。");
                return;
            }

            string script = _editControl.TextBox.Text;
            List<string> scriptList = null;
            this.ParseScript(script, out scriptList);
            if (scriptList.Count == 0)
            {
                ProgramUtility.ShowError(this, "Input sql.");
                return;
            }

            MainForm mainForm = this.MainForm;

            // Only a script of exactly one statement starting with SELECT (any case) goes to the
            // editable grid. Everything else, including several SELECTs, runs below through
            // readers, and their rows appear only in the log.
            if (scriptList.Count == 1)
            {
                string sql = scriptList[0];
                if (sql.StartsWith("SELECT", StringComparison.OrdinalIgnoreCase))
                {
                    try
                    {
                        this.DoQueryScript(sql);
                    }
                    catch (ProgramException ex)
                    {
                        // When DoQuery wrapped a DbException, the driver's message is logged
                        // instead of the wrapper's.
                        string c_msg = ex.Message;
                        if (ex.InnerException is DbException)
                        {
                            c_msg = ((DbException)ex.InnerException).Message;
                        }
                        mainForm.OutputScriptLogLine(
                            "-- #Execute failed. " + c_msg,
                            Color.Red);
                        ProgramUtility.ShowError(ex);
                        return;
                    }
                    _gridControl.Focus();
                    return;
                }
            }

            DbTransaction transaction = null;

            // リードオンリーでは無いので、データ更新が実施される可能性
            string currentSql = null;
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // All statements share one transaction, so a failure in any statement rolls back
                // the ones before it as well.
                transaction = _database.Connection.BeginTransaction();

                foreach (string sql in scriptList)
                {
                    currentSql = sql;

                    // Each statement is echoed before it runs, so the log shows which statement a
                    // following error belongs to.
                    mainForm.OutputScriptLogLine(sql + ";");

                    using (DbCommand command = _database.CreateCommand(sql))
                    {
                        command.Transaction = transaction;
                        int rows = 0;
                        using (DbDataReader reader = command.ExecuteReader())
                        {
                            // When the reader has rows they go to the log. Otherwise a
                            // non-negative RecordsAffected is logged as an update count and a
                            // negative one as plain success.
                            rows = reader.RecordsAffected;
                            if (reader.HasRows)
                            {
                                this.OutputRows(reader);
                            }
                            else
                            {
                                if (rows >= 0)
                                {
                                    mainForm.OutputScriptLogLine(
                                        "-- #Update " + rows.ToString() + " record(s).",
                                        Color.Green);
                                }
                                else
                                {
                                    mainForm.OutputScriptLogLine("-- #Execute success.", Color.Green);
                                }
                            }
                        }
                    }
                }

                // Without auto commit the user confirms the commit. Answering No rolls back and
                // nulls the transaction, which skips the commit block below; answering Yes leaves
                // it for that block.
                if (!this.AutoCommit)
                {
                    if (MessageBox.Show(this, "Execute success.\r\n"
                        + "Commit transaction?",
                        Application.ProductName, MessageBoxButtons.YesNo) != DialogResult.Yes)
                    {
                        transaction.Rollback();
                        transaction.Dispose();
                        transaction = null;
                        mainForm.OutputScriptLogLine("-- #Rollback success.", Color.Blue);
                    }
                }
                if (transaction != null)
                {
                    transaction.Commit();
                    transaction.Dispose();
                    transaction = null;
                    mainForm.OutputScriptLogLine("-- #Commit success.", Color.Blue);
                }
                if (this.AutoCommit)
                {
                    MessageBox.Show("Execute success.");
                }
            }
            catch (DbException ex)
            {
                // A DbException ends the loop at the failing statement, which currentSql names in
                // the message. The rollback's own DbException is swallowed so that the original
                // error is the one shown.
                string msg = "Execute failed.\r\n" + currentSql + "\r\n";
                mainForm.OutputScriptLogLine(
                    "-- #Execute failed. " + ex.Message, Color.Red);
                try
                {
                    if (transaction != null)
                    {
                        transaction.Rollback();
                        transaction.Dispose();
                        transaction = null;

                        mainForm.OutputScriptLogLine("-- #Rollback success.", Color.Blue);
                    }
                }
                catch (DbException)
                {
                }
                ProgramUtility.ShowError(this, msg, ex);
            }
            finally
            {
                // Any transaction still open here, after some other exception or a failed rollback
                // above, gets one more rollback with its errors swallowed. The cursor is restored
                // on every path.
                if (transaction != null)
                {
                    try
                    {
                        transaction.Rollback();
                        transaction.Dispose();
                    }
                    catch (DbException)
                    {
                    }
                    catch (InvalidOperationException)
                    {
                    }
                }
                Cursor.Current = Cursors.Default;
            }
        }

        public DataGridView GridCtrl
        {
            get
            {
                return _gridControl.GridView;
            }
        }

        /// <summary>
        /// Builds SELECT * FROM with the schema prefixed when non-empty, shows it in the editor and
        /// loads it. Example: schema "dbo" and table "T" give "SELECT * FROM dbo.T". The names are
        /// inserted unquoted, and the catalog is used only for the column lookup below.
        /// </summary>
        public void DoQueryTable(
             string sDatabase,
             string sSchema,
             string sTable)
        {
            string tableName = sTable;
            if (sSchema != null && sSchema.Length > 0)
            {
                tableName = sSchema + "." + sTable;
            }

            string script = "SELECT * FROM " + tableName + "";
            _editControl.TextBox.Text = script;

            // A Schema sheet reads only the structure, so its grid gets columns but no rows.
            this.DoQuery(script, _sheetType == SheetTypes.Schema); // SELECT COMMANDでスキーマのみ読み込む

            if (_filePath == null)
            {
                this.Text = sTable;
                // DoQuery sets ReadOnly when the command builder cannot produce an insert command.
                if (_gridControl.GridView.ReadOnly)
                {
                    this.Text = sTable + " <Read Only>";
                }
            }

            // カラム一覧を取得して
            List<DatabaseColumn> columns = new List<DatabaseColumn>();
            // Each DatabaseColumn's Index must be a valid position in the grid columns that the
            // SELECT * produced, because it is used directly as an index below.
            _database.GetTableColumnList(sDatabase, sSchema, sTable, columns);

            // DataGridViewのカラムにタグでDatabaseColumnを突っ込んでおく
            foreach (DatabaseColumn column in columns)
            {
                _gridControl.GridView.Columns[column.Index].Tag = column;
            }
            _tableName = sTable;
        }

        /// <summary>
        /// After loading, the window is titled with the query on one line. CRLF is replaced first
        /// so that it becomes one space, not two, and tabs also become spaces. Anything over 100
        /// characters is cut to 100 plus "...", so a 150-character query gives a 103-character
        /// title.
        /// </summary>
        public void DoQueryScript(string sQuery)
        {
            DoQuery(sQuery, false);

            string title = sQuery;

            title = title.Replace("\r\n", " ");
            title = title.Replace("\r", " ");
            title = title.Replace("\n", " ");
            title = title.Replace("\t", " ");
            if (title.Length > 100)
            {
                title = title.Substring(0, 100) + "...";
            }

            if (_filePath == null)
            {
                this.Text = title;
            }
        }
        
        /// <summary>
        /// Reports a missing or disconnected context and returns without touching the grid.
        /// Otherwise it fills a new DataSet, wraps driver failures in ProgramException, hands the
        /// result to the grid control, decides editability, then binds the grid.
        /// </summary>
        protected void DoQuery(string sQuery, bool schemaOnly)
        {
            if (_database == null)
            {
                ProgramUtility.ShowError("Database not connected.");
                return;
            }

            if (!_database.Connected)
            {
                ProgramUtility.ShowError("データベースから切断したためスクリプトを実行できません。");
                return;
            }

            MainForm mainForm = this.MainForm;
            mainForm.OutputScriptLogLine(sQuery + ";");

            DataGridView grid = this.GridCtrl;

            using (DbDataAdapter adapter = _database.CreateDataAdapter())
            {
                adapter.SelectCommand = _database.CreateCommand(sQuery);
                DataSet dataSet = new DataSet();

                try
                {
                    if (schemaOnly)
                    {
                        // SchemaType.Mapped builds the table's columns without fetching any rows.
                        adapter.FillSchema(dataSet, SchemaType.Mapped);
                    }
                    else
                    {
                        adapter.Fill(dataSet);
                    }
                }
                catch (InvalidOperationException ex)
                {
                    throw new ProgramException("SQLの実行に失敗しました。", ex);
                }
                catch (DbException ex)
                {
                    throw new ProgramException("SQLの実行に失敗しました。", ex);
                }

                // The adapter, data set, first table and context are bundled and given to the grid
                // control, so it works against the same objects the grid is bound to.
                DatabaseExecuter executer = new DatabaseExecuter();
                executer.Adapter = adapter;
                executer.Data = dataSet;
                executer.Database = _database;

                executer.Table = dataSet.Tables[0];

                _gridControl.Executer = executer;

                DbCommandBuilder commandBuilder = _database.CreateCommandBuilder();
                commandBuilder.DataAdapter = adapter;

                // The command builder decides editability in two steps. With no insert command,
                // the grid becomes fully read-only with no adding or deleting. With an insert
                // command but no update or delete command, rows can be added and edited but not
                // deleted.
                try
                {
                    adapter.InsertCommand = commandBuilder.GetInsertCommand();
                    _gridControl.GridView.ReadOnly = false;
                    _gridControl.GridView.AllowUserToAddRows = true;

                    executer.Table.DefaultView.AllowNew = true;

                    try
                    {
                        adapter.DeleteCommand = commandBuilder.GetDeleteCommand();
                        adapter.UpdateCommand = commandBuilder.GetUpdateCommand();

                        _gridControl.GridView.AllowUserToDeleteRows = true;
                    }
                    catch (InvalidOperationException ex)
                    {
                        ProgramUtility.WriteLine(ex);
                        _gridControl.GridView.AllowUserToDeleteRows = false;
                    }
                }
                catch (InvalidOperationException ex)
                {
                    ProgramUtility.WriteLine(ex);
                    _gridControl.GridView.ReadOnly = true;
                    _gridControl.GridView.AllowUserToAddRows = false;
                    _gridControl.GridView.AllowUserToDeleteRows = false;

                    executer.Table.DefaultView.AllowEdit = false;
                    executer.Table.DefaultView.AllowDelete = false;
                }

                _adapter = adapter;
                _dataSet = dataSet;

                // The status bar and log show the loaded row count, which is always zero for a
                // Schema sheet.
                mainForm.SetStatusMessage("Select " + _dataSet.Tables[0].Rows.Count + " rows.");

                _adapter = null;

                string sInfo = "-- Select {0} row(s).";
                sInfo = string.Format(sInfo, _dataSet.Tables[0].Rows.Count);
                mainForm.OutputScriptLogLine(sInfo, Color.Green);
            }

            if (_sheetType == SheetTypes.Query)
            {
                // Panel2MinSize is 0 only between ScriptForm_Load and the first result. The grid
                // pane therefore opens at half height once, and later queries keep the user's
                // splitter position.
                if (_splitContainer.Panel2MinSize == 0)
                {
                    // Shown first: Mono ignores SplitterDistance while the panel is collapsed.
                    _splitContainer.Panel2Collapsed = false;
                    _splitContainer.Panel2MinSize = 20;
                    _splitContainer.SplitterDistance = _splitContainer.ClientSize.Height / 2;
                    _splitContainer.IsSplitterFixed = false;
                }
            }

            grid.DataSource = _dataSet.Tables[0];
        }

        protected void _scriptRunButton_Click(object sender, EventArgs e)
        {
            this.ExecuteScript();
        }

        /// <summary>
        /// Table and Schema sheets hide the editor by pinning the splitter at 0. Query sheets pin
        /// it at the bottom and collapse the grid until DoQuery opens it. Focus then goes to the
        /// pane that stays visible.
        /// </summary>
        protected void ScriptForm_Load(object sender, EventArgs e)
        {
            if (_sheetType == SheetTypes.Table ||
                _sheetType == SheetTypes.Schema)
            {
                _splitContainer.Panel1MinSize = 0;
                _splitContainer.SplitterDistance = 0;
                _splitContainer.IsSplitterFixed = true;
            }
            else if (_sheetType == SheetTypes.Query)
            {
                _splitContainer.Panel2MinSize = 0;
                _splitContainer.SplitterDistance = _splitContainer.ClientSize.Height;
                _splitContainer.IsSplitterFixed = true;
                _splitContainer.Panel2Collapsed = true;
            }

            if (_sheetType == SheetTypes.Table ||
                _sheetType == SheetTypes.Schema)
            {
                _gridControl.GridView.Focus();
            }
            else if (_sheetType == SheetTypes.Query)
            {
                _editControl.TextBox.Focus();
            }
        }

        /// <summary>
        /// Returns true only when the focused control inside the sheet is a DataGridView and the
        /// grid control accepts the mode. Focus in the editor always gives false, so the Edit menu
        /// items stay disabled there.
        /// </summary>
        public bool IsCallEditActionEnable(ProgramUtility.CallEditActionModes mode)
        {
            Control focus = ProgramUtility.FindFocus(this);

            if (focus is DataGridView)
            {
                if (_gridControl.IsCallEditActionEnable(mode))
                {
                    return true;
                }
                return false;
            }
            return false;
        }

        public void CallEditAction(ProgramUtility.CallEditActionModes mode)
        {
            Control focus = ProgramUtility.FindFocus(this);

            if (focus is DataGridView)
            {
                _gridControl.CallEditAction(mode);
            }
        }

        /// <summary>
        /// Writes the grid as CSV. Header names are written unquoted, the new-row placeholder is
        /// skipped and null cells are left empty. Values use their ToString() text.
        /// </summary>
        public void SaveFileFromGrid(string fileName)
        {
            DataGridView grid = _gridControl.GridView;
            int cellCount = grid.ColumnCount;

            // 出力用のバッファ
            StringBuilder buffer = new StringBuilder("", 1024 * 1024);

            // ヘッダー出力
            StringBuilder subBuffer = new StringBuilder("", 1024 * 1024);
            foreach (DataGridViewColumn column in grid.Columns)
            {
                if (subBuffer.Length > 0)
                {
                    subBuffer.Append(",");
                }
                subBuffer.Append(column.Name);
            }
            subBuffer.Append("\r\n");
            buffer.Append(subBuffer.ToString());

            foreach (DataGridViewRow row in grid.Rows)
            {
                if (row.IsNewRow)
                {
                    continue;
                }

                subBuffer = new StringBuilder();
                for (int i = 0; i < cellCount; i++)
                {
                    if (i > 0)
                    {
                        subBuffer.Append(",");
                    }
                    object value = row.Cells[i].Value;
                    if (value != null)
                    {
                        // A value holding a comma, quote or line break is quoted, its quotes doubled.
                        string text = value.ToString();
                        // Example: a,b is written as "a,b", and say "hi" is written as "say
                        // ""hi""". Text without a comma, quote or line break is written bare.
                        if (text.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) >= 0)
                        {
                            text = "\"" + text.Replace("\"", "\"\"") + "\"";
                        }
                        subBuffer.Append(text);
                    }
                }
                subBuffer.Append("\r\n");
                buffer.Append(subBuffer.ToString());
            }

            try
            {
                // The text is encoded as Shift_JIS and any existing file is replaced. Only an
                // IOException is caught and reported.
                Encoding shiftJIS = Encoding.GetEncoding("Shift_JIS");
                byte[] bytes = shiftJIS.GetBytes(buffer.ToString());
                using (FileStream fileStream = new FileStream(
                    fileName, FileMode.Create, FileAccess.Write))
                {
                    fileStream.Write(bytes, 0, bytes.Length);
                }
            }
            catch (IOException ex)
            {
                ProgramUtility.ShowError(ex);
            }
        }

        /// <summary>
        /// Writes the editor text as Shift_JIS. The path and title are updated only after a
        /// successful write, so a failed save leaves the sheet still unsaved.
        /// </summary>
        public void SaveFile(string fileName)
        {
            string text = _editControl.TextBox.Text;

            try
            {
                Encoding shiftJIS = Encoding.GetEncoding("Shift_JIS");
                byte[] bytes = shiftJIS.GetBytes(text);
                using (FileStream fileStream = new FileStream(
                        fileName, FileMode.Create, FileAccess.Write))
                {
                    fileStream.Write(bytes, 0, bytes.Length);
                }
            }
            catch (IOException ex)
            {
                ProgramUtility.ShowError(ex);
                return;
            }
            _filePath = fileName;
            this.Text = Path.GetFileName(fileName);
        }

        /// <summary>
        /// Reads the whole file with one Read sized to the stream length and decodes it as
        /// Shift_JIS. On an IOException, the editor, path and title are left untouched.
        /// </summary>
        public void OpenFile(string fileName)
        {
            string text = null;
            try
            {
                Encoding shiftJIS = Encoding.GetEncoding("Shift_JIS");
                byte[] bytes = null;
                using (FileStream fileStream = new FileStream(
                    fileName, FileMode.Open, FileAccess.Read))
                {
                    bytes = new byte[fileStream.Length];
                    fileStream.Read(bytes, 0, bytes.Length);
                    text = shiftJIS.GetString(bytes);
                }
            }
            catch (IOException ex)
            {
                ProgramUtility.ShowError(ex);
                return;
            }
            _editControl.TextBox.Text = text;
            _filePath = fileName;
            this.Text = Path.GetFileName(fileName);
        }

        /// <summary>
        /// Reuses one dialog in a loop. Each OK searches row by row from the current cell, and
        /// Cancel or empty text ends the loop.
        /// </summary>
        public void ShowFindForm()
        {
            DataGridView grid = _gridControl.GridView;
            if (grid.ColumnCount == 0 || grid.RowCount == 0)
            {
                ProgramUtility.ShowError(this, "Warning: Grid is empty.");
                return;
            }
            using FindTextForm findForm = new FindTextForm();
            bool reSearch = false;

            while (true)
            {
                DataGridViewCell currCell = grid.CurrentCell;
                int startRow = 0;
                int startColumn = 0;
                if (currCell != null)
                {
                    startRow = currCell.RowIndex;
                    startColumn = currCell.ColumnIndex;
                }

                if (findForm.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                // 大小区別
                StringComparison stringComparison = StringComparison.OrdinalIgnoreCase;
                // The search ignores case unless the dialog's case option is set.
                if (findForm.SenseCase)
                {
                    stringComparison = StringComparison.Ordinal;
                }

                string targetText = findForm.TargetText;
                if (targetText.Length == 0)
                {
                    return;
                }

                // After a hit, the search starts one cell past it. Example: with 3 columns and the
                // current cell at row 1, column 2, the next start is row 2, column 0. Reaching
                // RowCount or the new-row index offers to restart at the top, and declining ends
                // the search.
                if (reSearch)
                {
                    // 次のセルを検索する
                    startColumn++;
                    if (startColumn == grid.ColumnCount)
                    {
                        // 次行
                        startColumn = 0;
                        startRow++;
                    }
                    if (startRow == grid.RowCount || startRow == grid.NewRowIndex)
                    {
                        if (MessageBox.Show(this, "Search grid head?",
                            Application.ProductName, MessageBoxButtons.YesNo) != DialogResult.Yes)
                        {
                            return;
                        }
                        startColumn = 0;
                        startRow = 0;
                    }
                }

                // 指定文字列を含むセルを探す
                int rows = _gridControl.GridView.ColumnCount;
                DataGridViewRowCollection rowCollection = _gridControl.GridView.Rows;
                DataGridViewCell targetCell = null;
                foreach (DataGridViewRow row in rowCollection)
                {
                    if (row.Index < startRow)
                    {
                        continue;
                    }

                    for (int i = 0; i < rows; i++)
                    {
                        if (row.Index == startRow && i < startColumn)
                        {
                            continue;
                        }

                        object cellValue = row.Cells[i].Value;
                        if (cellValue == null)
                        {
                            continue;
                        }
                        string value = cellValue.ToString();
                        if (value.IndexOf(targetText, stringComparison) >= 0)
                        {
                            targetCell = row.Cells[i];
                            break;
                        }
                    }
                    if (targetCell != null)
                    {
                        break;
                    }
                }

                // After "Not found", reSearch is cleared, so the next search starts at the current
                // cell itself rather than one past it.
                if (targetCell == null)
                {
                    MessageBox.Show(this, "Not found.", Application.ProductName);
                    reSearch = false;
                    continue;
                }
                // Moving CurrentCell records the hit; the next pass reads it as its starting
                // point.
                _gridControl.GridView.CurrentCell = targetCell;
                reSearch = true;
            }
        }

        private void _runButton_Click(object sender, EventArgs e)
        {
            this.ExecuteScript();
        }

        private void _commitButton_Click(object sender, EventArgs e)
        {
        }

        private void _rollbackButton_Click(object sender, EventArgs e)
        {
            if (_database == null)
            {
                ProgramUtility.ShowError("Database not connected.");
                return;
            }
            try
            {
                DbCommand cmd = _database.CreateCommand("COMMIT");
                cmd.ExecuteNonQuery();
            }
            catch (DbException ex)
            {
                ProgramUtility.ShowError(ex);
            }
        }

        private void _commitModeCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_database == null)
            {
                ProgramUtility.ShowError("Database not connected.");
                return;
            }
            try
            {
                DbCommand cmd = _database.CreateCommand("ROLLBACK");
                cmd.ExecuteNonQuery();
            }
            catch (DbException ex)
            {
                ProgramUtility.ShowError(ex);
            }
        }

        private ToolStripButton _autoCommitButton;


        /// <summary>
        /// Accumulates comma-separated text in which every non-null field is wrapped in quotes with
        /// inner quotes doubled. EndLine closes a record and resets the flag so the next field gets
        /// no leading comma. GetData returns everything written so far.
        /// </summary>
        public class TextFieldBuilder
        {
            protected StringBuilder _buffer = new StringBuilder();
            protected bool _firstField = true;

            public void WriteField(string value)
            {
                if (_firstField)
                {
                    _firstField = false;
                }
                else
                {
                    _buffer.Append(",");
                }

                // A null field stays null through Escape and is written as nothing, unquoted,
                // while an empty string becomes "" (two quote characters).
                value = Escape(value);
                if (value == null)
                {
                    value = "";
                }
                _buffer.Append(value);
            }

            public void EndLine()
            {
                _buffer.Append("\r\n");
                _firstField = true;
            }

            public string GetData()
            {
                return _buffer.ToString();
            }

            /// <summary>
            /// Example: a"b becomes "a""b".
            /// </summary>
            public string Escape(string value)
            {
                if (value == null)
                {
                    return null;
                }
                value = value.Replace("\"", "\"\"");
                value = "\"" + value + "\"";
                return value;
            }
        }

        private void _autoCommitButton_Click(object sender, EventArgs e)
        {

        }
    }
}
