/*
 * Static helpers for the forms: error dialogs that append inner-exception and stack text, enabling
 * a menu item, edit actions on a text box or grid, tab-separated copying of grid selections,
 * locating the focused control, and applying resource strings to controls and menu items.
 * GetSelectedDataGridViewText uses the nested cell comparer to put selected cells in
 * row-then-column order before writing them. The three control and menu loaders share one rule: a
 * resource text without its own (&X) accelerator keeps the one from the current text. Error paths
 * pass their text to WriteLine before showing it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace Oratorio
{
    public static class ProgramUtility
    {
        /// <summary>
        /// Shows the message with the application's product name as the caption and no owner
        /// window.
        /// </summary>
        public static void ShowError(string sMessage)
        {
            MessageBox.Show(sMessage, Application.ProductName);
        }
        public static void ShowError(Exception ex)
        {
            // The detail text is the exception message, a separator, the inner exception message
            // and a separator when there is an inner exception, then ex.ToString() and a final
            // separator.
            string sDetail = ex.Message;

            sDetail += "\n----------------------------------------\n";
            if (ex.InnerException != null)
            {
                sDetail += ex.InnerException.Message;
                sDetail += "\n----------------------------------------\n";
            }
            sDetail += ex.ToString();
            sDetail += "\n----------------------------------------\n";

            WriteLine(sDetail);

            ShowError(sDetail);
        }

        public static void ShowError(Form form, string message, Exception exception = null)
        {
            // With message null, the exception's own message becomes the text, which requires
            // exception to be non-null; when both are given, the exception message follows a
            // separator.
            if (message == null)
            {
                message = exception.Message;
            }
            else 
            {
                if (exception != null)
                {
                    message += "\n----------------------------------------\n";
                    message += exception.Message;
                }
            }

            // Inner message and full exception text are appended as in the single-argument
            // overload, and the box is owned by form and shows the error icon.
            if (exception != null)
            {
                message += "\n----------------------------------------\n";
                if (exception.InnerException != null)
                {
                    message += exception.InnerException.Message;
                    message += "\n----------------------------------------\n";
                }

                message += exception.ToString();
                message += "\n----------------------------------------\n";
            }

            WriteLine(message);
            MessageBox.Show(form, message, 
                Application.ProductName, 
                  MessageBoxButtons.OK
                , MessageBoxIcon.Error);
        }

		public static void WriteLine(object message)
		{
			if (message == null) message = "";
		}

        /// <summary>
        /// メニュー項目の Enable/Disabled を変更する
        /// </summary>
        /// <param name="menuStrip"></param>
        /// <param name="item"></param>
        /// <param name="flag"></param>
        public static void EnableStripMenuItem(
            ToolStrip menuStrip, ToolStripItem item, bool flag)
        {
            // The search covers the strip's top-level items first, then only the direct drop-down
            // items of top-level menu items, so deeper entries are not reached. The first match is
            // changed and the method returns; if nothing matches, nothing changes.
            List<ToolStripItemCollection> itemCollectionList
                = new List<ToolStripItemCollection>();
            foreach (ToolStripItem child in menuStrip.Items)
            {
                if (child == item)
                {
                    child.Enabled = flag;
                    return;
                }

                if (child is ToolStripMenuItem)
                {
                    ToolStripMenuItem menu = (ToolStripMenuItem)child;
                    itemCollectionList.Add(menu.DropDownItems);
                }
            }

            foreach (ToolStripItemCollection itemCollection in itemCollectionList)
            {
                foreach (ToolStripItem childItem in itemCollection)
                {
                    if (childItem == item)
                    {
                        childItem.Enabled = flag;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Orders grid cells by row index, then by column index, which gives reading order for
        /// GetSelectedDataGridViewText.
        /// </summary>
        public class DataGdidViewCellComparer : IComparer<DataGridViewCell>
        {
            public DataGdidViewCellComparer()
            {
            }

            public int Compare(DataGridViewCell x, DataGridViewCell y)
            {
                if (x.RowIndex != y.RowIndex)
                {
                	if (x.RowIndex > y.RowIndex)
                	{
                        return 1;
                	}
                    else if (x.RowIndex < y.RowIndex)
                    {
                        return -1;
                    }
                    else
                    {
                        return 0;
                    }
                }

                if (x.ColumnIndex != y.ColumnIndex)
                {
                    if (x.ColumnIndex > y.ColumnIndex)
                    {
                        return 1;
                    }
                    else if (x.ColumnIndex < y.ColumnIndex)
                    {
                        return -1;
                    }
                    else
                    {
                        return 0;
                    }
                }

                return 0;
            }
        }

		/// <summary>
		/// コピー、切り取り、貼り付け等.
		/// </summary>
		public enum CallEditActionModes 
		{
			/// <summary>
			/// TextBoxBase targets handle all five modes; DataGridView targets handle only COPY and
			/// SELECT_ALL.
			/// </summary>
			COPY, CUT, PASTE, SELECT_ALL, DELETE, 
		}

		/// <summary>
		/// コピー、切り取り、貼り付け等.
		/// </summary>
		/// <param name="target"></param>
		/// <param name="mode"></param>
		public static void CallEditAction(Control target, CallEditActionModes mode)
		{
			// A control that is neither a TextBoxBase nor a DataGridView passes both checks
			// untouched, and nothing happens.
			if (target == null) return;
			if (target is TextBoxBase)
			{
				TextBoxBase textbox = (TextBoxBase)target;
                switch(mode)
                {
                case CallEditActionModes.COPY:
                    textbox.Copy();
                    break;
                case CallEditActionModes.CUT:
                    textbox.Cut();
                    break;
                case CallEditActionModes.PASTE:
                    textbox.Paste();
                    break;
                case CallEditActionModes.SELECT_ALL:
                    textbox.SelectAll();
                    break;
                case CallEditActionModes.DELETE:
                    // DELETE rebuilds Text. With a selection, it removes the selected span;
                    // without one, it removes the single character after the caret, and at the end
                    // of the text nothing is removed. Example: "abcd" with the caret at 1 and no
                    // selection becomes "acd".
                    System.Int32 iSelectionStart = textbox.SelectionStart;
                    if (textbox.SelectionLength > 0)
                    {
                        textbox.Text =
                            textbox.Text.Substring(0, iSelectionStart)
                            + textbox.Text.Substring(iSelectionStart + textbox.SelectionLength);
                    }
                    else
                    {
                        if (iSelectionStart < textbox.Text.Length)
                        {
                            textbox.Text =
                                textbox.Text.Substring(0, iSelectionStart)
                                + textbox.Text.Substring(iSelectionStart + 1);
                        }
                    }
                    // Assigning Text moves the caret, so it is put back at the original start.
                    textbox.SelectionStart = iSelectionStart;
                    break;
                }
			}

			if (target is DataGridView)
			{
				DataGridView gridView = (DataGridView)target;
                switch (mode)
                {
                case CallEditActionModes.COPY:
                    {
                        string text = GetSelectedDataGridViewText(gridView);
                        // An empty selection text clears the clipboard instead of putting an empty
                        // string on it.
                        if (text.Length > 0)
                        {
                            Clipboard.SetText(text);
                        }
                        else
                        {
		    				Clipboard.Clear();
                        }
                    }
                    break;
                case CallEditActionModes.SELECT_ALL:
                    gridView.SelectAll();
                    break;
                }
			}
		}

        /// <summary>
        /// DataGridView の選択した内容をタブ区切りのテキストで返す。
        /// </summary>
        /// <param name="gridView"></param>
        public static string GetSelectedDataGridViewText(DataGridView gridView)
        {
            StringBuilder sb = new StringBuilder("");
            // Whole-row selection takes priority over cell selection, and for selected rows every
            // cell of each row is written, not only the selected ones.
            if (gridView.SelectedRows.Count > 0)
            {
                List<int> indexList = new List<int>();
                foreach (DataGridViewRow row in gridView.SelectedRows)
                {
                    // The new-row placeholder row is skipped, and the indexes are sorted so rows
                    // come out top to bottom whatever the selection order was.
                    if (row.IsNewRow) continue;

                    indexList.Add(row.Index);
                }
                indexList.Sort();

                foreach (int index in indexList)
                {
                    DataGridViewRow row = gridView.Rows[index];
                    bool isTop = true;
                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        // Cells within a row are separated by tabs, each row ends with \r\n, and
                        // null values become empty text.
                        if (isTop)
                        {
                            isTop = false;
                        }
                        else
                        {
                            sb.Append("\t");
                        }

                        Object value = cell.Value;
                        String cellText = (value == null) ? "" : value.ToString();
                        sb.Append(cellText);
                    }
                    sb.Append("\r\n");
                }
            }
            else if (gridView.SelectedCells.Count > 0)
            {
                List<DataGridViewCell> cellList = new List<DataGridViewCell>();
                foreach (DataGridViewCell cell in gridView.SelectedCells)
                {
                    cellList.Add(cell);
                }
                // Sorted row-major so that each row's selected cells are contiguous. Example:
                // cells (row 0, col 1) = a, (0, 2) = b and (2, 0) = c give "a\tb\r\nc\r\n";
                // columns are not aligned between rows that have different selected columns.
                cellList.Sort(new DataGdidViewCellComparer());

                int prevRowIndex = -1;
                foreach (DataGridViewCell cell in cellList)
                {
                    if (cell.RowIndex != prevRowIndex)
                    {
                        if (prevRowIndex != -1)
                        {
                            sb.Append("\r\n");
                        }

                        prevRowIndex = cell.RowIndex;
                    }
                    else
                    {
                        sb.Append("\t");
                    }

                    Object value = cell.Value;
                    String cellText = (value == null) ? "" : value.ToString();
                    sb.Append(cellText);
                }
                sb.Append("\r\n");
            }

            // With nothing selected, the result is an empty string.
            return sb.ToString();
        }

        public static Control FindFocus(Form form)
        {
            // Starting at the form's ActiveControl, walks breadth-first into only those children
            // that contain focus, until it reaches the control that is itself focused. Returns
            // null if there is no active control or no focused control is found.
            Control active = form.ActiveControl;
            if (active == null)
            {
                return null;
            }

            List<Control> searchList = new List<Control>();
            searchList.Add(active);

            while (searchList.Count > 0)
            {
                Control child = searchList[0];
                searchList.RemoveAt(0);

                if (child.Focused)
                {
                    WriteLine("FindFocus=" + child.GetType().Name);
                    return child;
                }
                else if (child.ContainsFocus)
                {
                    foreach (Control child2 in child.Controls)
                    {
                        if (child2.ContainsFocus)
                        {
                            searchList.Add(child2);
                        }
                    }
                }
            }

            return null;
        }

        public static void LoadControlStringsFromResource(Control.ControlCollection controls, string resourceName)
        {
            // Strings are looked up by each control's Name in the resource set named resourceName
            // in the assembly containing Program; controls without a string keep their text.
            ResourceManager resources = new ResourceManager(resourceName, typeof(Program).Assembly);

            // Only the direct members of the collection are visited, not controls nested inside
            // child containers.
            foreach (Control child in controls)
            {
                string text = resources.GetString(child.Name);
                if (text != null)
                {
                    // If the resource text has no "(&" + capital letter + ")" accelerator,
                    // everything from the current text's own accelerator onward is appended.
                    // Example: current text "Column name(&C)" with resource text "Name" becomes
                    // "Name(&C)".
                    Match matchOldText = Regex.Match(text, @"\(\&[A-Z]\)");
                    if (!matchOldText.Success)
                    {
                        Match matchFindText = Regex.Match(child.Text, @"\(\&[A-Z]\)");
                        if (matchFindText.Success)
                        {
                            text += child.Text.Substring(matchFindText.Index);
                        }
                    }
                    child.Text = text;
                }
            }
        }

        public static void LoadControlStringsFromResource(Control[] controls, string resourceName)
        {
            // Same lookup and accelerator rule as the ControlCollection overload, applied to an
            // explicit array of controls.
            ResourceManager resources = new ResourceManager(resourceName, typeof(Program).Assembly);

            foreach (Control child in controls)
            {
                string text = resources.GetString(child.Name);
                if (text != null)
                {
                    Match matchOldText = Regex.Match(text, @"\(\&[A-Z]\)");
                    if (!matchOldText.Success)
                    {
                        Match matchFindText = Regex.Match(child.Text, @"\(\&[A-Z]\)");
                        if (matchFindText.Success)
                        {
                            text += child.Text.Substring(matchFindText.Index);
                        }
                    }
                    child.Text = text;
                }
            }
        }

        public static void LoadMenuStringsFromResource(ToolStripItemCollection items, string resourceName)
        {
            ResourceManager resources = new ResourceManager(resourceName, typeof(Program).Assembly);

            // Items are gathered breadth-first through every ToolStripMenuItem's drop-down at any
            // depth before any text is changed.
            List<ToolStripItem> itemList = new List<ToolStripItem>();
            List<ToolStripItemCollection> collectionList = new List<ToolStripItemCollection>();
            collectionList.Add(items);
            while (collectionList.Count > 0)
            {
                ToolStripItemCollection collection = collectionList[0];
                collectionList.RemoveAt(0);

                foreach (ToolStripItem child in collection)
                {
                    itemList.Add(child);
                    if (child is ToolStripMenuItem)
                    {
                        collectionList.Add(((ToolStripMenuItem)child).DropDownItems);
                    }
                }
            }

            foreach (ToolStripItem child in itemList)
            {
                string text = resources.GetString(child.Name);
                if (text != null)
                {
                    // Same accelerator rule as the control loaders: an accelerator in the resource
                    // text wins, otherwise the current one is carried over.
                    Match matchOldText = Regex.Match(text, @"\(\&[A-Z]\)");
                    if (!matchOldText.Success)
                    {
                        Match matchFindText = Regex.Match(child.Text, @"\(\&[A-Z]\)");
                        if (matchFindText.Success)
                        {
                            text += child.Text.Substring(matchFindText.Index);
                        }
                    }
                    child.Text = text;
                }
            }
        }

        /// <summary>
        /// リソース文字列を取得する。
        /// </summary>
        /// <param name="type"></param>
        /// <param name="itemName"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static String LoadStringsFromResource(Type type, String itemName, string defaultValue)
        {
            // The resource set is named after the type's full name and is looked up in the type's
            // own assembly; a missing entry returns defaultValue as given.
            ResourceManager resources = new ResourceManager(
                type.FullName, 
                type.Assembly);

            string getString = resources.GetString(itemName);
            if (getString == null)
            {
                return defaultValue;
            }

            return getString;
        }

        /// <summary>
        /// アセンブリ属性の値（タイトルなど）を返します。
        /// </summary>
        /// <param name="attrType">属性の型</param>
        /// <returns>属性の値。属性が無い場合は null</returns>
        public static string GetAssemblyAttribute(Type attrType)
        {
            // Reads attributes from the assembly that contains this code, not the calling
            // assembly, and uses only the first match.
            object[] attrs = Assembly.GetExecutingAssembly().GetCustomAttributes(attrType, false);
            if (attrs.Length == 0)
            {
                return null;
            }

            // Each assembly information attribute holds its text in its one string property, e.g.
            // AssemblyTitleAttribute.Title or AssemblyProductAttribute.Product.
            foreach (PropertyInfo property in attrs[0].GetType().GetProperties())
            {
                if (property.PropertyType == typeof(string))
                {
                    // The first string-typed property found is returned; an attribute with no
                    // string property gives null.
                    return (string)property.GetValue(attrs[0], null);
                }
            }
            return null;
        }
    }
}
