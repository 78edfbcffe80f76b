namespace Oratorio
{
    partial class FindColumnForm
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
            this._columnNameText = new System.Windows.Forms.TextBox();
            this._columnList = new System.Windows.Forms.ListBox();
            this._okButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _columnNameText
            // 
            this._columnNameText.Location = new System.Drawing.Point(12, 24);
            this._columnNameText.Name = "_columnNameText";
            this._columnNameText.Size = new System.Drawing.Size(238, 19);
            this._columnNameText.TabIndex = 0;
            this._columnNameText.TextChanged += new System.EventHandler(this._columnNameText_TextChanged);
            this._columnNameText.KeyDown += new System.Windows.Forms.KeyEventHandler(this._columnNameText_KeyDown);
            // 
            // _columnList
            // 
            this._columnList.FormattingEnabled = true;
            this._columnList.ItemHeight = 12;
            this._columnList.Location = new System.Drawing.Point(13, 71);
            this._columnList.Name = "_columnList";
            this._columnList.Size = new System.Drawing.Size(237, 100);
            this._columnList.TabIndex = 1;
            this._columnList.DoubleClick += new System.EventHandler(this._columnList_DoubleClick);
            this._columnList.SelectedIndexChanged += new System.EventHandler(this._columnList_SelectedIndexChanged);
            // 
            // _okButton
            // 
            this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._okButton.Location = new System.Drawing.Point(175, 177);
            this._okButton.Name = "_okButton";
            this._okButton.Size = new System.Drawing.Size(75, 23);
            this._okButton.TabIndex = 2;
            this._okButton.Text = "OK";
            this._okButton.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(90, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "Column name(&C)";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 50);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "Column list(&L)";
            // 
            // FindColumnForm
            // 
            this.AcceptButton = this._okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(262, 206);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._okButton);
            this.Controls.Add(this._columnList);
            this.Controls.Add(this._columnNameText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "FindColumnForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Find column";
            this.Load += new System.EventHandler(this.FindColumnForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox _columnNameText;
        private System.Windows.Forms.ListBox _columnList;
        private System.Windows.Forms.Button _okButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
    }
}
