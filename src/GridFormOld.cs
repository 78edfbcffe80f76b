/*
 * Shows database results in a grid beneath a SQL script pane. DoQuery reads a statement through a
 * DbDataReader into unbound grid cells, and DoQueryMetaData copies a DataTable the same way.
 * DoQueryTable binds a whole table through an ODBC adapter whose generated INSERT, UPDATE and
 * DELETE commands run when the current cell moves or a row is deleted. m_SheetType records which
 * way the grid was filled and decides what OnDataRefresh reruns. The script pane sends SELECT
 * statements to DoQuery and other statements to DoUpdate, and a Table sheet hides that pane.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace Oratorio
{
	public class GridFormOld : Form
	{
		// シートの種類
		public enum SheetTypes
		{
			Empty,		// 未設定状態
			Table,		// テーブル更新可能状態
			Query,		// クエリー
			Schema
		}

		/// <summary>
		/// 項目情報
		/// </summary>
		public class ColumnInfo
		{
			public int Index;
			/// <summary>
			/// -1 until set.
			/// </summary>
			public int KeyIndex = -1;
			public string ColumnName;
			public string ColumnType;
			public Type Type;
			/// <summary>
			/// Set by DoQuery for SQL Server identity columns; it is kept in m_aColumn and not
			/// applied to the grid column.
			/// </summary>
			public bool ReadOnly;
		}

		// メンバ変数
		private System.ComponentModel.IContainer components;
		private DataGridView ctrlDataGrid;
		private SplitContainer splitContainer1;
		private RichTextBox _scriptEdit;
		private TableLayoutPanel tableLayoutPanel1;
		private Button _scriptRunButton;
		private DatabaseContextOdbc _database;
		/// <summary>
		/// Becomes true on the first cell value change, and gates the adapter updates in the
		/// cell-change and row-deleting handlers.
		/// </summary>
		protected volatile bool _cellEdit;
		protected string _beforeCellValue;
		private string m_TargetTable;
		private string m_TargetSchema;
		protected bool m_Editable;
		private string m_sQueryState;
		private SheetTypes m_SheetType;
		protected System.Data.DataSet _dataSet;
		/// <summary>
		/// Set by DoQueryTable. While it is null the grid is not bound to a table, and the update
		/// handlers do nothing.
		/// </summary>
		protected System.Data.Common.DataAdapter _adapter;
		/// <summary>
		/// One entry per result column in column order, rebuilt by DoQuery and DoQueryMetaData.
		/// </summary>
		protected List<ColumnInfo> m_aColumn = new List<ColumnInfo>();


		// 破棄
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		// InitializeComponent
		private void InitializeComponent()
		{
			this.ctrlDataGrid = new System.Windows.Forms.DataGridView();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this._scriptEdit = new System.Windows.Forms.RichTextBox();
			this._scriptRunButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.ctrlDataGrid)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// ctrlDataGrid
			// 
			this.ctrlDataGrid.BackgroundColor = System.Drawing.SystemColors.ControlDark;
			this.ctrlDataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.ctrlDataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ctrlDataGrid.Location = new System.Drawing.Point(0, 0);
			this.ctrlDataGrid.Name = "ctrlDataGrid";
			this.ctrlDataGrid.RowTemplate.Height = 21;
			this.ctrlDataGrid.Size = new System.Drawing.Size(396, 114);
			this.ctrlDataGrid.TabIndex = 0;
			this.ctrlDataGrid.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.ctrlDataGrid_UserDeletingRow);
			this.ctrlDataGrid.CellLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.ctrlDataGrid_CellLeave);
			this.ctrlDataGrid.UserDeletedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.ctrlDataGrid_UserDeletedRow);
			this.ctrlDataGrid.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.ctrlDataGrid_CellEndEdit);
			this.ctrlDataGrid.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.ctrlDataGrid_CellValueChanged);
			this.ctrlDataGrid.CurrentCellChanged += new System.EventHandler(this.ctrlDataGrid_CurrentCellChanged);
			this.ctrlDataGrid.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.ctrlDataGrid_RowsRemoved);
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.tableLayoutPanel1);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.ctrlDataGrid);
			this.splitContainer1.Size = new System.Drawing.Size(396, 236);
			this.splitContainer1.SplitterDistance = 118;
			this.splitContainer1.TabIndex = 1;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this._scriptEdit, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this._scriptRunButton, 0, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.Size = new System.Drawing.Size(396, 118);
			this.tableLayoutPanel1.TabIndex = 1;
			// 
			// _scriptEdit
			// 
			this._scriptEdit.Dock = System.Windows.Forms.DockStyle.Fill;
			this._scriptEdit.Location = new System.Drawing.Point(3, 33);
			this._scriptEdit.Name = "_scriptEdit";
			this._scriptEdit.Size = new System.Drawing.Size(390, 82);
			this._scriptEdit.TabIndex = 0;
			this._scriptEdit.Text = "";
			// 
			// _scriptRunButton
			// 
			this._scriptRunButton.Location = new System.Drawing.Point(3, 3);
			this._scriptRunButton.Name = "_scriptRunButton";
			this._scriptRunButton.Size = new System.Drawing.Size(75, 23);
			this._scriptRunButton.TabIndex = 1;
			this._scriptRunButton.Text = "実行(&R)";
			this._scriptRunButton.UseVisualStyleBackColor = true;
			this._scriptRunButton.Click += new System.EventHandler(this._scriptRunButton_Click);
			// 
			// GridForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(396, 236);
			this.Controls.Add(this.splitContainer1);
			this.Name = "GridForm";
			this.Text = "GridForm";
			this.Load += new System.EventHandler(this.ChildForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.ctrlDataGrid)).EndInit();
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}


		// プロパティ
		public DatabaseContextOdbc Database
		{
			get { return _database; }
			set { _database = value; }
		}

		public string QueryState
		{
			get
			{
				return m_sQueryState;
			}
			set
			{
				m_sQueryState = value;
			}
		}

		public SheetTypes SheetType
		{
			get
			{
				return m_SheetType;
			}
		}

		public string TargetTable
		{
			get
			{
				return m_TargetTable;
			}
		}

		public DataGridView GridCtrl
		{
			get
			{
				return ctrlDataGrid;
			}
		}


		/// <summary>
		/// コンストラクタ
		/// </summary>
		public GridFormOld(DatabaseContextOdbc database, SheetTypes sheetType)
		{
			InitializeComponent();
			
			m_SheetType = sheetType;
			_database = database;

			// A Table sheet collapses the script pane to zero height and fixes the splitter, so
			// only the grid shows.
			if (sheetType == SheetTypes.Table)
			{
				this.splitContainer1.Panel1MinSize = 0;
				this.splitContainer1.SplitterDistance = 0;
				this.splitContainer1.IsSplitterFixed = true;
			}
		}


		#region 初期化
		private void ChildForm_Load(object sender, EventArgs e)
		{
			// Leaves room for the 1-based row numbers written into the row headers.
			ctrlDataGrid.RowHeadersWidth = 100;
		}
		#endregion



		/// <summary>
		/// クエリ結果表示
		/// </summary>
		public int DoQuery(string sQuery)
		{
			DatabaseContextOdbc ctx = _database;
			System.Data.Common.DbConnection cnn = ctx.Connection;
			// Stored before running, so OnDataRefresh on a Query sheet reruns this same text.
			m_sQueryState = sQuery;
            using System.Data.Common.DbCommand cmd = cnn.CreateCommand();
			cmd.CommandText = sQuery;
            System.Data.Common.DbDataReader rs = null;
			try
			{
				rs = cmd.ExecuteReader();
			}
			catch (System.Data.Common.DbException ex)
			{
				// The failing text is logged, and the DbException becomes the inner exception of a
				// ProgramException, the type the callers catch.
				ProgramUtility.WriteLine("Query:\n" + sQuery);
				throw new ProgramException("SQL文の実行に失敗しました。", ex);
			}

			DataGridView GridCtrl = this.GridCtrl;
			// Column metadata starts again with the grid's columns.
			m_aColumn.Clear();
			GridCtrl.Rows.Clear();
			GridCtrl.Columns.Clear();

			int nFieldCount = rs.FieldCount;
			// Setting ColumnCount creates that many text box columns. Each header holds the name
			// and the provider type name on two lines, e.g. "ID\n[int]".
			GridCtrl.ColumnCount = nFieldCount;
			for (int i = 0; i < nFieldCount; i++)
			{
                string sName = rs.GetName(i);
				string sKeyName = sName;
                string typeName = rs.GetDataTypeName(i);
				sKeyName += "\n[";
				sKeyName += typeName;
				sKeyName += "]";
				GridCtrl.Columns[i].Name = sKeyName;
				ColumnInfo info = new ColumnInfo();
				info.ColumnName = sName;
                info.Type = rs.GetFieldType(i);
				info.Index = i;
				info.ColumnType = typeName;
				// Case-sensitive search in the provider's type name, applied only when the context
				// reports SQL Server.
				if (typeName.IndexOf("identity") >= 0 && ctx.ProductType == DatabaseContextOdbc.ProductTypes.MsSqlServer)
				{
					info.ReadOnly = true;
				}
				m_aColumn.Add(info);
			}

			while (rs.Read())
			{
                // Row headers count from 1: grid row 0 shows "1".
                int nRow = GridCtrl.Rows.Add();
                int iWithheadBase1 = nRow + 1;
                ctrlDataGrid.Rows[nRow].HeaderCell.Value = iWithheadBase1.ToString();
				for (int i = 0; i < nFieldCount; i++)
				{
                    // A database null leaves the cell value null. Strings and Int32 keep their
                    // type; any other type is stored as its ToString text.
                    if (!rs.IsDBNull(i))
					{
                        Type t = rs.GetFieldType(i);
						if (t == typeof(string))
						{
                            GridCtrl.Rows[nRow].Cells[i].Value = rs.GetString(i);
						}
						else if (t == typeof(Int32))
						{
                            GridCtrl.Rows[nRow].Cells[i].Value = rs.GetInt32(i);
						}
						else
						{
                            GridCtrl.Rows[nRow].Cells[i].Value = rs.GetValue(i).ToString();
						}
					}
				}
			}

            rs.Dispose();

			this.m_SheetType = SheetTypes.Query;
			// RowCount includes the grid's trailing new-row line, so reading 3 rows returns 4 - 1
			// = 3.
			return ctrlDataGrid.RowCount - 1;
		}


		/// <summary>
		/// クエリ結果表示
		/// </summary>
		public int DoQueryMetaData(System.Data.DataTable data)
		{
			DataGridView GridCtrl = this.GridCtrl;
			// Unlike DoQuery, this leaves m_SheetType and the query text unchanged and records no
			// ColumnType.
			m_aColumn.Clear();
			GridCtrl.Rows.Clear();
			GridCtrl.Columns.Clear();

			int nFieldCount = data.Columns.Count;
			GridCtrl.ColumnCount = nFieldCount;
			for (int i = 0; i < nFieldCount; i++)
			{
				string sName = data.Columns[i].ColumnName;
				string sKeyName = sName;
				sKeyName += "\n[";
				sKeyName += data.Columns[i].DataType.Name;
				sKeyName += "]";
				GridCtrl.Columns[i].Name = sKeyName;
				ColumnInfo info = new ColumnInfo();
				info.ColumnName = sName;
				info.Type = data.Columns[i].DataType;
				info.Index = i;
				m_aColumn.Add(info);
			}

			foreach (System.Data.DataRow row in data.Rows)
			{
				// 新規行
				int nRow = GridCtrl.Rows.Add();

				// 行見出し
                int iWithheadBase1 = nRow + 1;
                ctrlDataGrid.Rows[nRow].HeaderCell.Value = iWithheadBase1.ToString();

				// 列表示
				for (int i = 0; i < nFieldCount; i++)
				{
					// A DataRow gives DBNull.Value rather than null for a missing value, so such
					// cells take the last branch and show DBNull's empty text.
					if (row[i] != null)
					{
						Type t = row[i].GetType();
						if (t == typeof(string))
						{
							GridCtrl.Rows[nRow].Cells[i].Value = row[i].ToString();
						}
						else if (t == typeof(Int32))
						{
							GridCtrl.Rows[nRow].Cells[i].Value = (Int32)row[i];
						}
						else
						{
							GridCtrl.Rows[nRow].Cells[i].Value = row[i].ToString();
						}
					}
				}
			}

			return ctrlDataGrid.RowCount - 1;
		}


		/// <summary>
		/// テーブルをブラウズして更新可能なテーブル表示
		/// </summary>
		public void DoQueryTable(string sDatabase, string sSchema, string sTable)
		{

			System.Data.Common.DbConnection cnn = _database.Connection;
			m_TargetTable = sTable;
			m_TargetSchema = sSchema;
			DataGridView GridCtrl = this.GridCtrl;

			// E.g. schema "dbo" and table "T" give "SELECT * FROM dbo.T"; the names are not
			// quoted.
			string sQualifiedName = sTable;
			if (!string.IsNullOrEmpty(sSchema))
			{
				sQualifiedName = sSchema + "." + sTable;
			}

			// クエリ文を得る
			string sQuery = "SELECT * FROM " + sQualifiedName;
			this.m_sQueryState = sQuery;

            // The cast requires an OdbcConnection. The builder derives insert, delete and update
            // statements from the SELECT, and Update later runs them against _dataSet.
            System.Data.Odbc.OdbcDataAdapter adapter = new System.Data.Odbc.OdbcDataAdapter(sQuery, (System.Data.Odbc.OdbcConnection)cnn);
            System.Data.Odbc.OdbcCommandBuilder builder = new System.Data.Odbc.OdbcCommandBuilder(adapter);
			adapter.InsertCommand = builder.GetInsertCommand();
			adapter.DeleteCommand = builder.GetDeleteCommand();
			adapter.UpdateCommand = builder.GetUpdateCommand();
			System.Data.DataSet dataSet = new System.Data.DataSet();

			adapter.Fill(dataSet);
			this._adapter = adapter;
			this._dataSet = dataSet;

			// Binding to the DataTable makes grid edits and deletions change its rows, and the
			// adapter's Update sends those changes.
			GridCtrl.DataSource = dataSet.Tables[0];

			m_SheetType = SheetTypes.Query;
			this.m_Editable = true;
			// The sheet ends as Table; the Query value set just above is overwritten.
			this.m_SheetType = SheetTypes.Table;
		}


		#region 編集メニュー実装
		/// <summary>
		/// コピーメニューっぽいの
		/// </summary>
		public void OnEditCopy(object sender, EventArgs e)
		{
			// One selected cell copies its own text; a null or empty value leaves the clipboard
			// unchanged.
			if (ctrlDataGrid.SelectedCells.Count == 1)
			{
				object value = ctrlDataGrid.SelectedCells[0].Value;
				if (value != null && value.ToString().Length > 0)
				{
					Clipboard.SetText(value.ToString());
				}
			}
			else if (ctrlDataGrid.SelectionMode == DataGridViewSelectionMode.RowHeaderSelect)
			{
				// In row-header selection mode, each selected row except the new-row line becomes
				// tab-separated values ended by CRLF. E.g. rows (a, b) and (c, null) give
				// "a\tb\r\nc\t\r\n".
				string sData = "";
				int iRow = ctrlDataGrid.RowCount;
				int iCol = ctrlDataGrid.ColumnCount;
				for (int j = 0; j < iRow; j++)
				{
					if (ctrlDataGrid.Rows[j].Selected && !ctrlDataGrid.Rows[j].IsNewRow)
					{
						string sRowData = "";
						for (int i = 0; i < iCol; i++)
						{
							if (i > 0)
							{
								sRowData += "\t";
							}
							object o = ctrlDataGrid.Rows[j].Cells[i].Value;
							if (o != null)
							{
								sRowData += o.ToString();
							}
						}
						sRowData += "\r\n";
						sData += sRowData;
					}
				}
				// Cells selected without whole rows give no text, which the clipboard refuses.
				if (sData.Length > 0)
				{
					Clipboard.SetText(sData);
				}
			}
		}


		/// <summary>
		/// 全体選択メニュー
		/// </summary>
		public void OnEditSelectAll(object sender, EventArgs e)
		{
			ctrlDataGrid.SelectAll();
		}
		#endregion


		private void ctrlDataGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			_cellEdit = true;
			ProgramUtility.WriteLine("Cell value changed.");
		}


		/// <summary>
		/// 表示内容更新
		/// </summary>
		public void OnDataRefresh(object sender, EventArgs e)
		{

			// Empty and Schema sheets are not refreshed. A Table refresh builds a new adapter and
			// DataSet, so edits not yet sent are dropped.
			if (m_SheetType == SheetTypes.Table)
			{
                // The catalog name passes as the database, but DoQueryTable does not use it; the
                // table is read again from the schema it was opened with.
                DoQueryTable(this._database.CurrentCatalogName, m_TargetSchema, m_TargetTable);
			}
			else if (m_SheetType == SheetTypes.Query)
			{
				DoQuery(m_sQueryState);
			}

		}


		private void ctrlDataGrid_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
		{
			// Before a row is removed, pending cell edits are pushed. An error is shown, the
			// rejected values are undone and the row is not removed.
			if (_cellEdit && _adapter != null)
			{
				try
				{
					_adapter.Update(_dataSet);
                }
                catch (System.Data.Common.DbException ex)
				{
					ProgramUtility.WriteLine(ex.ToString());
					ProgramUtility.ShowError(ex);
					_dataSet.RejectChanges();
					e.Cancel = true;
				}
			}

		}

		private void ctrlDataGrid_CurrentCellChanged(object sender, EventArgs e)
		{
			if (_adapter == null)
			{
				return;
			}
			// Moving to another cell commits the finished edit to the database through the
			// adapter. An error is shown and the rejected values are undone.
			if (_cellEdit)
			{
				try
				{
					_adapter.Update(_dataSet);
                }
                catch (System.Data.Common.DbException ex)
				{
					ProgramUtility.WriteLine(ex.ToString());
					ProgramUtility.ShowError(ex);
					_dataSet.RejectChanges();
				}
			}
			ProgramUtility.WriteLine("Current cell changed.");
		}


		private void ctrlDataGrid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
		}


		private void ctrlDataGrid_CellLeave(object sender, DataGridViewCellEventArgs e)
		{
			ProgramUtility.WriteLine("CellLeave.");
		}


		private void _scriptRunButton_Click(object sender, EventArgs e)
		{
			string sNewState = _scriptEdit.Text;
			string sl = sNewState.TrimStart(null);
			if (sl.Length == 0)
			{
				MessageBox.Show("SQL文を入力してください。", Application.ProductName);
				return;
			}

			// Only a leading SELECT, after whitespace is trimmed, refills this grid through
			// DoQuery.
			if (sl.StartsWith("SELECT", StringComparison.OrdinalIgnoreCase))
			{
				
				try
				{
					DoQuery(sNewState);
				}
				catch (ProgramException ex)
				{
					// The grid keeps its earlier contents on failure, because DoQuery clears it
					// only after the reader opens.
					ProgramUtility.ShowError(ex);
				}
			}
			else
			{
				DoUpdate(sNewState);
			}
		}


		/// <summary>
		/// 更新系 SQL実行
		/// </summary>
		protected void DoUpdate(string sNewState)
		{
            System.Data.Common.DbConnection cnn = _database.Connection;
            using System.Data.Common.DbCommand cmd = cnn.CreateCommand();
			cmd.CommandText = sNewState;
			int nCnt = 0;
			try
			{
				nCnt = cmd.ExecuteNonQuery();
				// -1 means the statement gives no row count, as for DDL, so only success is
				// reported.
				if (nCnt < 0)
				{
					MessageBox.Show("実行に成功しました。");
				}
				else
				{
					MessageBox.Show("" + nCnt + "件更新しました。\n");
				}
            }
            catch (System.Data.Common.DbException ex)
			{
				// Errors are shown and not rethrown; the grid is not refreshed after either
				// outcome.
				ProgramUtility.ShowError(ex);
			}
		}

		private void ctrlDataGrid_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
		{
		}

		private void ctrlDataGrid_UserDeletedRow(object sender, DataGridViewRowEventArgs e)
		{
			// Runs after the row leaves the DataTable, so Update sends its DELETE. This happens
			// even when no cell was edited. A refused DELETE is shown and the row comes back.
			if (_adapter != null)
			{
				try
				{
					_adapter.Update(_dataSet);
                }
                catch (System.Data.Common.DbException ex)
				{
					ProgramUtility.WriteLine(ex.ToString());
					ProgramUtility.ShowError(ex);
					_dataSet.RejectChanges();
				}
			}
		}
	}
}
