namespace Oratorio
{
    partial class ConnectDetailForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._settingNameLabel = new System.Windows.Forms.Label();
            this._settingNameText = new System.Windows.Forms.TextBox();
            this._connectMethodLabel = new System.Windows.Forms.Label();
            this._connectMethodCombo = new System.Windows.Forms.ComboBox();
            this._driverLabel = new System.Windows.Forms.Label();
            this._driverText = new System.Windows.Forms.TextBox();
            this._dataSourceLabel = new System.Windows.Forms.Label();
            this._dataSourceText = new System.Windows.Forms.TextBox();
            this._serverLabel = new System.Windows.Forms.Label();
            this._serverText = new System.Windows.Forms.TextBox();
            this._portLabel = new System.Windows.Forms.Label();
            this._portText = new System.Windows.Forms.TextBox();
            this._databaseLabel = new System.Windows.Forms.Label();
            this._databaseText = new System.Windows.Forms.TextBox();
            this._dbqLabel = new System.Windows.Forms.Label();
            this._dbqCombo = new System.Windows.Forms.ComboBox();
            this._optionsLabel = new System.Windows.Forms.Label();
            this._optionsText = new System.Windows.Forms.TextBox();
            this._okButton = new System.Windows.Forms.Button();
            this._cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _settingNameLabel
            // 
            this._settingNameLabel.AutoSize = true;
            this._settingNameLabel.Location = new System.Drawing.Point(12, 15);
            this._settingNameLabel.Name = "_settingNameLabel";
            this._settingNameLabel.TabIndex = 0;
            this._settingNameLabel.Text = "Setting Name(&N)";
            // 
            // _settingNameText
            // 
            this._settingNameText.Location = new System.Drawing.Point(130, 12);
            this._settingNameText.Name = "_settingNameText";
            this._settingNameText.Size = new System.Drawing.Size(220, 19);
            this._settingNameText.TabIndex = 1;
            // 
            // _connectMethodLabel
            // 
            this._connectMethodLabel.AutoSize = true;
            this._connectMethodLabel.Location = new System.Drawing.Point(12, 41);
            this._connectMethodLabel.Name = "_connectMethodLabel";
            this._connectMethodLabel.TabIndex = 2;
            this._connectMethodLabel.Text = "Connect Method(&M)";
            // 
            // _connectMethodCombo
            // 
            this._connectMethodCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._connectMethodCombo.Items.AddRange(new object[] {
            "ODBC(General)",
            "ODBC(Oracle)"});
            this._connectMethodCombo.Location = new System.Drawing.Point(130, 38);
            this._connectMethodCombo.Name = "_connectMethodCombo";
            this._connectMethodCombo.Size = new System.Drawing.Size(220, 19);
            this._connectMethodCombo.TabIndex = 3;
            // 
            // _driverLabel
            // 
            this._driverLabel.AutoSize = true;
            this._driverLabel.Location = new System.Drawing.Point(12, 67);
            this._driverLabel.Name = "_driverLabel";
            this._driverLabel.TabIndex = 4;
            this._driverLabel.Text = "ODBC Driver(&V)";
            // 
            // _driverText
            // 
            this._driverText.Location = new System.Drawing.Point(130, 64);
            this._driverText.Name = "_driverText";
            this._driverText.Size = new System.Drawing.Size(220, 19);
            this._driverText.TabIndex = 5;
            // 
            // _dataSourceLabel
            // 
            this._dataSourceLabel.AutoSize = true;
            this._dataSourceLabel.Location = new System.Drawing.Point(12, 93);
            this._dataSourceLabel.Name = "_dataSourceLabel";
            this._dataSourceLabel.TabIndex = 6;
            this._dataSourceLabel.Text = "Data Source(&S)";
            // 
            // _dataSourceText
            // 
            this._dataSourceText.Location = new System.Drawing.Point(130, 90);
            this._dataSourceText.Name = "_dataSourceText";
            this._dataSourceText.Size = new System.Drawing.Size(220, 19);
            this._dataSourceText.TabIndex = 7;
            // 
            // _serverLabel
            // 
            this._serverLabel.AutoSize = true;
            this._serverLabel.Location = new System.Drawing.Point(12, 119);
            this._serverLabel.Name = "_serverLabel";
            this._serverLabel.TabIndex = 8;
            this._serverLabel.Text = "Server(&R)";
            // 
            // _serverText
            // 
            this._serverText.Location = new System.Drawing.Point(130, 116);
            this._serverText.Name = "_serverText";
            this._serverText.Size = new System.Drawing.Size(220, 19);
            this._serverText.TabIndex = 9;
            // 
            // _portLabel
            // 
            this._portLabel.AutoSize = true;
            this._portLabel.Location = new System.Drawing.Point(12, 145);
            this._portLabel.Name = "_portLabel";
            this._portLabel.TabIndex = 10;
            this._portLabel.Text = "Port(&P)";
            // 
            // _portText
            // 
            this._portText.Location = new System.Drawing.Point(130, 142);
            this._portText.Name = "_portText";
            this._portText.Size = new System.Drawing.Size(220, 19);
            this._portText.TabIndex = 11;
            // 
            // _databaseLabel
            // 
            this._databaseLabel.AutoSize = true;
            this._databaseLabel.Location = new System.Drawing.Point(12, 171);
            this._databaseLabel.Name = "_databaseLabel";
            this._databaseLabel.TabIndex = 12;
            this._databaseLabel.Text = "Database(&B)";
            // 
            // _databaseText
            // 
            this._databaseText.Location = new System.Drawing.Point(130, 168);
            this._databaseText.Name = "_databaseText";
            this._databaseText.Size = new System.Drawing.Size(220, 19);
            this._databaseText.TabIndex = 13;
            // 
            // _dbqLabel
            // 
            this._dbqLabel.AutoSize = true;
            this._dbqLabel.Location = new System.Drawing.Point(12, 197);
            this._dbqLabel.Name = "_dbqLabel";
            this._dbqLabel.TabIndex = 14;
            this._dbqLabel.Text = "Path(&Q)";
            // 
            // _dbqCombo
            // 
            this._dbqCombo.Location = new System.Drawing.Point(130, 194);
            this._dbqCombo.Name = "_dbqCombo";
            this._dbqCombo.Size = new System.Drawing.Size(220, 19);
            this._dbqCombo.TabIndex = 15;
            // 
            // _optionsLabel
            // 
            this._optionsLabel.AutoSize = true;
            this._optionsLabel.Location = new System.Drawing.Point(12, 223);
            this._optionsLabel.Name = "_optionsLabel";
            this._optionsLabel.TabIndex = 16;
            this._optionsLabel.Text = "Options(&O)";
            // 
            // _optionsText
            // 
            this._optionsText.Location = new System.Drawing.Point(130, 220);
            this._optionsText.Name = "_optionsText";
            this._optionsText.Size = new System.Drawing.Size(220, 19);
            this._optionsText.TabIndex = 17;
            // 
            // _okButton
            // 
            this._okButton.Location = new System.Drawing.Point(194, 250);
            this._okButton.Name = "_okButton";
            this._okButton.Size = new System.Drawing.Size(75, 23);
            this._okButton.TabIndex = 18;
            this._okButton.Text = "OK";
            this._okButton.UseVisualStyleBackColor = true;
            this._okButton.Click += new System.EventHandler(this._okButton_Click);
            // 
            // _cancelButton
            // 
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Location = new System.Drawing.Point(275, 250);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Size = new System.Drawing.Size(75, 23);
            this._cancelButton.TabIndex = 19;
            this._cancelButton.Text = "Cancel(&C)";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // ConnectDetailForm
            // 
            this.AcceptButton = this._okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.ClientSize = new System.Drawing.Size(362, 282);
            this.Controls.Add(this._settingNameLabel);
            this.Controls.Add(this._settingNameText);
            this.Controls.Add(this._connectMethodLabel);
            this.Controls.Add(this._connectMethodCombo);
            this.Controls.Add(this._driverLabel);
            this.Controls.Add(this._driverText);
            this.Controls.Add(this._dataSourceLabel);
            this.Controls.Add(this._dataSourceText);
            this.Controls.Add(this._serverLabel);
            this.Controls.Add(this._serverText);
            this.Controls.Add(this._portLabel);
            this.Controls.Add(this._portText);
            this.Controls.Add(this._databaseLabel);
            this.Controls.Add(this._databaseText);
            this.Controls.Add(this._dbqLabel);
            this.Controls.Add(this._dbqCombo);
            this.Controls.Add(this._optionsLabel);
            this.Controls.Add(this._optionsText);
            this.Controls.Add(this._okButton);
            this.Controls.Add(this._cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConnectDetailForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Connect Setting";
            this.Load += new System.EventHandler(this.ConnectDetailForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label _settingNameLabel;
        private System.Windows.Forms.TextBox _settingNameText;
        private System.Windows.Forms.Label _connectMethodLabel;
        private System.Windows.Forms.ComboBox _connectMethodCombo;
        private System.Windows.Forms.Label _driverLabel;
        private System.Windows.Forms.TextBox _driverText;
        private System.Windows.Forms.Label _dataSourceLabel;
        private System.Windows.Forms.TextBox _dataSourceText;
        private System.Windows.Forms.Label _serverLabel;
        private System.Windows.Forms.TextBox _serverText;
        private System.Windows.Forms.Label _portLabel;
        private System.Windows.Forms.TextBox _portText;
        private System.Windows.Forms.Label _databaseLabel;
        private System.Windows.Forms.TextBox _databaseText;
        private System.Windows.Forms.Label _dbqLabel;
        private System.Windows.Forms.ComboBox _dbqCombo;
        private System.Windows.Forms.Label _optionsLabel;
        private System.Windows.Forms.TextBox _optionsText;
        private System.Windows.Forms.Button _okButton;
        private System.Windows.Forms.Button _cancelButton;
    }
}
