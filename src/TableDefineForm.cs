/*
 * Shows one table's column and index definitions in two read-only grids on tabs, reading them from
 * the DatabaseContext given to the constructor together with the catalog, schema and table names.
 * Load adds the grid columns, and RefreshPanel later fills rows by cell position, so it depends on
 * that layout; switching tabs calls RefreshPanel for the newly selected grid. ShowFindForm repeats
 * a find dialog and uses FindTextWithForm to step through matches in the selected grid. The shared
 * context menu copies or selects all in whichever grid's tab is selected.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Text;
using System.Windows.Forms;

namespace Oratorio
{
	/// <summary>
	/// TableDefineForm の概要の説明です。
	/// </summary>
	public class TableDefineForm : Form
	{
		private System.ComponentModel.IContainer components;

		private TabControl _tabPanel;
		private TabPage _tabPageColumn;
		private DataGridView _gridColumn;
		private TabPage _tabPageIndex;
		private DataGridView _gridIndex;
		private ContextMenuStrip _contextMenuStrip;
		private ToolStripMenuItem _copyMenuItem;
		private ToolStripMenuItem _selectAllMenuItem;
		private ToolStripSeparator toolStripSeparator1;

		/// <summary>
		/// Source of the column and index lists read by RefreshPanel; set once in the constructor
		/// and never null.
		/// </summary>
		protected DatabaseContext _database;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._tabPanel = new System.Windows.Forms.TabControl();
			this._tabPageColumn = new System.Windows.Forms.TabPage();
			this._gridColumn = new System.Windows.Forms.DataGridView();
			this._tabPageIndex = new System.Windows.Forms.TabPage();
			this._gridIndex = new System.Windows.Forms.DataGridView();
			this._contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this._copyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._selectAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this._tabPanel.SuspendLayout();
			this._tabPageColumn.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._gridColumn)).BeginInit();
			this._tabPageIndex.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._gridIndex)).BeginInit();
			this._contextMenuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// _tabPanel
			// 
			this._tabPanel.Controls.Add(this._tabPageColumn);
			this._tabPanel.Controls.Add(this._tabPageIndex);
			this._tabPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tabPanel.Location = new System.Drawing.Point(0, 0);
			this._tabPanel.Name = "_tabPanel";
			this._tabPanel.SelectedIndex = 0;
			this._tabPanel.Size = new System.Drawing.Size(440, 269);
			this._tabPanel.TabIndex = 0;
			this._tabPanel.SelectedIndexChanged += new System.EventHandler(this._tabPanel_SelectedIndexChanged);
			// 
			// _tabPageColumn
			// 
			this._tabPageColumn.Controls.Add(this._gridColumn);
			this._tabPageColumn.Location = new System.Drawing.Point(4, 21);
			this._tabPageColumn.Name = "_tabPageColumn";
			this._tabPageColumn.Padding = new System.Windows.Forms.Padding(3);
			this._tabPageColumn.Size = new System.Drawing.Size(432, 244);
			this._tabPageColumn.TabIndex = 0;
			this._tabPageColumn.Text = "Column";
			this._tabPageColumn.UseVisualStyleBackColor = true;
			// 
			// _gridColumn
			// 
			this._gridColumn.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this._gridColumn.ContextMenuStrip = this._contextMenuStrip;
			this._gridColumn.Dock = System.Windows.Forms.DockStyle.Fill;
			this._gridColumn.Location = new System.Drawing.Point(3, 3);
			this._gridColumn.Name = "_gridColumn";
			this._gridColumn.ReadOnly = true;
			this._gridColumn.RowTemplate.Height = 21;
			this._gridColumn.Size = new System.Drawing.Size(426, 238);
			this._gridColumn.TabIndex = 0;
			// 
			// _tabPageIndex
			// 
			this._tabPageIndex.Controls.Add(this._gridIndex);
			this._tabPageIndex.Location = new System.Drawing.Point(4, 21);
			this._tabPageIndex.Name = "_tabPageIndex";
			this._tabPageIndex.Padding = new System.Windows.Forms.Padding(3);
			this._tabPageIndex.Size = new System.Drawing.Size(432, 244);
			this._tabPageIndex.TabIndex = 1;
			this._tabPageIndex.Text = "Index";
			// 
			// _gridIndex
			// 
			this._gridIndex.AllowUserToAddRows = false;
			this._gridIndex.AllowUserToDeleteRows = false;
			this._gridIndex.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this._gridIndex.ContextMenuStrip = this._contextMenuStrip;
			this._gridIndex.Dock = System.Windows.Forms.DockStyle.Fill;
			this._gridIndex.Location = new System.Drawing.Point(3, 3);
			this._gridIndex.Name = "_gridIndex";
			this._gridIndex.ReadOnly = true;
			this._gridIndex.RowTemplate.Height = 21;
			this._gridIndex.Size = new System.Drawing.Size(426, 238);
			this._gridIndex.TabIndex = 0;
			// 
			// _contextMenuStrip
			// 
			this._contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._copyMenuItem,
            this.toolStripSeparator1,
            this._selectAllMenuItem});
			this._contextMenuStrip.Name = "_contextMenuStrip";
			this._contextMenuStrip.Size = new System.Drawing.Size(153, 76);
			// 
			// _copyMenuItem
			// 
			this._copyMenuItem.Name = "_copyMenuItem";
			this._copyMenuItem.Size = new System.Drawing.Size(152, 22);
			this._copyMenuItem.Text = "Copy(&C)";
			this._copyMenuItem.Click += new System.EventHandler(this._copyMenuItem_Click);
			// 
			// _selectAllMenuItem
			// 
			this._selectAllMenuItem.Name = "_selectAllMenuItem";
			this._selectAllMenuItem.Size = new System.Drawing.Size(152, 22);
			this._selectAllMenuItem.Text = "Select All(&A)";
			this._selectAllMenuItem.Click += new System.EventHandler(this._selectAllMenuItem_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(149, 6);
			// 
			// TableDefineForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(440, 269);
			this.Controls.Add(this._tabPanel);
			this.Name = "TableDefineForm";
			this.Text = "TableDefineForm";
			this.Load += new System.EventHandler(this.TableDefineForm_Load);
			this._tabPanel.ResumeLayout(false);
			this._tabPageColumn.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._gridColumn)).EndInit();
			this._tabPageIndex.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._gridIndex)).EndInit();
			this._contextMenuStrip.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private string _tableName;

		/// <summary>
		/// このスキーマ情報のテーブル名です。
		/// </summary>
		public string TableName
		{
			get { return _tableName; }
			set { _tableName = value; }
		}

		private string _catalogName;

		/// <summary>
		/// このスキーマ情報のカタログ名です。
		/// </summary>
		public string CatalogName
		{
			get { return _catalogName; }
			set { _catalogName = value; }
		}
		
		private string _schemaName;

		/// <summary>
		/// このスキーマ情報のスキーマ名です。
		/// </summary>
		public string SchemaName
		{
			get { return _schemaName; }
			set { _schemaName = value; }
		}
		/// <summary>
		/// 接続を指定して、TableDefineForm クラスの新しいインスタンスを
		/// 初期化します。
		/// </summary>
		/// <param name="database">DatabaseSchema</param>
		/// <param name="schemaName">スキーマ名</param>
		/// <param name="catalogName">カタログ名</param>
		/// <param name="tableName">テーブル名</param>
		public TableDefineForm(
			DatabaseContext database, string catalogName, string schemaName, string tableName)
		{
			// All four arguments must be non-null, and the checks run before InitializeComponent,
			// so a null throws before any control is created; empty strings pass.
			if (database == null)
			{
				throw new ArgumentNullException("database");
			}
			if (schemaName == null)
			{
				throw new ArgumentNullException("schemaName");
			}
			if (catalogName == null)
			{
				throw new ArgumentNullException("catalogName");
			}
			if (tableName == null)
			{
				throw new ArgumentNullException("tableName");
			}

			InitializeComponent();

			_database = database;

			_schemaName = schemaName;
			_catalogName = catalogName;
			_tableName = tableName;

		}

		private void TableDefineForm_Load(object sender, EventArgs e)
		{
			_gridColumn.AllowUserToAddRows = false;
			_gridColumn.ReadOnly = true;

			// RefreshPanel writes cells by position (0 to 4 here, 0 to 3 in the index grid), so
			// these Add calls must keep this order.
			_gridColumn.Columns.Add("name", "Name");
			_gridColumn.Columns.Add("type", "Type");
			_gridColumn.Columns.Add("notNull", "Not Null");
			_gridColumn.Columns.Add("key", "Key");
			_gridColumn.Columns.Add("order", "Order");

			_gridIndex.Columns.Add("indexName", "Index Name");
			_gridIndex.Columns.Add("unique", "Unique");
			_gridIndex.Columns.Add("columnName", "Column Name");
			_gridIndex.Columns.Add("order", "Order");

		}

		public void RefreshPanel()
		{
			// Only the grid on the selected tab is rebuilt; the other keeps its previous rows
			// until its tab is chosen, and a DatabaseContextException is rethrown as
			// ProgramException.
			if (_tabPanel.SelectedIndex == 0)
			{
				// カラム情報
				_gridColumn.Rows.Clear();
				try
				{
					List<DatabaseColumn> columnList = new List<DatabaseColumn>();
					_database.GetTableColumnList(
						_catalogName, _schemaName, _tableName, columnList);
					foreach (DatabaseColumn column in columnList)
					{
						int n = _gridColumn.Rows.Add();
						DataGridViewRow viewRow = _gridColumn.Rows[n];
						string columnName = column.ColumnName;
						viewRow.Cells[0].Value = columnName;
						viewRow.Cells[1].Value = column.TypeAndSize;
						viewRow.Cells[2].Value = column.IsNullable ? "" : "NOT NULL";
						viewRow.Cells[3].Value = column.IsKey ? "PRIMARY" : "";
						// Index is zero-based, so the first column shows Order 1.
						viewRow.Cells[4].Value = (column.Index + 1).ToString();
					}
				}
				catch (DatabaseContextException ex)
				{
					throw new ProgramException("Get schema information failed.", ex);
				}
			}
			else if (_tabPanel.SelectedIndex == 1)
			{
				// インデックス情報
				_gridIndex.Rows.Clear();
				try
				{
					DatabaseObjectIndex[] indexList =
						_database.GetIndexList(_catalogName, _schemaName, _tableName);
					foreach (DatabaseObjectIndex index in indexList)
					{
						int n = _gridIndex.Rows.Add();
						DataGridViewRow viewRow = _gridIndex.Rows[n];
						viewRow.Cells[0].Value = index.ObjectName;
						viewRow.Cells[1].Value = index.IsUnique ? "UNIQUE" : "NON UNIQUE";
						// An index takes one row per column: its first column (Index 0) fills the
						// row that already holds the name and uniqueness, and each later column
						// gets a new row with cells 0 and 1 left blank. For example, columns at
						// Index 0 and 1 give two rows, the second showing only the column name and
						// 2.
						foreach (DatabaseColumn column in index.ColumnList)
						{
							if (column.Index > 0)
							{
								n = _gridIndex.Rows.Add();
								viewRow = _gridIndex.Rows[n];
							}
							viewRow.Cells[2].Value = column.ColumnName;
							viewRow.Cells[3].Value = column.Index + 1;
						}
						
					}

				}
				catch (DatabaseContextException ex)
				{
					throw new ProgramException("Get schema information failed.", ex);
				}
			}
		}

		/// <summary>
		/// フォームのタブが切り替わったとき。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _tabPanel_SelectedIndexChanged(object sender, EventArgs e)
		{
			RefreshPanel();
		}

		/// <summary>
		/// 検索ダイアログで指定された条件により、テキストを検索します。
		/// </summary>
		/// <param name="dataGridView"></param>
		/// <param name="targetText"></param>
		/// <param name="senseCase"></param>
		/// <param name="searchNext"></param>
		/// <returns></returns>
		protected DataGridViewCell FindTextWithForm(
			DataGridView dataGridView, string targetText, bool senseCase, bool searchNext)
		{
			// Empty text finds nothing, so ShowFindForm reports it as not found.
			if (targetText.Length == 0)
			{
				return null;
			}

			// 最初はカレントから。二つ目以降はここから
			DataGridViewCell startCell = dataGridView.CurrentCell;
			int startRow = 0, startColumn = 0;
			// With no current cell the search starts at cell (0,0).
			if (startCell != null)
			{
				startRow = startCell.RowIndex;
				startColumn = startCell.ColumnIndex;
			}

			// Matching is ordinal either way; senseCase only turns off the ignore-case part.
			StringComparison comp = StringComparison.OrdinalIgnoreCase;
			if (senseCase)
			{
				comp = StringComparison.Ordinal;
			}

			// Moving one cell past the current cell keeps a repeated search from returning the
			// same match. Past the last column it moves to column 0 of the next row. Past the
			// last row it restarts at cell (0,0).
			if (searchNext)
			{
				++startColumn;
				if (startColumn == dataGridView.ColumnCount)
				{
					startColumn = 0;
					++startRow;
				}
				if (startRow == dataGridView.RowCount)
				{
					startColumn = 0;
					startRow = 0;
				}
			}

			int columnCount = dataGridView.ColumnCount;
			DataGridViewRowCollection rows = dataGridView.Rows;
			DataGridViewCell foundCell = null;
			// Scans from the start position to the end of the grid without wrapping back, so a
			// match above or left of the start is not found by this call. For example, starting at
			// row 2, column 3 in a 5-column grid checks columns 3 and 4 of row 2, then every
			// column of rows 3 onward. Null cell values are skipped, and the first cell whose text
			// contains the target is returned.
			foreach (DataGridViewRow row in rows)
			{
				if (row.Index < startRow)
				{
					continue;
				}

				int dataStartColumn = 0;
				if (row.Index == startRow)
				{
					dataStartColumn = startColumn;
				}
				for (int i = dataStartColumn; i < columnCount; ++i)
				{
					if (row.Index == startRow && i < startColumn)
					{
						continue;
					}
					object cellValue = row.Cells[i].Value;
					if (cellValue != null)
					{
						if (cellValue.ToString().IndexOf(targetText, comp) >= 0)
						{
							foundCell = row.Cells[i];
							break;
						}
					}
				}
				if (foundCell != null)
				{
					break;
				}
			}


			return foundCell;
		}

		/// <summary>
		/// Tab 0 maps to the column grid and tab 1 to the index grid; any other selection asserts
		/// and throws InvalidOperationException.
		/// </summary>
		public DataGridView GetSelectedDataGridView()
		{
			if (_tabPanel.SelectedIndex == 0)
			{
				return _gridColumn;
			}
			else if (_tabPanel.SelectedIndex == 1)
			{
				return _gridIndex;
			}
			// ここには来ないはずだが。
			System.Diagnostics.Trace.Assert(false);
			throw new InvalidOperationException();
		}

		/// <summary>
		/// 検索ダイアログを表示します。
		/// </summary>
		public void ShowFindForm()
		{
			DataGridView dataGridView = GetSelectedDataGridView();
			// An empty grid shows a warning and opens no dialog.
			if (dataGridView.ColumnCount == 0 || dataGridView.RowCount == 0)
			{
				ProgramUtility.ShowError(
					this, "Warning: Grid is empty.", null);
				return;
			}
			using FindTextForm formFindText = new FindTextForm();
			// False on the first search so the current cell itself is checked. After a hit it
			// becomes true so the next search starts past the found cell, and after a miss it
			// resets so the search starts again from the current cell. The dialog reopens after
			// every search until it is closed with anything but OK.
			bool searchNext = false;
			while (true)
			{
				if (formFindText.ShowDialog(this) != DialogResult.OK)
				{
					break;
				}

				DataGridViewCell foundCell = FindTextWithForm(
					dataGridView, formFindText.TargetText, formFindText.SenseCase, searchNext);
				if (foundCell == null)
				{
					MessageBox.Show(this, "Not found.", Application.ProductName);
					searchNext = false;
					continue;
				}
				else
				{
					dataGridView.CurrentCell = foundCell;
					searchNext = true;
					continue;
				}

			}

		}

		/// <summary>
		/// Both grids share this menu, so the action targets the grid of the selected tab rather
		/// than the control the menu was opened on.
		/// </summary>
		private void _copyMenuItem_Click(object sender, EventArgs e)
		{
			ProgramUtility.CallEditAction(GetSelectedDataGridView(),
				ProgramUtility.CallEditActionModes.COPY);
		}

		private void _selectAllMenuItem_Click(object sender, EventArgs e)
		{
			ProgramUtility.CallEditAction(GetSelectedDataGridView(),
				ProgramUtility.CallEditActionModes.SELECT_ALL);
		}
	}
}
