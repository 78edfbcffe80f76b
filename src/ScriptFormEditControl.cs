/*
 * Provides the script text editor panel: a rich text box with a cut, copy, paste, delete and
 * select-all context menu. Ctrl+Enter in the box asks the enclosing ScriptForm to run the script.
 * On load, the designer's font is swapped for a monospace font, and the menu texts are replaced
 * from resources.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Oratorio {
    public class ScriptFormEditControl : System.Windows.Forms.UserControl {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.RichTextBox _textBox;
        private System.Windows.Forms.ContextMenuStrip _contextMenu;
        private System.Windows.Forms.ToolStripMenuItem _cutMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _copyMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _pasteMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem _selectAllMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _deleteMenuItem;
        
        public System.Windows.Forms.RichTextBox TextBox {
            get{ return _textBox; }
        }

        public ScriptFormEditControl() {
            InitializeComponent();
        }

        /// <summary>
        /// The cast runs on every key press, not just Ctrl+Enter, so this control must sit exactly
        /// four parents below a ScriptForm.
        /// </summary>
        private void _textBox_KeyDown(object sender, KeyEventArgs e) {
            ScriptForm form = (ScriptForm)(this.Parent.Parent.Parent.Parent);
            if (e.KeyCode == Keys.Return && e.Control) {
                // Marks the key as handled before the script runs.
                e.Handled = true;
                form.ExecuteScript();
            } 

        }

        private void _textBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) {
        }

        private void _textBox_KeyPress(object sender, KeyPressEventArgs e) {
        }

        private void ScriptFormEditControl_Load(object sender, EventArgs e) {
            System.Drawing.Font f1 = _textBox.Font;
            // Keeps the designer font's size and unit but switches to the generic monospace
            // family. Load runs after InitializeComponent, so this overrides the font set there.
            System.Drawing.Font f2 = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, f1.Size, f1.Unit);
            _textBox.Font = f2;

            // set context menu strings
            ProgramUtility.LoadMenuStringsFromResource(_contextMenu.Items, this.GetType().FullName);
        }

        #region Context menu events

        private void _copyMenuItem_Click(object sender, EventArgs e) {
            _textBox.Copy();
        }

        private void _cutMenuItem_Click(object sender, EventArgs e) {
            _textBox.Cut();
        }

        private void _pasteMenuItem_Click(object sender, EventArgs e) {
            _textBox.Paste();
        }

        private void _selectAllMenuItem_Click(object sender, EventArgs e) {
            _textBox.SelectAll();
        }

        private void _deleteMenuItem_Click(object sender, EventArgs e) {
            // Deleting replaces the selection with nothing; with no selection this changes
            // nothing.
            _textBox.SelectedText = "";
        }

        #endregion
        

        /// <summary>
        /// Only the components container is disposed here; the text box and menu go with the
        /// control's own disposal.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the text box, docks it to fill the control, and wires the key handlers and the
        /// menu item click handlers.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this._textBox = new System.Windows.Forms.RichTextBox();
            this._contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._cutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._copyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._pasteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._deleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._selectAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // _textBox
            // 
            this._textBox.AcceptsTab = true;
            this._textBox.ContextMenuStrip = this._contextMenu;
            this._textBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._textBox.Font = new System.Drawing.Font("ＭＳ ゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this._textBox.Location = new System.Drawing.Point(0, 0);
            this._textBox.Name = "_textBox";
            this._textBox.Size = new System.Drawing.Size(540, 123);
            this._textBox.TabIndex = 0;
            this._textBox.Text = "";
            this._textBox.WordWrap = false;
            this._textBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this._textBox_KeyDown);
            this._textBox.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this._textBox_PreviewKeyDown);
            this._textBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._textBox_KeyPress);
            // 
            // _contextMenu
            // 
            this._contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._cutMenuItem,
            this._copyMenuItem,
            this._pasteMenuItem,
            this._deleteMenuItem,
            this.toolStripSeparator1,
            this._selectAllMenuItem});
            this._contextMenu.Name = "_contextMenu";
            this._contextMenu.Size = new System.Drawing.Size(137, 120);
            // 
            // _cutMenuItem
            // 
            this._cutMenuItem.Name = "_cutMenuItem";
            this._cutMenuItem.Size = new System.Drawing.Size(136, 22);
            this._cutMenuItem.Text = "Cut(&T)";
            this._cutMenuItem.Click += new System.EventHandler(this._cutMenuItem_Click);
            // 
            // _copyMenuItem
            // 
            this._copyMenuItem.Name = "_copyMenuItem";
            this._copyMenuItem.Size = new System.Drawing.Size(136, 22);
            this._copyMenuItem.Text = "Copy(&C)";
            this._copyMenuItem.Click += new System.EventHandler(this._copyMenuItem_Click);
            // 
            // _pasteMenuItem
            // 
            this._pasteMenuItem.Name = "_pasteMenuItem";
            this._pasteMenuItem.Size = new System.Drawing.Size(136, 22);
            this._pasteMenuItem.Text = "Paste(&P)";
            this._pasteMenuItem.Click += new System.EventHandler(this._pasteMenuItem_Click);
            // 
            // _deleteMenuItem
            // 
            this._deleteMenuItem.Name = "_deleteMenuItem";
            this._deleteMenuItem.Size = new System.Drawing.Size(136, 22);
            this._deleteMenuItem.Text = "Delete(&D)";
            this._deleteMenuItem.Click += new System.EventHandler(this._deleteMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(133, 6);
            // 
            // _selectAllMenuItem
            // 
            this._selectAllMenuItem.Name = "_selectAllMenuItem";
            this._selectAllMenuItem.Size = new System.Drawing.Size(136, 22);
            this._selectAllMenuItem.Text = "Select All(&A)";
            this._selectAllMenuItem.Click += new System.EventHandler(this._selectAllMenuItem_Click);
            // 
            // ScriptFormEditControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._textBox);
            this.Name = "ScriptFormEditControl";
            this.Size = new System.Drawing.Size(540, 123);
            this.Load += new System.EventHandler(this.ScriptFormEditControl_Load);
            this._contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
