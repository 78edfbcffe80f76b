/*
 * Exposes the search text and match-case flag. Find Next returns OK; the controls keep their
 * values between showings, so the previous search reappears.
 */
using System;
using System.Windows.Forms;

namespace Oratorio
{
    /// <summary>
    /// 検索ダイアログ。同じインスタンスを繰り返し表示して次を検索します。
    /// </summary>
    public partial class FindTextForm : Form
    {
        public string TargetText
        {
            get { return _targetText.Text; }
            set { _targetText.Text = value; }
        }

        public bool SenseCase
        {
            get { return _senseCaseCheck.Checked; }
            set { _senseCaseCheck.Checked = value; }
        }

        public FindTextForm()
        {
            InitializeComponent();
        }
    }
}
