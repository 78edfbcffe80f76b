using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Oratorio
{
    partial class ConnectListForm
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

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this._loginButton = new System.Windows.Forms.Button();
            this._donotSaveCertCheck = new System.Windows.Forms.CheckBox();
            this._cancelButton = new System.Windows.Forms.Button();
            this._passwordText = new System.Windows.Forms.TextBox();
            this._passwordLabel = new System.Windows.Forms.Label();
            this._userIdText = new System.Windows.Forms.TextBox();
            this._userIdLabel = new System.Windows.Forms.Label();
            this._settingName = new System.Windows.Forms.TextBox();
            this._settingNameLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this._settingList = new System.Windows.Forms.ListView();
            this.panel2 = new System.Windows.Forms.Panel();
            this._newButton = new System.Windows.Forms.Button();
            this._deleteButton = new System.Windows.Forms.Button();
            this._editButton = new System.Windows.Forms.Button();
            this._nameColumn = new System.Windows.Forms.ColumnHeader(); 		
	
	        this.tableLayoutPanel1.SuspendLayout();
	        this.panel1.SuspendLayout();
	        this.tableLayoutPanel2.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
	        
			// 
	        // tableLayoutPanel1
	        // 
	        this.tableLayoutPanel1.ColumnCount = 2;
	        this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 58.51064F));
	        this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 41.48936F));
	        this.tableLayoutPanel1.Controls.Add(this.panel1, 1, 0);
	        this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 0);
	        this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
	        this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
	        this.tableLayoutPanel1.Name = "tableLayoutPanel1";
	        this.tableLayoutPanel1.RowCount = 1;
	        this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 86.8F));
	        this.tableLayoutPanel1.Size = new System.Drawing.Size(470, 273);
	        this.tableLayoutPanel1.TabIndex = 0;
	        
			// 
	        // panel1
	        // 
	        this.panel1.Controls.Add(this._loginButton);
	        this.panel1.Controls.Add(this._donotSaveCertCheck);
	        this.panel1.Controls.Add(this._cancelButton);
	        this.panel1.Controls.Add(this._passwordText);
	        this.panel1.Controls.Add(this._passwordLabel);
	        this.panel1.Controls.Add(this._userIdText);
	        this.panel1.Controls.Add(this._userIdLabel);
	        this.panel1.Controls.Add(this._settingName);
	        this.panel1.Controls.Add(this._settingNameLabel);
	        this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
	        this.panel1.Location = new System.Drawing.Point(278, 3);
	        this.panel1.Name = "panel1";
	        this.panel1.Size = new System.Drawing.Size(189, 267);
	        this.panel1.TabIndex = 1;
	        
			// 
	        // _loginButton
	        // 
	        this._loginButton.Location = new System.Drawing.Point(23, 222);
	        this._loginButton.Name = "_loginButton";
	        this._loginButton.Size = new System.Drawing.Size(75, 23);
	        this._loginButton.TabIndex = 7;
	        this._loginButton.Text = "Connect(&C)";
	        this._loginButton.UseVisualStyleBackColor = true;
	        this._loginButton.Click += new System.EventHandler(this._loginButton_Click);
	        
			// 
	        // _donotSaveCertCheck
	        // 
	        this._donotSaveCertCheck.AutoSize = true;
	        this._donotSaveCertCheck.Location = new System.Drawing.Point(6, 144);
	        this._donotSaveCertCheck.Name = "_donotSaveCertCheck";
	        this._donotSaveCertCheck.Size = new System.Drawing.Size(167, 16);
	        this._donotSaveCertCheck.TabIndex = 6;
	        this._donotSaveCertCheck.Text = "Do not save certification(&N)";
	        this._donotSaveCertCheck.UseVisualStyleBackColor = true;
	        
			// 
	        // _cancelButton
	        // 
	        this._cancelButton.CausesValidation = false;
			this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._cancelButton.Location = new System.Drawing.Point(104, 222);
	        this._cancelButton.Name = "_cancelButton";
	        this._cancelButton.Size = new System.Drawing.Size(75, 23);
	        this._cancelButton.TabIndex = 8;
	        this._cancelButton.Text = "Cancel(&C)";
	        this._cancelButton.UseVisualStyleBackColor = true;
	        this._cancelButton.Click += new System.EventHandler(this._cancelButton_Click);
	        
			// 
	        // _passwordText
	        // 
	        this._passwordText.Location = new System.Drawing.Point(23, 119);
	        this._passwordText.Name = "_passwordText";
	        this._passwordText.PasswordChar = '*';
	        this._passwordText.Size = new System.Drawing.Size(156, 19);
	        this._passwordText.TabIndex = 5;
	        
			// 
	        // _passwordLabel
	        // 
	        this._passwordLabel.AutoSize = true;
	        this._passwordLabel.Location = new System.Drawing.Point(4, 104);
	        this._passwordLabel.Name = "_passwordLabel";
	        this._passwordLabel.Size = new System.Drawing.Size(69, 12);
	        this._passwordLabel.TabIndex = 4;
	        this._passwordLabel.Text = "Password(&P)";
	        
			// 
	        // _userIdText
	        // 
	        this._userIdText.Location = new System.Drawing.Point(23, 82);
	        this._userIdText.Name = "_userIdText";
	        this._userIdText.Size = new System.Drawing.Size(156, 19);
	        this._userIdText.TabIndex = 3;
	        
			// 
	        // _userIdLabel
	        // 
	        this._userIdLabel.AutoSize = true;
	        this._userIdLabel.Location = new System.Drawing.Point(4, 67);
	        this._userIdLabel.Name = "_userIdLabel";
	        this._userIdLabel.Size = new System.Drawing.Size(60, 12);
	        this._userIdLabel.TabIndex = 2;
	        this._userIdLabel.Text = "User ID(&U)";
	        
			// 
	        // _settingName
	        // 
	        this._settingName.Location = new System.Drawing.Point(23, 19);
	        this._settingName.Name = "_settingName";
	        this._settingName.ReadOnly = true;
	        this._settingName.Size = new System.Drawing.Size(156, 19);
	        this._settingName.TabIndex = 1;
	        this._settingName.TabStop = false;
	        
			// 
	        // _settingNameLabel
	        // 
	        this._settingNameLabel.AutoSize = true;
	        this._settingNameLabel.Location = new System.Drawing.Point(4, 4);
	        this._settingNameLabel.Name = "_settingNameLabel";
	        this._settingNameLabel.Size = new System.Drawing.Size(74, 12);
	        this._settingNameLabel.TabIndex = 0;
	        this._settingNameLabel.Text = "Setting Name";
	        
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.ColumnCount = 1;
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel2.Controls.Add(this._settingList, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.panel2, 0, 1);
			this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 3);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 2;
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 87.64045F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.35955F));
			this.tableLayoutPanel2.Size = new System.Drawing.Size(269, 267);
			this.tableLayoutPanel2.TabIndex = 0;
			// 
			// _settingList
			// 
			this._settingList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._nameColumn});
			this._settingList.Dock = System.Windows.Forms.DockStyle.Fill;
			this._settingList.FullRowSelect = true;
			this._settingList.HideSelection = false;
			this._settingList.Location = new System.Drawing.Point(3, 3);
			this._settingList.Name = "_settingList";
			this._settingList.Size = new System.Drawing.Size(263, 228);
			this._settingList.TabIndex = 0;
			this._settingList.UseCompatibleStateImageBehavior = false;
			this._settingList.View = System.Windows.Forms.View.Details;
			this._settingList.SelectedIndexChanged += new System.EventHandler(this._settingList_SelectedIndexChanged);
			this._settingList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this._settingList_MouseDoubleClick);
			// 
			// _nameColumn
			// 
			this._nameColumn.Text = "Name";
			this._nameColumn.Width = 200;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this._newButton);
			this.panel2.Controls.Add(this._deleteButton);
			this.panel2.Controls.Add(this._editButton);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(3, 237);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(263, 27);
			this.panel2.TabIndex = 1;
			// 
			// _newButton
			// 
			this._newButton.Location = new System.Drawing.Point(6, 3);
			this._newButton.Name = "_newButton";
			this._newButton.Size = new System.Drawing.Size(75, 23);
			this._newButton.TabIndex = 0;
			this._newButton.Text = "New(&N)...";
			this._newButton.UseVisualStyleBackColor = true;
			this._newButton.Click += new System.EventHandler(this._newButton_Click);
			// 
			// _deleteButton
			// 
			this._deleteButton.Location = new System.Drawing.Point(168, 3);
			this._deleteButton.Name = "_deleteButton";
			this._deleteButton.Size = new System.Drawing.Size(75, 23);
			this._deleteButton.TabIndex = 2;
			this._deleteButton.Text = "Delete(&D)";
			this._deleteButton.UseVisualStyleBackColor = true;
			this._deleteButton.Click += new System.EventHandler(this._deleteButton_Click);
			// 
			// _editButton
			// 
			this._editButton.Location = new System.Drawing.Point(87, 3);
			this._editButton.Name = "_editButton";
			this._editButton.Size = new System.Drawing.Size(75, 23);
			this._editButton.TabIndex = 1;
			this._editButton.Text = "Edit(&E)...";
			this._editButton.UseVisualStyleBackColor = true;
			this._editButton.Click += new System.EventHandler(this._editButton_Click);

					
			// ConnectListForm
			// 
			this.AcceptButton = this._loginButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._cancelButton;
			this.ClientSize = new System.Drawing.Size(470, 273);
			this.Controls.Add(this.tableLayoutPanel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "ConnectListForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Connect";
			this.Load += new System.EventHandler(this.ConnectListForm_Load);

            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);
        }

        #endregion

        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel1;
        private Button _loginButton;
        private CheckBox _donotSaveCertCheck;
        private Button _cancelButton;
        private TextBox _passwordText;
        private Label _passwordLabel;
        private TextBox _userIdText;
        private Label _userIdLabel;
        private TextBox _settingName;
        private Label _settingNameLabel;
        private TableLayoutPanel tableLayoutPanel2;
        private Panel panel2;
        private Button _deleteButton;
        private Button _editButton;
        private ListView _settingList;
        private Button _newButton;
        private ColumnHeader _nameColumn;
    }
}
