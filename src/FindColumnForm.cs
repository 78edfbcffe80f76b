/*
 * Dialog in which the user either types a column name, with the list box jumping to the closest
 * prefix match, or picks a name from the list. The caller fills ColumnList, and optionally
 * ColumnName, before showing the dialog, then reads ColumnName after OK. Typing runs the match in
 * _columnNameText_TextChanged. Selecting in the list copies the name back only while the list has
 * focus, and Up or Down in the text box moves focus to the list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Oratorio
{
    public partial class FindColumnForm : Form
    {
        public string ColumnName
        {
            get
            {
                return _columnNameText.Text;
            }
            set
            {
                _columnNameText.Text = value;
            }
        }
        public List<string> ColumnList
        {
            get
            {
                List<string> vals = new List<string>();
                foreach (string val in _columnList.Items)
                {
                    vals.Add(val);
                }

                return vals;
            }
            set
            {
                // The caller's list is sorted in place, and its names are added after any items
                // the list box already holds.
                List<string> vals = value;
                vals.Sort();
                foreach (string val in vals)
                {
                    _columnList.Items.Add(val);
                }
            }
        }

        public FindColumnForm()
        {
            InitializeComponent();
        }

        private void FindColumnForm_Load(object sender, EventArgs e)
        {
            // Runs the match once for a ColumnName set before the form was shown, so the matching
            // entry starts selected; ColumnList must be filled before this runs.
            _columnNameText_TextChanged(sender, e);
        }

        private void _columnList_DoubleClick(object sender, EventArgs e)
        {
            int index = _columnList.SelectedIndex;
            if (index < 0) return;

            string columnName = _columnList.Items[index].ToString();
            if (columnName != _columnNameText.Text)
            {
                _columnNameText.Text = columnName;
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        private void _columnNameText_TextChanged(object sender, EventArgs e)
        {
            string inputText = _columnNameText.Text;
            // Matching ignores case by uppercasing both sides and compares characters from the
            // start.
            inputText = inputText.ToUpper();

            if (inputText.Length == 0) return;

            int maxMatchIndex = -1;
            int maxMatchCount = 0;
            for (int i = 0; i < _columnList.Items.Count; i++)
            {
                string itemText = _columnList.Items[i].ToString();
                itemText = itemText.ToUpper();

                int matchCount = 0;
                for (matchCount = 0; 
                    matchCount < Math.Min(itemText.Length, inputText.Length); 
                    matchCount++)
                {
                    if (itemText[matchCount] != inputText[matchCount]) break;
                }

                // Only a strictly longer common prefix replaces the best so far, so among equal
                // matches the earliest item wins, and a full-length match ends the search.
                // Example: input "em" scores 0 against DEPT, then 2 against EMP_ID, which stops
                // the loop and is selected.
                if (matchCount > maxMatchCount)
                {
                    maxMatchIndex = i;
                    maxMatchCount = matchCount;
                    if (matchCount >= inputText.Length)
                    {
                        break;
                    }
                }
            }

            if (maxMatchIndex >= 0)
            {
                _columnList.SelectedIndex = maxMatchIndex;
            }
        }

        private void _columnList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The focus check keeps the selection made by the text-match code from writing the
            // full item name over what the user is typing.
            if (!_columnList.Focused) return;

            int index = _columnList.SelectedIndex;
            if (index < 0) return;

            string columnName = _columnList.Items[index].ToString();
            if (columnName != _columnNameText.Text)
            {
                _columnNameText.Text = columnName;
            }
        }

        private void _columnNameText_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down
                || e.KeyCode == Keys.Up)
            {
                // Marking the key handled stops the text box from acting on it while focus moves
                // to the list.
                e.Handled = true;
                _columnList.Focus();
            }
        }
    }
}
