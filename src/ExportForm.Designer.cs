namespace Oratorio
{
    partial class ExportForm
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
            this.label1 = new System.Windows.Forms.Label();
            this._folderText = new System.Windows.Forms.TextBox();
            this._browseButton = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this._filterText = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this._formatCombo = new System.Windows.Forms.ComboBox();
            this._okButton = new System.Windows.Forms.Button();
            this._cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "Folder(&D)";
            // 
            // _folderText
            // 
            this._folderText.Location = new System.Drawing.Point(12, 24);
            this._folderText.Name = "_folderText";
            this._folderText.Size = new System.Drawing.Size(300, 19);
            this._folderText.TabIndex = 1;
            // 
            // _browseButton
            // 
            this._browseButton.Location = new System.Drawing.Point(318, 22);
            this._browseButton.Name = "_browseButton";
            this._browseButton.Size = new System.Drawing.Size(30, 23);
            this._browseButton.TabIndex = 2;
            this._browseButton.Text = "...";
            this._browseButton.UseVisualStyleBackColor = true;
            this._browseButton.Click += new System.EventHandler(this._browseButton_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 52);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(48, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "Filter(&W)";
            // 
            // _filterText
            // 
            this._filterText.Location = new System.Drawing.Point(12, 67);
            this._filterText.Name = "_filterText";
            this._filterText.Size = new System.Drawing.Size(336, 19);
            this._filterText.TabIndex = 4;
            this._filterText.Text = "WHERE ";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 95);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 5;
            this.label3.Text = "Format(&F)";
            // 
            // _formatCombo
            // 
            this._formatCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._formatCombo.Items.AddRange(new object[] {
            "CSV",
            "TSV",
            "SQL"});
            this._formatCombo.Location = new System.Drawing.Point(12, 110);
            this._formatCombo.Name = "_formatCombo";
            this._formatCombo.Size = new System.Drawing.Size(121, 20);
            this._formatCombo.TabIndex = 6;
            // 
            // _okButton
            // 
            this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._okButton.Location = new System.Drawing.Point(192, 140);
            this._okButton.Name = "_okButton";
            this._okButton.Size = new System.Drawing.Size(75, 23);
            this._okButton.TabIndex = 7;
            this._okButton.Text = "OK";
            this._okButton.UseVisualStyleBackColor = true;
            // 
            // _cancelButton
            // 
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Location = new System.Drawing.Point(273, 140);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Size = new System.Drawing.Size(75, 23);
            this._cancelButton.TabIndex = 8;
            this._cancelButton.Text = "Cancel";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // ExportForm
            // 
            this.AcceptButton = this._okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.ClientSize = new System.Drawing.Size(360, 172);
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this._okButton);
            this.Controls.Add(this._formatCombo);
            this.Controls.Add(this.label3);
            this.Controls.Add(this._filterText);
            this.Controls.Add(this.label2);
            this.Controls.Add(this._browseButton);
            this.Controls.Add(this._folderText);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Export";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox _folderText;
        private System.Windows.Forms.Button _browseButton;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox _filterText;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox _formatCombo;
        private System.Windows.Forms.Button _okButton;
        private System.Windows.Forms.Button _cancelButton;
    }
}
