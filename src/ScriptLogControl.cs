/*
 * Read-only log pane. WriteLogLine appends a line ending in CRLF, colours it unless the colour is
 * Transparent, and scrolls to it. A context menu copies, clears, selects all or saves the text to
 * a file, and its labels are replaced from resources when the control loads.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace Oratorio
{
	public class ScriptLogControl : UserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label _titleLabel;
		private System.Windows.Forms.RichTextBox _logText;
		private System.Windows.Forms.ContextMenuStrip _contextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem _clearMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _saveAsMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _copyMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem _selectAllMenuItem;

		public ScriptLogControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Normalizes the ending first: abc\r gains \n, abc\n becomes abc\r\n, abc becomes abc\r\n,
		/// and abc\r\n is kept.
		/// </summary>
		public void WriteLogLine(string message, System.Drawing.Color color)
		{
			if(!message.EndsWith("\r\n")) {
				if(message.EndsWith("\r")) {
					message += "\n";
				}
				else if(message.EndsWith("\n")) {
					message = message.Substring(0, (message.Length - 1));
					message += "\r\n";
				}
				else {
					message += "\r\n";
				}
			}

			// The length before appending marks where the new text starts, so only that range is
			// coloured.
			int textIndex = _logText.Text.Length;
			_logText.SuspendLayout();
			_logText.AppendText(message);
			if(color != System.Drawing.Color.Transparent) {
				_logText.SelectionStart = textIndex;
				_logText.SelectionLength = (_logText.Text.Length - textIndex);
				_logText.SelectionColor = color;
				//後処理
				_logText.SelectionStart = _logText.Text.Length;
			}
			_logText.ScrollToCaret();
			_logText.ResumeLayout();
		}

		private void _copyMenuItem_Click(object sender, EventArgs e)
		{
			_logText.Copy();
		}

		private void _clearMenuItem_Click(object sender, EventArgs e)
		{
			_logText.Clear();
		}

		/// <summary>
		/// Writes the whole log in the system default encoding and replaces any existing file; IO
		/// and access errors are shown rather than thrown.
		/// </summary>
		private void _saveAsMenuItem_Click(object sender, EventArgs e)
		{
			using SaveFileDialog form = new SaveFileDialog();
			form.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
			form.Filter = "Log Files (*.log)|*.log|All Files (*.*)|*.*";
			form.FileName = "script.log";

			if(form.ShowDialog(this) != DialogResult.OK) {
				return;
			}

			string pathname = form.FileName;
			string scriptText = _logText.Text;
			try {
				Encoding encoding = Encoding.Default;
				byte[] bytesData = encoding.GetBytes(scriptText);
				using(System.IO.FileStream fs = new System.IO.FileStream(pathname, System.IO.FileMode.Create, System.IO.FileAccess.Write)) {
					fs.Write(bytesData, 0, bytesData.Length);
				}
			}
			catch(System.IO.IOException ex) {
				ProgramUtility.ShowError(ex);
			}
			catch(UnauthorizedAccessException ex) {
				ProgramUtility.ShowError(ex);
			}
		}

		private void _selectAllMenuItem_Click(object sender, EventArgs e)
		{
			_logText.SelectAll();
		}

		private void ScriptLogControl_Load(object sender, EventArgs e)
		{
			// Menu texts are replaced by resource strings keyed by this type's full name.
			ProgramUtility.LoadMenuStringsFromResource(_contextMenuStrip.Items, typeof(ScriptLogControl).FullName);
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._titleLabel = new System.Windows.Forms.Label();
			this._logText = new System.Windows.Forms.RichTextBox();
			this._contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this._copyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._clearMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this._saveAsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this._selectAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._contextMenuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// _titleLabel
			// 
			this._titleLabel.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this._titleLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this._titleLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this._titleLabel.Location = new System.Drawing.Point(0, 0);
			this._titleLabel.Name = "_titleLabel";
			this._titleLabel.Size = new System.Drawing.Size(455, 12);
			this._titleLabel.TabIndex = 0;
			this._titleLabel.Text = "Script Log";
			// 
			// _logText
			// 
			this._logText.BackColor = System.Drawing.SystemColors.ControlLight;
			this._logText.ContextMenuStrip = this._contextMenuStrip;
			this._logText.Dock = System.Windows.Forms.DockStyle.Fill;
			this._logText.ForeColor = System.Drawing.SystemColors.ControlText;
			this._logText.Location = new System.Drawing.Point(0, 12);
			this._logText.Name = "_logText";
			this._logText.ReadOnly = true;
			this._logText.Size = new System.Drawing.Size(455, 76);
			this._logText.TabIndex = 1;
			this._logText.Text = "";
			this._logText.WordWrap = false;
			// 
			// _contextMenuStrip
			// 
			this._contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this._copyMenuItem,
			this._clearMenuItem,
			this.toolStripSeparator1,
			this._saveAsMenuItem,
			this.toolStripSeparator2,
			this._selectAllMenuItem});
			this._contextMenuStrip.Name = "_contextMenuStrip";
			this._contextMenuStrip.Size = new System.Drawing.Size(137, 104);
			// 
			// _copyMenuItem
			// 
			this._copyMenuItem.Name = "_copyMenuItem";
			this._copyMenuItem.Size = new System.Drawing.Size(136, 22);
			this._copyMenuItem.Text = "Copy(&C)";
			this._copyMenuItem.Click += new System.EventHandler(this._copyMenuItem_Click);
			// 
			// _clearMenuItem
			// 
			this._clearMenuItem.Name = "_clearMenuItem";
			this._clearMenuItem.Size = new System.Drawing.Size(136, 22);
			this._clearMenuItem.Text = "Clear(&L)";
			this._clearMenuItem.Click += new System.EventHandler(this._clearMenuItem_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(133, 6);
			// 
			// _saveAsMenuItem
			// 
			this._saveAsMenuItem.Name = "_saveAsMenuItem";
			this._saveAsMenuItem.Size = new System.Drawing.Size(136, 22);
			this._saveAsMenuItem.Text = "Save as(&S)...";
			this._saveAsMenuItem.Click += new System.EventHandler(this._saveAsMenuItem_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(133, 6);
			// 
			// _selectAllMenuItem
			// 
			this._selectAllMenuItem.Name = "_selectAllMenuItem";
			this._selectAllMenuItem.Size = new System.Drawing.Size(136, 22);
			this._selectAllMenuItem.Text = "Select All(&A)";
			this._selectAllMenuItem.Click += new System.EventHandler(this._selectAllMenuItem_Click);
			// 
			// ScriptLogControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._logText);
			this.Controls.Add(this._titleLabel);
			this.Name = "ScriptLogControl";
			this.Size = new System.Drawing.Size(455, 88);
			this.Load += new System.EventHandler(this.ScriptLogControl_Load);
			this._contextMenuStrip.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
