/*
 * Loads a comma-delimited text file into a grid and inserts its rows into a database table.
 * OpenFile reads the file with the system default encoding, uses the first record as column names
 * and each later record as a row, then puts the file name without extension into the target table
 * box. The import button reads that table's column metadata from the parent MDI form's database,
 * builds an INSERT template through its script generator, and executes it once per grid row with
 * one parameter per table column.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using Microsoft.VisualBasic.FileIO;
using System.Text;
using System.Windows.Forms;

namespace Oratorio
{
	public partial class ImportGridForm : Form
	{
		public ImportGridForm()
		{
			//
			// Windows フォーム デザイナ サポートに必要
			//
			InitializeComponent();
		}
		
		private void ImportGridForm_Load(object sender, EventArgs e)
		{
		}
		
		
		
		protected void OpenFileData(DataGridView dataGrid, TextReader reader)
		{
			string nullValue = ",";
			
			TextFieldParser parser = new TextFieldParser(reader);
			
			// CSV 形式の設定
			parser.SetDelimiters(new string[]{nullValue});
			
			// An input with no records fails here, before any grid columns are created.
			if (parser.EndOfData)
			{
				throw new ProgramException("File is empty.");
			}
			
			string[] values = null;
			
			try
			{
				values = parser.ReadFields();
			}
			catch (MalformedLineException ex)
			{
				throw new ProgramException(@"Text parse failed.", ex);
			}
			
			if (values.Length == 0)
			{
				throw new ProgramException(@"File is empty.");
			}
			
			// カラムの設定
			int columnCount = values.Length;
			for (int i = 0; i < columnCount; i++)
			{
				// Each header is used as both column name and header text; the import looks cells
				// up by table column name, so headers must match those names.
				dataGrid.Columns.Add(values[i], values[i]);
			}
			
			// 値の設定
			while (!parser.EndOfData)
			{
				string[] items = null;
				
				try
				{
					items = parser.ReadFields();
				}
				catch (MalformedLineException ex)
				{
					throw new ProgramException(@"Text parse failed.", ex);
				}
				
				// Blank records are skipped instead of adding an empty row.
				if (items.Length == 0) continue;
				
				// The row is padded or cut to the header count: with 3 headers, a 2-field record
				// leaves the third cell null and a 4-field record drops the fourth field.
				object[] row = new object[columnCount];
				Array.Copy(items, 0, row, 0, Math.Min(columnCount, items.Length));
				
				for (int i = 0, count = Math.Min(row.Length, items.Length); i < count; i++)
				{
					// Only columns whose ValueType is decimal or DateTime are converted; text that
					// fails to parse becomes DBNull, other cells keep the raw string.
					if (dataGrid.Columns[i].ValueType == typeof (decimal))
					{
						string data = items[i];
						data = data.Trim();
						decimal d;
						if (decimal.TryParse(data, out d))
						{
							row[i] = d;
						}
						else
						{
							row[i] = DBNull.Value;
						}
					}
					else if (dataGrid.Columns[i].ValueType == typeof (DateTime))
					{
						string data = items[i];
						data = data.Trim();
						DateTime t;
						if (DateTime.TryParse(data, out t))
						{
							row[i] = t;
						}
						else
						{
							row[i] = DBNull.Value;
						}
					}
				}
				dataGrid.Rows.Add(row);
			}
		}
		
		public void OpenFile(string fileName)
		{
			try
			{
				using (StreamReader reader = new StreamReader(fileName, Encoding.Default))
				{
					OpenFileData(_dataGridView, reader);
				}
				// The target table name is set only after the whole file loaded without a
				// ProgramException.
				_targetTableCombo.Text = Path.GetFileNameWithoutExtension(fileName);
			}
			catch (ProgramException ex)
			{
				ProgramUtility.ShowError(this, "CSV file load failed.", ex);
			}
		}
		
		protected DatabaseContext Database
		{
			// Assumes the form is an MDI child of MainForm.
			get { return ((MainForm)MdiParent).Database; }
		}
		
		private void _importButton_Click(object sender, EventArgs e)
		{
			if (Database == null)
			{
				ProgramUtility.ShowError(this, "Not connected database.", null);
				return;
			}
			
			string tableName = _targetTableCombo.Text;
			
			if (tableName.Length == 0)
			{
				ProgramUtility.ShowError(this, "Input table name for import target.", null);
				return;
			}
			
			// テーブルのカラム名列を求める
			
			List<DatabaseColumn> list = new List<DatabaseColumn>();
			
			// Columns are looked up in the connection's current catalog and schema, then passed to
			// the script generator in that order.
			Database.GetTableColumnList(Database.CurrentCatalogName, Database.CurrentSchemaName, tableName, list);
			
			// INSERT 文テンプレートの取得
			string insertCommandText = Database.ScriptGenerator.GetInsertScript(Database.CurrentCatalogName, Database.CurrentSchemaName, tableName, list);
			
			// INSERT 文を取得
			DataGridView grid = _dataGridView;
			
			using DbCommand command2 = Database.CreateCommand(insertCommandText);
			
			for (int i = 0; i < grid.Rows.Count; i++)
			{
				// One command is reused for all rows, so parameters are cleared and re-added per
				// row in the order of list.
				command2.Parameters.Clear();
				
				DataGridViewRow row = grid.Rows[i];
				
				int l = 0;
				
				foreach (DatabaseColumn c in list)
				{
					object val = row.Cells[c.ColumnName].Value;
					if (c.IsDate && val != null)
					{
						// The text sysdate, in any letter case, is replaced by the local time now;
						// text that cannot be parsed as a date is sent as null.
						if (string.Compare(val.ToString(), @"sysdate", true) == 0)
						{
							val = DateTime.Now;
						}
						else
						{
							DateTime dt;
							if (DateTime.TryParse(val.ToString(), out dt))
							{
								val = dt;
							}
							else
							{
								val = null;
							}
						}
					}
					if (val == null) l++; // すべてが空値のときは追加行として無視したい
					command2.Parameters.Add(Database.CreateParameter(null, val));
				}
				
				// With 3 table columns all null, l reaches 3, equal to list.Count, and the row,
				// such as the grid's empty new row, is not inserted.
				if (l != list.Count)
				{
					command2.ExecuteNonQuery();
				}
			}
		}
	}
}
