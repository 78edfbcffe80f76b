namespace Oratorio
{
    partial class ScriptFormGridControl
    {
        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を、破棄しない場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary> 
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._dataGridView = new System.Windows.Forms.DataGridView();
            this._contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._cutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._copyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._extendCopySubMenu = new System.Windows.Forms.ToolStripMenuItem();
            this._copyWithColumnMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._copyWithTypeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._pasteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._deleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this._copyColumnMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._selectAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this._dataGridView)).BeginInit();
            this._contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _dataGridView
            // 
            this._dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dataGridView.ContextMenuStrip = this._contextMenuStrip;
            this._dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dataGridView.Location = new System.Drawing.Point(0, 0);
            this._dataGridView.Name = "_dataGridView";
            this._dataGridView.RowTemplate.Height = 21;
            this._dataGridView.Size = new System.Drawing.Size(432, 124);
            this._dataGridView.TabIndex = 0;
            this._dataGridView.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this._dataGridView_DataBindingComplete);
            this._dataGridView.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this._dataGridView_CellValueNeeded);
            this._dataGridView.UserDeletedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this._dataGridView_UserDeletedRow);
            this._dataGridView.RowLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this._dataGridView_RowLeave);
            this._dataGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this._dataGridView_CellValueChanged);
            this._dataGridView.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this._dataGridView_RowPostPaint);
            this._dataGridView.CurrentCellChanged += new System.EventHandler(this._dataGridView_CurrentCellChanged);
            this._dataGridView.SelectionChanged += new System.EventHandler(this._dataGridView_SelectionChanged);
            // 
            // _contextMenuStrip
            // 
            this._contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._cutMenuItem,
            this._copyMenuItem,
            this._extendCopySubMenu,
            this._pasteMenuItem,
            this._deleteMenuItem,
            this.toolStripSeparator2,
            this._copyColumnMenuItem,
            this.toolStripSeparator1,
            this._selectAllMenuItem});
            this._contextMenuStrip.Name = "_contextMenuStrip1";
            this._contextMenuStrip.Size = new System.Drawing.Size(189, 192);
            // 
            // _cutMenuItem
            // 
            this._cutMenuItem.Name = "_cutMenuItem";
            this._cutMenuItem.Size = new System.Drawing.Size(188, 22);
            this._cutMenuItem.Text = "Cut(&T)";
            this._cutMenuItem.Click += new System.EventHandler(this._cutMenuItem_Click);
            // 
            // _copyMenuItem
            // 
            this._copyMenuItem.Name = "_copyMenuItem";
            this._copyMenuItem.Size = new System.Drawing.Size(188, 22);
            this._copyMenuItem.Text = "Copy(&C)";
            this._copyMenuItem.Click += new System.EventHandler(this._copyMenuItem_Click);
            // 
            // _extendCopySubMenu
            // 
            this._extendCopySubMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._copyWithColumnMenuItem,
            this._copyWithTypeMenuItem});
            this._extendCopySubMenu.Name = "_extendCopySubMenu";
            this._extendCopySubMenu.Size = new System.Drawing.Size(188, 22);
            this._extendCopySubMenu.Text = "Extend Copy(&E)";
            // 
            // _copyWithColumnMenuItem
            // 
            this._copyWithColumnMenuItem.Name = "_copyWithColumnMenuItem";
            this._copyWithColumnMenuItem.Size = new System.Drawing.Size(179, 22);
            this._copyWithColumnMenuItem.Text = "Copy with Column(&C)";
            this._copyWithColumnMenuItem.Click += new System.EventHandler(this._copyWithColumnMenuItem_Click);
            // 
            // _copyWithTypeMenuItem
            // 
            this._copyWithTypeMenuItem.Name = "_copyWithTypeMenuItem";
            this._copyWithTypeMenuItem.Size = new System.Drawing.Size(179, 22);
            this._copyWithTypeMenuItem.Text = "Copy with Type(&T)";
            this._copyWithTypeMenuItem.Click += new System.EventHandler(this._copyWithTypeMenuItem_Click);
            // 
            // _pasteMenuItem
            // 
            this._pasteMenuItem.Name = "_pasteMenuItem";
            this._pasteMenuItem.Size = new System.Drawing.Size(188, 22);
            this._pasteMenuItem.Text = "Paste(&P)";
            this._pasteMenuItem.Click += new System.EventHandler(this._pasteMenuItem_Click);
            // 
            // _deleteMenuItem
            // 
            this._deleteMenuItem.Name = "_deleteMenuItem";
            this._deleteMenuItem.Size = new System.Drawing.Size(188, 22);
            this._deleteMenuItem.Text = "Delete(&D)";
            this._deleteMenuItem.Click += new System.EventHandler(this._deleteMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(185, 6);
            // 
            // _copyColumnMenuItem
            // 
            this._copyColumnMenuItem.Name = "_copyColumnMenuItem";
            this._copyColumnMenuItem.Size = new System.Drawing.Size(188, 22);
            this._copyColumnMenuItem.Text = "Copy Column Name(&M)";
            this._copyColumnMenuItem.Click += new System.EventHandler(this._copyColumnMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(185, 6);
            // 
            // _selectAllMenuItem
            // 
            this._selectAllMenuItem.Name = "_selectAllMenuItem";
            this._selectAllMenuItem.Size = new System.Drawing.Size(188, 22);
            this._selectAllMenuItem.Text = "Select All(&A)";
            this._selectAllMenuItem.Click += new System.EventHandler(this._selectAllMenuItem_Click);
            // 
            // ScriptFormGridControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._dataGridView);
            this.DoubleBuffered = true;
            this.Name = "ScriptFormGridControl";
            this.Size = new System.Drawing.Size(432, 124);
            this.Load += new System.EventHandler(this.ScriptFormGridControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this._dataGridView)).EndInit();
            this._contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView _dataGridView;
        private System.Windows.Forms.ContextMenuStrip _contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem _cutMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _copyMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _pasteMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _deleteMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem _copyColumnMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem _selectAllMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _extendCopySubMenu;
        private System.Windows.Forms.ToolStripMenuItem _copyWithColumnMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _copyWithTypeMenuItem;
    }
}
