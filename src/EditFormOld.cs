/*
 * Runs SQL typed into a console-like rich text box against the ODBC context passed to the
 * constructor. Text before m_nBeforeSelectIndex is submitted history: FixedText colours and
 * protects it and moves that marker to the end, so only later text is sent next. A statement is
 * sent by the Run button or by pressing Enter after a line holding only "/". DoParse then opens a
 * GridFormOld child for SELECT statements, runs anything else through DoUpdate, and appends "--"
 * result lines.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace Oratorio
{
	// EditForm
	public class EditFormOld : Form
	{
		// メンバ変数
		private System.ComponentModel.IContainer components;
		private TableLayoutPanel tableLayoutPanel1;
		private Button ctrlDoQuery;
		private RichTextBox ctrlQueryText;
		private DatabaseContextOdbc _database;
		/// <summary>
		/// Start of the text not yet submitted; it begins at 0, so the first statement is read from
		/// the start of the box.
		/// </summary>
		protected int m_nBeforeSelectIndex;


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
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.ctrlDoQuery = new System.Windows.Forms.Button();
			this.ctrlQueryText = new System.Windows.Forms.RichTextBox();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.ctrlDoQuery, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.ctrlQueryText, 0, 1);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.Size = new System.Drawing.Size(192, 166);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// ctrlDoQuery
			// 
			this.ctrlDoQuery.Location = new System.Drawing.Point(3, 3);
			this.ctrlDoQuery.Name = "ctrlDoQuery";
			this.ctrlDoQuery.Size = new System.Drawing.Size(75, 23);
			this.ctrlDoQuery.TabIndex = 2;
			this.ctrlDoQuery.Text = "実行(&R)";
			this.ctrlDoQuery.UseVisualStyleBackColor = true;
			this.ctrlDoQuery.Click += new System.EventHandler(this.ctrlDoQuery_Click);
			// 
			// ctrlQueryText
			// 
			this.ctrlQueryText.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ctrlQueryText.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.ctrlQueryText.Location = new System.Drawing.Point(3, 33);
			this.ctrlQueryText.Name = "ctrlQueryText";
			this.ctrlQueryText.Size = new System.Drawing.Size(186, 130);
			this.ctrlQueryText.TabIndex = 1;
			this.ctrlQueryText.Text = "";
			this.ctrlQueryText.WordWrap = false;
			this.ctrlQueryText.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ctrlQueryText_KeyPress);
			this.ctrlQueryText.TextChanged += new System.EventHandler(this.ctrlQueryText_TextChanged);
			// 
			// EditForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(192, 166);
			this.Controls.Add(this.tableLayoutPanel1);
			this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.Name = "EditForm";
			this.Text = "ConsoleForm";
			this.MdiChildActivate += new System.EventHandler(this.ConsoleForm_MdiChildActivate);
			this.Load += new System.EventHandler(this.ConsoleForm_Load);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		

		// プロパティ
		public RichTextBox TextBox
		{
			get
			{
				return this.ctrlQueryText;
			}
			set
			{
				this.ctrlQueryText = value;
			}
		}
		
		
		// Database
		public DatabaseContextOdbc Database
		{
			get
			{
				return _database;
			}
			set
			{
				_database = value;
			}
		}


		/// <summary>
		/// コンストラクタ
		/// </summary>
		public EditFormOld(DatabaseContextOdbc database)
		{
			this.InitializeComponent();

			_database = database;
		}


		/// <summary>
		/// Colours the text from the marker to the end, protects it, puts the caret at the end and
		/// advances the marker there. E.g. with the marker at 10 and text length 25, characters 10
		/// to 24 are fixed and the marker becomes 25.
		/// </summary>
		private void FixedText(Color color)
		{
			int iLastIndex = ctrlQueryText.Text.Length;
			ctrlQueryText.SelectionStart = m_nBeforeSelectIndex;
			ctrlQueryText.SelectionLength = iLastIndex - m_nBeforeSelectIndex;
			ctrlQueryText.SelectionColor = color;
			ctrlQueryText.SelectionProtected = true;
			ctrlQueryText.SelectionLength = 0;
			ctrlQueryText.SelectionStart = iLastIndex;
			m_nBeforeSelectIndex = iLastIndex;
		}


		/// <summary>
		/// 更新系 SQL実行
		/// </summary>
		private void DoUpdate(string sNewState)
		{
            System.Data.Common.DbConnection cnn = _database.Connection;
            using System.Data.Common.DbCommand cmd = cnn.CreateCommand();
			cmd.CommandText = sNewState;
			int nCnt = 0;
			string sText = "";
			try
			{
				nCnt = cmd.ExecuteNonQuery();
				// ExecuteNonQuery gives -1 for statements with no row count, such as DDL, and that
				// is reported as 0.
				if (nCnt < 0)
				{
					nCnt = 0;
				}
				sText = "-- " + nCnt + "件、更新しました。\n";
            }
            catch (System.Data.Common.DbException ex)
			{
				// Concatenating with "" turns a null message into an empty one, and the
				// replacements fold the message onto one "--" line.
				string errMessage = "" + ex.Message;
				errMessage = errMessage.Replace("\r\n", "\n");
				errMessage = errMessage.Replace("\r", "\n");
				errMessage = errMessage.Replace("\n", " ");
				sText = "-- エラーが発生しました。\n";
				sText += "-- " + errMessage + "\n";
			}
			this.ctrlQueryText.AppendText(sText);
			this.FixedText(Color.SaddleBrown);
		}


		/// <summary>
		/// 文字列解析
		/// </summary>
		protected void DoParse(string sNewState)
		{
			string sl = sNewState.TrimStart(null);
			if (sl.Length == 0)
			{
				MessageBox.Show("SQL文を入力してください。", Application.ProductName);
				return;
			}

			// The statement is fixed in gray first, so the result lines start after it.
			this.FixedText(Color.Gray);

			// Only the leading keyword decides, and the untrimmed text is passed on; anything
			// else, such as a statement starting with WITH, goes to DoUpdate.
			if (sl.StartsWith("SELECT", StringComparison.OrdinalIgnoreCase))
			{
                GridFormOld form = new GridFormOld(_database, GridFormOld.SheetTypes.Query);
				int nCnt = 0;
				try
				{
					nCnt = form.DoQuery(sNewState);
				}
				catch (ProgramException ex)
				{
					ctrlQueryText.AppendText("-- エラーが発生しました。\n");
					ctrlQueryText.AppendText("--" + ex.GetBaseException().Message + "\n");
					this.FixedText(Color.SaddleBrown);
					form.Dispose();
					return;
				}
				
				ctrlQueryText.AppendText("-- " + nCnt + "件、該当しました。\n");
				this.FixedText(Color.SaddleBrown);
				form.MdiParent = this.MdiParent;
				form.Visible = true;
			}
			else
			{
				DoUpdate(sNewState);
			}

		}


		private void ctrlQueryText_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				string sAllText = ctrlQueryText.Text;

				int iCaret = ctrlQueryText.SelectionStart;
				if (iCaret < 0)
				{
					return;
				}
				// The caret sits at the start of the line Enter opened, so the line above it must
				// be exactly "/".
				int iLines = ctrlQueryText.GetLineFromCharIndex(iCaret);
				if (iLines <= 0)
				{
					return;
				}
				string slBefore = ctrlQueryText.Lines[iLines - 1];
				// The two characters before the caret, the "/" and its break, are cut off. E.g.
				// marker 10 and "select 1\n/\n" ending at caret 21 give length 21 - 10 - 2 = 9,
				// which is "select 1\n".
				if (slBefore != "/")
				{
					return;
				}

				// 切出し
				string syn = sAllText.Substring(m_nBeforeSelectIndex, iCaret - m_nBeforeSelectIndex - 2);

				// 解釈
				DoParse(syn);
			}
		}


		/// <summary>
		/// 貼り付けメニュー
		/// </summary>
		public void OnEditPaste(object sender, EventArgs e)
		{
            ctrlQueryText.SelectedText = Clipboard.GetText();
		}


		#region メニュー実装
		private void ctrlDoQuery_Click(object sender, EventArgs e)
		{
			// The added break ends the statement, and the text sent runs from the marker to the
			// end, including that break.
			ctrlQueryText.AppendText("\n");
			ctrlQueryText.Focus();

			// 最後の行を得る
			string sAllText = ctrlQueryText.Text;
			string syn = sAllText.Substring(m_nBeforeSelectIndex);

			// 解釈
			DoParse(syn);
		}
		#endregion


		/// <summary>
		/// コピーメニュー
		/// </summary>
		public void OnEditCopy(object sender, EventArgs e)
		{
			if (ctrlQueryText.SelectedText.Length > 0)
			{
				Clipboard.SetText(ctrlQueryText.SelectedText);
			}
		}


		/// <summary>
		/// ロード時
		/// </summary>
		private void ConsoleForm_Load(object sender, EventArgs e)
		{
			// Swaps in a generic monospace face at the designer font's point size.
			this.ctrlQueryText.Font = new Font(FontFamily.GenericMonospace, this.ctrlQueryText.Font.SizeInPoints);
		}


		/// <summary>
		/// アクティベート
		/// </summary>
		private void ConsoleForm_MdiChildActivate(object sender, EventArgs e)
		{
		}


		/// <summary>
		/// テキスト変更時
		/// </summary>
		private void ctrlQueryText_TextChanged(object sender, EventArgs e)
		{
		}
	}
}
