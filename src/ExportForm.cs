/*
 * Collects an export folder, a filter clause and an output format. OK and Cancel close through
 * their DialogResult without any checks, and the caller then reads Folder, Filter and Format.
 */
using System;
using System.Windows.Forms;

namespace Oratorio
{
    /// <summary>
    /// エクスポート先フォルダ、抽出条件、形式を指定するダイアログ。
    /// </summary>
    public partial class ExportForm : Form
    {
        /// <summary>
        /// The order matches the items of the format list.
        /// </summary>
        public enum Formats
        {
            CSV,
            TSV,
            SQL
        }

        public string Folder
        {
            get { return _folderText.Text; }
            set { _folderText.Text = value; }
        }

        public string Filter
        {
            get { return _filterText.Text; }
            set { _filterText.Text = value; }
        }

        public Formats Format
        {
            // The combo index becomes the enum value directly: index 0 is CSV and index 2 is SQL.
            // The constructor selects 0, so a fresh dialog reports CSV.
            get { return (Formats)_formatCombo.SelectedIndex; }
            set { _formatCombo.SelectedIndex = (int)value; }
        }

        public ExportForm()
        {
            InitializeComponent();
            // The starting folder is the user's documents folder.
            _folderText.Text = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            _formatCombo.SelectedIndex = 0;
        }

        private void _browseButton_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            // Browsing opens at the current text, and the text is replaced only when the user
            // confirms.
            dlg.SelectedPath = _folderText.Text;
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                _folderText.Text = dlg.SelectedPath;
            }
        }
    }
}
