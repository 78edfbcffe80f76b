namespace Oratorio
{
    partial class MainForm
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this._menuStrip = new System.Windows.Forms.MenuStrip();
            this._fileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this._newScriptMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._openMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._saveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._saveAsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._saveGridMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._importMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this._exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._editMenu = new System.Windows.Forms.ToolStripMenuItem();
            this._cutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._copyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._pasteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._deleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this._selectAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this._findMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._findColumnMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._databaseMenu = new System.Windows.Forms.ToolStripMenuItem();
            this._connectMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._disconnectMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._refreshMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this._odbcAdminMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._statusStrip = new System.Windows.Forms.StatusStrip();
            this._statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this._objectTreeControl = new Oratorio.ObjectTreeControl();
            this._scriptLogControl = new Oratorio.ScriptLogControl();
            this._menuStrip.SuspendLayout();
            this._statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _menuStrip
            // 
            this._menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._fileMenu,
            this._editMenu,
            this._databaseMenu});
            this._menuStrip.Location = new System.Drawing.Point(0, 0);
            this._menuStrip.Name = "_menuStrip";
            this._menuStrip.Size = new System.Drawing.Size(800, 24);
            this._menuStrip.TabIndex = 0;
            // 
            // _fileMenu
            // 
            this._fileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._newScriptMenuItem,
            this._openMenuItem,
            this._saveMenuItem,
            this._saveAsMenuItem,
            this.toolStripSeparator1,
            this._saveGridMenuItem,
            this._importMenuItem,
            this.toolStripSeparator2,
            this._exitMenuItem});
            this._fileMenu.Name = "_fileMenu";
            this._fileMenu.Size = new System.Drawing.Size(51, 20);
            this._fileMenu.Text = "File(&F)";
            // 
            // _newScriptMenuItem
            // 
            this._newScriptMenuItem.Name = "_newScriptMenuItem";
            this._newScriptMenuItem.Size = new System.Drawing.Size(180, 22);
            this._newScriptMenuItem.Text = "New Script(&N)";
            this._newScriptMenuItem.Click += new System.EventHandler(this._newScriptMenuItem_Click);
            // 
            // _openMenuItem
            // 
            this._openMenuItem.Name = "_openMenuItem";
            this._openMenuItem.Size = new System.Drawing.Size(180, 22);
            this._openMenuItem.Text = "Open(&O)...";
            this._openMenuItem.Click += new System.EventHandler(this._openMenuItem_Click);
            // 
            // _saveMenuItem
            // 
            this._saveMenuItem.Name = "_saveMenuItem";
            this._saveMenuItem.Size = new System.Drawing.Size(180, 22);
            this._saveMenuItem.Text = "Save(&S)";
            this._saveMenuItem.Click += new System.EventHandler(this._saveMenuItem_Click);
            // 
            // _saveAsMenuItem
            // 
            this._saveAsMenuItem.Name = "_saveAsMenuItem";
            this._saveAsMenuItem.Size = new System.Drawing.Size(180, 22);
            this._saveAsMenuItem.Text = "Save As(&A)...";
            this._saveAsMenuItem.Click += new System.EventHandler(this._saveAsMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(177, 6);
            // 
            // _saveGridMenuItem
            // 
            this._saveGridMenuItem.Name = "_saveGridMenuItem";
            this._saveGridMenuItem.Size = new System.Drawing.Size(180, 22);
            this._saveGridMenuItem.Text = "Save Grid(&G)...";
            this._saveGridMenuItem.Click += new System.EventHandler(this._saveGridMenuItem_Click);
            // 
            // _importMenuItem
            // 
            this._importMenuItem.Name = "_importMenuItem";
            this._importMenuItem.Size = new System.Drawing.Size(180, 22);
            this._importMenuItem.Text = "Import CSV(&I)...";
            this._importMenuItem.Click += new System.EventHandler(this._importMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(177, 6);
            // 
            // _exitMenuItem
            // 
            this._exitMenuItem.Name = "_exitMenuItem";
            this._exitMenuItem.Size = new System.Drawing.Size(180, 22);
            this._exitMenuItem.Text = "Exit(&X)";
            this._exitMenuItem.Click += new System.EventHandler(this._exitMenuItem_Click);
            // 
            // _editMenu
            // 
            this._editMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._cutMenuItem,
            this._copyMenuItem,
            this._pasteMenuItem,
            this._deleteMenuItem,
            this.toolStripSeparator3,
            this._selectAllMenuItem,
            this.toolStripSeparator4,
            this._findMenuItem,
            this._findColumnMenuItem});
            this._editMenu.Name = "_editMenu";
            this._editMenu.Size = new System.Drawing.Size(52, 20);
            this._editMenu.Text = "Edit(&E)";
            this._editMenu.DropDownOpening += new System.EventHandler(this._editMenu_DropDownOpening);
            // 
            // _cutMenuItem
            // 
            this._cutMenuItem.Name = "_cutMenuItem";
            this._cutMenuItem.Size = new System.Drawing.Size(180, 22);
            this._cutMenuItem.Text = "Cut(&T)";
            this._cutMenuItem.Click += new System.EventHandler(this._cutMenuItem_Click);
            // 
            // _copyMenuItem
            // 
            this._copyMenuItem.Name = "_copyMenuItem";
            this._copyMenuItem.Size = new System.Drawing.Size(180, 22);
            this._copyMenuItem.Text = "Copy(&C)";
            this._copyMenuItem.Click += new System.EventHandler(this._copyMenuItem_Click);
            // 
            // _pasteMenuItem
            // 
            this._pasteMenuItem.Name = "_pasteMenuItem";
            this._pasteMenuItem.Size = new System.Drawing.Size(180, 22);
            this._pasteMenuItem.Text = "Paste(&P)";
            this._pasteMenuItem.Click += new System.EventHandler(this._pasteMenuItem_Click);
            // 
            // _deleteMenuItem
            // 
            this._deleteMenuItem.Name = "_deleteMenuItem";
            this._deleteMenuItem.Size = new System.Drawing.Size(180, 22);
            this._deleteMenuItem.Text = "Delete(&D)";
            this._deleteMenuItem.Click += new System.EventHandler(this._deleteMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(177, 6);
            // 
            // _selectAllMenuItem
            // 
            this._selectAllMenuItem.Name = "_selectAllMenuItem";
            this._selectAllMenuItem.Size = new System.Drawing.Size(180, 22);
            this._selectAllMenuItem.Text = "Select All(&A)";
            this._selectAllMenuItem.Click += new System.EventHandler(this._selectAllMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(177, 6);
            // 
            // _findMenuItem
            // 
            this._findMenuItem.Name = "_findMenuItem";
            this._findMenuItem.Size = new System.Drawing.Size(180, 22);
            this._findMenuItem.Text = "Find(&F)...";
            this._findMenuItem.Click += new System.EventHandler(this._findMenuItem_Click);
            // 
            // _findColumnMenuItem
            // 
            this._findColumnMenuItem.Name = "_findColumnMenuItem";
            this._findColumnMenuItem.Size = new System.Drawing.Size(180, 22);
            this._findColumnMenuItem.Text = "Find Column(&L)...";
            this._findColumnMenuItem.Click += new System.EventHandler(this._findColumnMenuItem_Click);
            // 
            // _databaseMenu
            // 
            this._databaseMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._connectMenuItem,
            this._disconnectMenuItem,
            this._refreshMenuItem,
            this.toolStripSeparator5,
            this._odbcAdminMenuItem});
            this._databaseMenu.Name = "_databaseMenu";
            this._databaseMenu.Size = new System.Drawing.Size(82, 20);
            this._databaseMenu.Text = "Database(&D)";
            // 
            // _connectMenuItem
            // 
            this._connectMenuItem.Name = "_connectMenuItem";
            this._connectMenuItem.Size = new System.Drawing.Size(210, 22);
            this._connectMenuItem.Text = "Connect(&C)...";
            this._connectMenuItem.Click += new System.EventHandler(this._connectMenuItem_Click);
            // 
            // _disconnectMenuItem
            // 
            this._disconnectMenuItem.Name = "_disconnectMenuItem";
            this._disconnectMenuItem.Size = new System.Drawing.Size(210, 22);
            this._disconnectMenuItem.Text = "Disconnect(&D)";
            this._disconnectMenuItem.Click += new System.EventHandler(this._disconnectMenuItem_Click);
            // 
            // _refreshMenuItem
            // 
            this._refreshMenuItem.Name = "_refreshMenuItem";
            this._refreshMenuItem.Size = new System.Drawing.Size(210, 22);
            this._refreshMenuItem.Text = "Refresh(&R)";
            this._refreshMenuItem.Click += new System.EventHandler(this._refreshMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(207, 6);
            // 
            // _odbcAdminMenuItem
            // 
            this._odbcAdminMenuItem.Name = "_odbcAdminMenuItem";
            this._odbcAdminMenuItem.Size = new System.Drawing.Size(210, 22);
            this._odbcAdminMenuItem.Text = "ODBC Administrator(&O)...";
            this._odbcAdminMenuItem.Click += new System.EventHandler(this._odbcAdminMenuItem_Click);
            // 
            // _statusStrip
            // 
            this._statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._statusLabel});
            this._statusStrip.Location = new System.Drawing.Point(0, 578);
            this._statusStrip.Name = "_statusStrip";
            this._statusStrip.Size = new System.Drawing.Size(800, 22);
            this._statusStrip.TabIndex = 3;
            // 
            // _statusLabel
            // 
            this._statusLabel.Name = "_statusLabel";
            this._statusLabel.Size = new System.Drawing.Size(0, 17);
            // 
            // _objectTreeControl
            // 
            this._objectTreeControl.Database = null;
            this._objectTreeControl.Dock = System.Windows.Forms.DockStyle.Left;
            this._objectTreeControl.Location = new System.Drawing.Point(0, 24);
            this._objectTreeControl.Name = "_objectTreeControl";
            this._objectTreeControl.Size = new System.Drawing.Size(200, 434);
            this._objectTreeControl.TabIndex = 1;
            // 
            // _scriptLogControl
            // 
            this._scriptLogControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._scriptLogControl.Location = new System.Drawing.Point(0, 458);
            this._scriptLogControl.Name = "_scriptLogControl";
            this._scriptLogControl.Size = new System.Drawing.Size(800, 120);
            this._scriptLogControl.TabIndex = 2;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this._objectTreeControl);
            this.Controls.Add(this._scriptLogControl);
            this.Controls.Add(this._statusStrip);
            this.Controls.Add(this._menuStrip);
            this.IsMdiContainer = true;
            this.MainMenuStrip = this._menuStrip;
            this.Name = "MainForm";
            this.Text = "Oratorio";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this._menuStrip.ResumeLayout(false);
            this._menuStrip.PerformLayout();
            this._statusStrip.ResumeLayout(false);
            this._statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.MenuStrip _menuStrip;
        private System.Windows.Forms.ToolStripMenuItem _fileMenu;
        private System.Windows.Forms.ToolStripMenuItem _newScriptMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _openMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _saveMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _saveAsMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem _saveGridMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _importMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem _exitMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _editMenu;
        private System.Windows.Forms.ToolStripMenuItem _cutMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _copyMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _pasteMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _deleteMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem _selectAllMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem _findMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _findColumnMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _databaseMenu;
        private System.Windows.Forms.ToolStripMenuItem _connectMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _disconnectMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _refreshMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem _odbcAdminMenuItem;
        private System.Windows.Forms.StatusStrip _statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel _statusLabel;
        private ObjectTreeControl _objectTreeControl;
        private ScriptLogControl _scriptLogControl;
    }
}
