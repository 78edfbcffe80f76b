/*
 * Wraps a DataGridView in a user control that offers clipboard-style editing: copy, cut, paste,
 * delete, select all, and copying column names with or without their database types. Context-menu
 * clicks and outside callers both go through CallEditAction, and IsCallEditActionEnable reports
 * whether a mode has anything to act on for the current selection. Cell edits, user row deletions,
 * pastes and deletes are committed to the bound DataRowView or table and then passed to the
 * Executer's UpdateDataSet, so Executer must be set before any of these paths run. Copied text is
 * tab-separated with CRLF line ends, and pasted text is read back by ImportCsv, which converts
 * Decimal and DateTime columns.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms.Design;
using System.Text;
using System.IO;

namespace Oratorio
{
    public partial class ScriptFormGridControl : UserControl
    {
        /// <summary>
        /// Raised to true when the grid finishes data binding; protected so derived controls can
        /// read it.
        /// </summary>
        protected volatile bool _cellEdit;
        /// <summary>
        /// True only while CellValueChanged is running the grid's EndEdit, so a nested
        /// CellValueChanged returns before committing and updating a second time.
        /// </summary>
        private bool _endingEdit;

        /// <summary>
        /// Receives every database write made from this control: UpdateDataSet after edits, and
        /// Table as the target of CSV import and paste. No member checks it for null.
        /// </summary>
        private DatabaseExecuter _executer;

        public DataGridView GridView
        {
            get
            {
                return _dataGridView;
            }
        }

        /// <summary>
        /// Plain setter with no validation; the value is used on the next edit, paste, delete or
        /// import.
        /// </summary>
        public DatabaseExecuter Executer
        {
            get
            {
                return _executer;
            }
            set
            {
                _executer = value;
            }
        }

        public ScriptFormGridControl()
        {
            InitializeComponent();
        }

        private void _dataGridView_CurrentCellChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs after the grid has already removed the row, so a failed UpdateDataSet is only
        /// reported and the row stays gone from the grid.
        /// </summary>
        private void _dataGridView_UserDeletedRow(object sender, DataGridViewRowEventArgs e)
        {
            try
            {
                _executer.UpdateDataSet();
            }
            catch (DatabaseContextException ex)
            {
                ProgramUtility.ShowError(ex);
            }
        }

        /// <summary>
        /// Commits in a fixed order: the row's DataRowView.EndEdit turns proposed values into
        /// current ones, then the grid's EndEdit, then UpdateDataSet. Running UpdateDataSet first
        /// would leave the new value still pending in the row edit.
        /// </summary>
        private void _dataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Under Mono, EndEdit below commits the cell again and raises this event once more;
            // that inner call is skipped.
            if (_endingEdit)
            {
                return;
            }

            // CurrentRow is null when there is no current cell; the row commit is then skipped and
            // only the grid commit and update run.
            if (_dataGridView.CurrentRow != null)
            {
                object dataBoundItem = _dataGridView.CurrentRow.DataBoundItem;
                // Rows bound to anything other than a DataRowView skip the row-level commit.
                if (dataBoundItem is DataRowView)
                {
                    try
                    {
                        ((DataRowView)dataBoundItem).EndEdit();
                    }
                    catch (DataException ex)
                    {
                        // A DataException such as a constraint or null violation is shown, and the
                        // method returns before EndEdit and UpdateDataSet, so nothing is sent for
                        // this row.
                        ProgramUtility.ShowError(ex);
                        return;
                    }
                }
            }

            _endingEdit = true;
            try
            {
                _dataGridView.EndEdit();
            }
            finally
            {
                // Reset in finally so an exception thrown by EndEdit cannot leave the flag set and
                // silence every later CellValueChanged.
                _endingEdit = false;
            }

            try
            {
                // Database errors are shown rather than rethrown; the edited value stays in the
                // table.
                _executer.UpdateDataSet();
            }
            catch (DatabaseContextException ex)
            {
                ProgramUtility.ShowError(ex);
            }
        }

        /// <summary>
        /// For CUT, PASTE and DELETE these checks follow the same branches CallEditAction takes.
        /// COPY needs any whole rows or exactly one cell, CUT exactly one cell, PASTE exactly one
        /// whole row or one cell, DELETE any whole rows or one cell, and SELECT_ALL is always
        /// allowed. Example: three loose cells selected gives false for COPY, even though
        /// CallEditAction would still copy them.
        /// </summary>
        public bool IsCallEditActionEnable(ProgramUtility.CallEditActionModes mode)
        {
            DataGridView gridView = _dataGridView;

            // A fully selected row also counts its cells in SelectedCells, which is why the row
            // checks come first.
            if (mode == ProgramUtility.CallEditActionModes.COPY)
            {
                if (gridView.SelectedRows.Count > 0)
                {
                    return true;
                }
                else if (gridView.SelectedCells.Count == 1)
                {
                    return true;
                }
            }
            else if (mode == ProgramUtility.CallEditActionModes.CUT)
            {
                if (gridView.SelectedCells.Count == 1)
                {
                    return true;
                }
            }
            else if (mode == ProgramUtility.CallEditActionModes.PASTE)
            {
                if (gridView.SelectedRows.Count == 1)
                {
                    return true;
                }
                else if (gridView.SelectedCells.Count == 1)
                {
                    return true;
                }
            }
            else if (mode == ProgramUtility.CallEditActionModes.DELETE)
            {
                if (gridView.SelectedRows.Count > 0)
                {
                    return true;
                }
                if (gridView.SelectedCells.Count == 1)
                {
                    return true;
                }
            }
            else if (mode == ProgramUtility.CallEditActionModes.SELECT_ALL)
            {
                return true;
            }
            // Any mode not handled above reports false.
            return false;
        }

        /// <summary>
        /// Appends one table row per parsed record straight to _executer.Table; selected rows are
        /// not overwritten. Each column's type is taken from the grid by position while values go
        /// into the table by position, so the grid and table column orders must agree. Rows added
        /// before a failing record stay in the table.
        /// </summary>
        public void ImportCsv(TextReader reader, string delimiter)
        {
            // TextFieldParser understands quoted fields with doubled inner quotes, which is the
            // form GetSelectedDataGridViewText writes.
            Microsoft.VisualBasic.FileIO.TextFieldParser tp = new Microsoft.VisualBasic.FileIO.TextFieldParser(reader);
            tp.SetDelimiters(delimiter);
            // Read once; the width of every row array is fixed for the whole import.
            int colCount = GridView.ColumnCount;

            while (!tp.EndOfData)
            {
                string[] fields = null;
                try
                {
                    fields = tp.ReadFields();
                }
                catch (Microsoft.VisualBasic.FileIO.MalformedLineException ex)
                {
                    // ReadFields throws MalformedLineException for a record it cannot split, such
                    // as one with an unclosed quote.
                    throw new ProgramException("Text parse failed.", ex);
                }
                // A record that yields no fields adds nothing.
                if (fields.Length <= 0)
                {
                    continue;
                }

                // Example with 3 columns: a record with fields a and b becomes {a, b, null}; a
                // record with 5 fields keeps only the first 3.
                object[] paste = new object[colCount];
                Array.Copy(fields, 0, paste, 0, Math.Min(colCount, fields.Length));

                // Same bound as the copy above, so conversion never reads past either array.
                int len = Math.Min(paste.Length, fields.Length);
                for (int i = 0; i < len; i++)
                {
                    // Decimal and DateTime values are trimmed and parsed with the current culture;
                    // for example " 12.5 " becomes 12.5m and "abc" becomes DBNull. Other columns
                    // keep the raw string.
                    if (GridView.Columns[i].ValueType == typeof(Decimal))
                    {
                        string temp = fields[i];
                        temp = temp.Trim();
                        decimal num;
                        if (Decimal.TryParse(temp, out num))
                        {
                            paste[i] = num;
                        }
                        else
                        {
                            paste[i] = DBNull.Value;
                        }
                    }
                    else if (GridView.Columns[i].ValueType == typeof(DateTime))
                    {
                        string temp = fields[i];
                        temp = temp.Trim();
                        DateTime dt;
                        if (DateTime.TryParse(temp, out dt))
                        {
                            paste[i] = dt;
                        }
                        else
                        {
                            paste[i] = DBNull.Value;
                        }
                    }
                }

                try
                {
                    // Rows.Add reports a constraint or null violation as DataException and a value
                    // that cannot be stored as ArgumentException; both are wrapped in the same
                    // ProgramException.
                    _executer.Table.Rows.Add(paste);
                }
                catch (DataException ex)
                {
                    throw new ProgramException("Invalid data.", ex);
                }
                catch (ArgumentException ex)
                {
                    throw new ProgramException("Invalid data.", ex);
                }
            }
        }

        /// <summary>
        /// Builds tab-separated text with CRLF after each line. With whole rows selected it writes
        /// every cell of each row; otherwise it writes only the selected cells. An empty selection
        /// returns an empty string, and null values become empty text.
        /// </summary>
        public static string GetSelectedDataGridViewText(DataGridView gridView)
        {
            StringBuilder b = new StringBuilder("");

            if (gridView.SelectedRows.Count > 0)
            {
                List<int> list = new List<int>();
                foreach (DataGridViewRow row in gridView.SelectedRows)
                {
                    // The placeholder row for new entries is never copied.
                    if (row.IsNewRow)
                    {
                        continue;
                    }
                    list.Add(row.Index);
                }
                // SelectedRows is not in row order; sorting the indexes gives top-to-bottom output
                // whatever order the rows were selected in.
                list.Sort();

                foreach (int index in list)
                {
                    DataGridViewRow row = gridView.Rows[index];

                    bool first = true;
                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        if (first)
                        {
                            first = false;
                        }
                        else
                        {
                            b.Append("\t");
                        }
                        object val = cell.Value;
                        string text = (val == null) ? "" : val.ToString();
                        // A value that begins with a quote or holds a tab or line break is wrapped,
                        // with its inner quotes doubled, so pasting it back through ImportCsv gives
                        // the same text. For "x" the output is """x""".
                        if (text.StartsWith("\"") || text.IndexOfAny(new char[] { '\t', '\r', '\n' }) >= 0)
                        {
                            text = text.Replace("\"", "\"\"");
                            text = "\"" + text + "\"";
                        }
                        b.Append(text);
                    }
                    b.Append("\r\n");
                }
            }
            else if (gridView.SelectedCells.Count > 0)
            {
                List<DataGridViewCell> list = new List<DataGridViewCell>();
                foreach (DataGridViewCell cell in gridView.SelectedCells)
                {
                    list.Add(cell);
                }
                // A line break is written only when RowIndex changes between neighbouring cells,
                // so the order from this comparer decides how the lines are laid out.
                list.Sort(new ProgramUtility.DataGdidViewCellComparer());

                int rowIndex = -1;
                foreach (DataGridViewCell cell in list)
                {
                    // Example: cells (row 0, col 0), (row 0, col 1), (row 2, col 1) give
                    // "v00\tv01\r\nv21\r\n". Gaps are not padded, so v21 starts its line and would
                    // paste back into column 0.
                    if (cell.RowIndex != rowIndex)
                    {
                        if (rowIndex != -1)
                        {
                            b.Append("\r\n");
                        }
                        rowIndex = cell.RowIndex;
                    }
                    else
                    {
                        b.Append("\t");
                    }
                    object val = cell.Value;
                    string text = (val == null) ? "" : val.ToString();
                    // Same quoting rule as the whole-row branch above.
                    if (text.StartsWith("\"") || text.IndexOfAny(new char[] { '\t', '\r', '\n' }) >= 0)
                    {
                        text = text.Replace("\"", "\"\"");
                        text = "\"" + text + "\"";
                    }
                    b.Append(text);
                }
                b.Append("\r\n");
            }

            return b.ToString();
        }

        /// <summary>
        /// Acts on the current selection for the given mode. Unlike IsCallEditActionEnable, COPY
        /// runs for any selection; the other modes do nothing when their selection checks fail.
        /// </summary>
        public void CallEditAction(ProgramUtility.CallEditActionModes mode)
        {
            DataGridView gridView = _dataGridView;

            if (mode == ProgramUtility.CallEditActionModes.COPY)
            {
                string temp = ScriptFormGridControl.GetSelectedDataGridViewText(_dataGridView);
                // A single selected cell is copied as its raw value, with no quoting and no
                // trailing CRLF; for example a value a"b is copied as a"b.
                if (gridView.SelectedCells.Count == 1)
                {
                    object val = gridView.SelectedCells[0].Value;
                    if (val != null)
                    {
                        temp = val.ToString();
                    }
                }
                // Clipboard.SetText throws on an empty string, so empty output clears the
                // clipboard instead.
                if (temp.Length > 0)
                {
                    Clipboard.SetText(temp);
                }
                else
                {
                    Clipboard.Clear();
                }
            }
            else if (mode == ProgramUtility.CallEditActionModes.CUT)
            {
                // The text is captured before the cell is set to DBNull. Setting Value raises
                // CellValueChanged, whose handler commits the row and calls UpdateDataSet. A null
                // value leaves the clipboard cleared.
                if (gridView.SelectedCells.Count == 1)
                {
                    StringBuilder b = new StringBuilder("");

                    object val = gridView.SelectedCells[0].Value;
                    if (val != null)
                    {
                        b.Append(val.ToString());
                    }

                    gridView.SelectedCells[0].Value = DBNull.Value;

                    if (b.Length > 0)
                    {
                        Clipboard.SetText(b.ToString());
                    }
                    else
                    {
                        Clipboard.Clear();
                    }
                }
            }
            else if (mode == ProgramUtility.CallEditActionModes.PASTE)
            {
                // GetText returns an empty string when the clipboard holds no text.
                string temp = Clipboard.GetText();

                // With one whole row selected, the clipboard lines are appended as new table rows
                // through ImportCsv; with one cell selected, the whole text, tabs and line breaks
                // included, goes into that cell unparsed.
                if (gridView.SelectedRows.Count == 1)
                {
                    // Kept so that the same row can be selected again after the import.
                    int index = gridView.SelectedRows[0].Index;
                    StringReader sr = new StringReader(temp);

                    try
                    {
                        bool isNewRow = false;
                        // One row is selected, so the grid has at least one row and lastindex is 0
                        // or more.
                        int lastindex = _dataGridView.Rows.Count - 1;
                        if (_dataGridView.Rows[lastindex].IsNewRow)
                        {
                            isNewRow = true;
                        }
                        // Table追加を禁止する
                        _executer.Table.DefaultView.AllowNew = false;
                        // Under Mono the placeholder holding the current cell already has an
                        // unsaved row in the table; cancelling it drops the placeholder too.
                        ((CurrencyManager)_dataGridView.BindingContext[_dataGridView.DataSource]).CancelCurrentEdit();
                        // Rows.Count is checked again because the steps above may already have
                        // removed the placeholder. Example: 5 data rows plus placeholder give
                        // lastindex 5, and index 5 is removed only if the count is still 6.
                        if (isNewRow && (_dataGridView.Rows.Count > lastindex))
                        {
                            // 最終行を削除＿NewRowの表示が消える
                            _dataGridView.Rows.RemoveAt(lastindex);
                        }

                        try
                        {
                            // The tab delimiter matches what GetSelectedDataGridViewText writes.
                            // UpdateDataSet runs only if every record imports; if one fails, the
                            // rows before it stay in the table without an update in this call.
                            ImportCsv(sr, "\t");
                            _executer.UpdateDataSet();
                        }
                        catch (ProgramException ex)
                        {
                            ProgramUtility.ShowError(ex);
                        }
                        catch (DatabaseContextException ex)
                        {
                            ProgramUtility.ShowError(ex);
                        }

                        // Focusを戻す
                        gridView.Select();
                        // AllowNew is set back here and again in finally, so an exception that
                        // escapes cannot leave the view refusing new rows.
                        _executer.Table.DefaultView.AllowNew = true;
                        // The original row is selected again only if it still exists, and the
                        // current cell moves to its first column.
                        if (gridView.Rows.Count > index)
                        {
                            gridView.Rows[index].Selected = true;
                            gridView.CurrentCell = gridView[0, index];
                        }
                    }
                    finally
                    {
                        _executer.Table.DefaultView.AllowNew = true;
                    }
                }
                else if (gridView.SelectedCells.Count == 1)
                {
                    gridView.SelectedCells[0].Value = temp;
                }
            }
            else if (mode == ProgramUtility.CallEditActionModes.DELETE)
            {
                // Asks for confirmation first, owned by the parent control, and then deletes every
                // selected row except the placeholder with one UpdateDataSet at the end.
                if (gridView.SelectedRows.Count > 0)
                {
                    DialogResult result = MessageBox.Show(this.Parent
                        , "Remove record from database?"
                        , Application.ProductName
                        , MessageBoxButtons.YesNo);
                    if (result != DialogResult.Yes)
                    {
                        return;
                    }

                    int colCount = gridView.ColumnCount;

                    List<int> list = new List<int>();
                    foreach (DataGridViewRow row in gridView.SelectedRows)
                    {
                        if (row.IsNewRow)
                        {
                            continue;
                        }
                        list.Add(row.Index);
                    }
                    list.Sort();

                    // Deleting from the highest index down keeps the indexes still waiting valid.
                    // Example: for rows 2 and 5, row 5 goes first; deleting row 2 first would
                    // shift old row 5 to index 4.
                    for (int i = list.Count - 1; i >= 0; i--)
                    {
                        int index = list[i];
                        // Deleting the bound row removes it from the table as well; under Mono,
                        // Rows.RemoveAt on a bound grid drops only the grid row.
                        ((DataRowView)gridView.Rows[index].DataBoundItem).Delete();
                    }

                    // A failed update is only shown; the rows are already marked deleted in the
                    // table.
                    try
                    {
                        _executer.UpdateDataSet();
                    }
                    catch (DatabaseContextException ex)
                    {
                        ProgramUtility.ShowError(ex);
                    }
                }
                else if (gridView.SelectedCells.Count == 1)
                {
                    // A single cell is cleared to DBNull and then committed the same way
                    // CellValueChanged does it: row EndEdit, grid EndEdit, then UpdateDataSet.
                    DataGridViewCell cell = gridView.SelectedCells[0];

                    cell.Value = DBNull.Value;

                    if (_dataGridView.CurrentRow != null)
                    {
                        DataRowView dataBoundRow = (DataRowView)_dataGridView.CurrentRow.DataBoundItem;
                        if (dataBoundRow != null)
                        {
                            // DataGridView → TableView
                            dataBoundRow.EndEdit();
                        }
                    }
                    _dataGridView.EndEdit();

                    try
                    {
                        _executer.UpdateDataSet();
                    }
                    catch (DatabaseContextException ex)
                    {
                        ProgramUtility.ShowError(ex);
                    }
                }
            }
            else if (mode == ProgramUtility.CallEditActionModes.SELECT_ALL)
            {
                gridView.SelectAll();
            }
        }

        /// <summary>
        /// Draws a 1-based row number, right-aligned and vertically centred, in the row header; row
        /// index 0 shows "1". The width is RowHeadersWidth minus 4, which leaves a 4-pixel right
        /// margin.
        /// </summary>
        private void _dataGridView_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            // The placeholder row gets no number, and rows with ErrorText keep their header area
            // unchanged.
            if (_dataGridView.Rows[e.RowIndex].IsNewRow || _dataGridView.Rows[e.RowIndex].ErrorText.Length > 0)
            {
                return;
            }

            Point p = e.RowBounds.Location;

            Rectangle rc;

            rc = new Rectangle(p.X, e.RowBounds.Location.Y, _dataGridView.RowHeadersWidth - 4, e.RowBounds.Height);
            TextRenderer.DrawText
                (e.Graphics
                , (e.RowIndex + 1).ToString()
                , _dataGridView.RowHeadersDefaultCellStyle.Font
                , rc
                , _dataGridView.RowHeadersDefaultCellStyle.ForeColor
                , TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
        }

        /// <summary>
        /// Same effect as CallEditAction in SELECT_ALL mode.
        /// </summary>
        private void _selectAllMenuItem_Click(object sender, EventArgs e)
        {
            _dataGridView.SelectAll();
        }

        /// <summary>
        /// The menu handlers call CallEditAction without checking IsCallEditActionEnable, so the
        /// checks inside CallEditAction decide whether anything happens.
        /// </summary>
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

        /// <summary>
        /// With whole rows selected, copies every column name joined by tabs. With cells selected,
        /// copies the names of the selected columns in the first row of the sorted list only.
        /// Otherwise it copies the current cell's column name, or nothing when there is no current
        /// cell. No CRLF is added.
        /// </summary>
        private void _copyColumnMenuItem_Click(object sender, EventArgs e)
        {
            if (_dataGridView.SelectedRows.Count > 0)
            {
                StringBuilder b = new StringBuilder();
                bool head = true;
                foreach (DataGridViewColumn column in _dataGridView.Columns)
                {
                    if (head)
                    {
                        head = false;
                    }
                    else
                    {
                        b.Append("\t");
                    }
                    b.Append(column.Name);
                }
                Clipboard.SetText(b.ToString());
            }
            else if (_dataGridView.SelectedCells.Count > 0)
            {
                StringBuilder b = new StringBuilder();
                List<DataGridViewCell> list = new List<DataGridViewCell>();
                foreach (DataGridViewCell cell in _dataGridView.SelectedCells)
                {
                    list.Add(cell);
                }
                list.Sort(new ProgramUtility.DataGdidViewCellComparer());

                int rowIndex = -1;
                foreach (DataGridViewCell cell in list)
                {
                    // 最初の行以外はスキップ
                    {
                        // Example: cells (row 1, col 0), (row 1, col 2), (row 3, col 1) give the
                        // names of columns 0 and 2; the loop stops at the first cell of row 3.
                        if (cell.RowIndex != rowIndex)
                        {
                            if (rowIndex != -1)
                            {
                                break;
                            }
                            rowIndex = cell.RowIndex;
                        }
                        else
                        {
                            b.Append("\t");
                        }
                    }
                    {
                        string name = _dataGridView.Columns[cell.ColumnIndex].Name;
                        b.Append(name);
                    }
                }
                Clipboard.SetText(b.ToString());
            }
            else
            {
                DataGridViewCell cell = _dataGridView.CurrentCell;
                if (cell == null)
                {
                    return;
                }

                string name = _dataGridView.Columns[cell.ColumnIndex].Name;
                Clipboard.SetText(name);
            }
        }

        /// <summary>
        /// GetType gives the runtime type, so a derived control looks up its menu strings under its
        /// own full name.
        /// </summary>
        private void ScriptFormGridControl_Load(object sender, EventArgs e)
        {
            ProgramUtility.LoadMenuStringsFromResource(this._contextMenuStrip.Items, this.GetType().FullName);
        }

        private void _dataGridView_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
        }

        /// <summary>
        /// Writes an optional line of column names, an optional line of types, and then the
        /// selected whole rows in index order, all tab-separated with CRLF line ends. Values are
        /// written unquoted, unlike GetSelectedDataGridViewText. With no whole rows selected, only
        /// the header lines are written.
        /// </summary>
        protected string GetSelectedRowsText(bool copyColumnName, bool copyColumnType)
        {
            StringBuilder b = new StringBuilder("");

            int colCount = _dataGridView.ColumnCount;

            if (copyColumnName)
            {
                foreach (DataGridViewColumn column in this.GridView.Columns)
                {
                    if (column.Index > 0)
                    {
                        b.Append("\t");
                    }
                    b.Append(column.Name);
                }
                b.Append("\r\n");
            }
            // The type line is written only when column 0 has a Tag, and then every column's Tag
            // is cast to DatabaseColumn, so all columns must carry one.
            if (copyColumnType && this.GridView.Columns[0].Tag != null)
            {
                foreach (DataGridViewColumn column in this.GridView.Columns)
                {
                    if (column.Index > 0)
                    {
                        b.Append("\t");
                    }
                    DatabaseColumn dbColumn = (DatabaseColumn)column.Tag;
                    b.Append(dbColumn.TypeAndSize);
                    // An asterisk marks a column that is not nullable; for example, if a column's
                    // TypeAndSize is T1 and it is not nullable, the line shows T1*.
                    if (!dbColumn.IsNullable)
                    {
                        b.Append("*");
                    }
                }
                b.Append("\r\n");
            }
            {
                List<int> list = new List<int>();
                foreach (DataGridViewRow row in _dataGridView.SelectedRows)
                {
                    if (row.IsNewRow)
                    {
                        continue;
                    }
                    list.Add(row.Index);
                }
                list.Sort();

                foreach (int index in list)
                {
                    DataGridViewRow row = _dataGridView.Rows[index];

                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        // Separators depend on ColumnIndex, so cells come out in column order and
                        // a null value leaves an empty field between tabs.
                        if (cell.ColumnIndex > 0)
                        {
                            b.Append("\t");
                        }
                        object val = cell.Value;
                        if (val != null)
                        {
                            b.Append(cell.Value.ToString());
                        }
                    }
                    b.Append("\r\n");
                }

                return b.ToString();
            }
        }

        /// <summary>
        /// Whole rows are copied with a column-name line first. A single cell is copied as its raw
        /// value with no header. Any other selection clears the clipboard.
        /// </summary>
        private void _copyWithColumnMenuItem_Click(object sender, EventArgs e)
        {
            StringBuilder b = new StringBuilder("");

            if (_dataGridView.SelectedRows.Count > 0)
            {
                b.Append(this.GetSelectedRowsText(true, false));
            }
            else if (_dataGridView.SelectedCells.Count == 1)
            {
                DataGridViewCell cell = _dataGridView.SelectedCells[0];

                object val = cell.Value;
                if (val != null)
                {
                    b.Append(val.ToString());
                }
            }

            if (b.Length > 0)
            {
                Clipboard.SetText(b.ToString());
            }
            else
            {
                Clipboard.Clear();
            }
        }

        /// <summary>
        /// Same as the column-name copy, but with the type line added after the names.
        /// </summary>
        private void _copyWithTypeMenuItem_Click(object sender, EventArgs e)
        {
            StringBuilder b = new StringBuilder("");

            if (_dataGridView.SelectedRows.Count > 0)
            {
                b.Append(this.GetSelectedRowsText(true, true));
            }
            else if (_dataGridView.SelectedCells.Count == 1)
            {
                DataGridViewCell cell = _dataGridView.SelectedCells[0];

                object val = cell.Value;
                if (val != null)
                {
                    b.Append(val.ToString());
                }
            }

            if (b.Length > 0)
            {
                Clipboard.SetText(b.ToString());
            }
            else
            {
                Clipboard.Clear();
            }
        }

        /// <summary>
        /// Fires each time binding finishes; this control only logs it and sets _cellEdit.
        /// </summary>
        private void _dataGridView_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            ProgramUtility.WriteLine("_dataGridView_DataBindingComplete");

            this._cellEdit = true;
        }

        /// <summary>
        /// Logging only; selection changes do not alter any state here.
        /// </summary>
        private void _dataGridView_SelectionChanged(object sender, EventArgs e)
        {
            ProgramUtility.WriteLine("_dataGridView_SelectionChanged");
        }

        private void _dataGridView_RowLeave(object sender, DataGridViewCellEventArgs e)
        {
            ProgramUtility.WriteLine("_dataGridView_RowLeave");
        }
    }
}
