namespace Oratorio
{
    partial class FindTextForm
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
            this._targetText = new System.Windows.Forms.TextBox();
            this._senseCaseCheck = new System.Windows.Forms.CheckBox();
            this._findButton = new System.Windows.Forms.Button();
            this._cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(70, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "Find what(&N)";
            // 
            // _targetText
            // 
            this._targetText.Location = new System.Drawing.Point(12, 24);
            this._targetText.Name = "_targetText";
            this._targetText.Size = new System.Drawing.Size(238, 19);
            this._targetText.TabIndex = 1;
            // 
            // _senseCaseCheck
            // 
            this._senseCaseCheck.AutoSize = true;
            this._senseCaseCheck.Location = new System.Drawing.Point(12, 52);
            this._senseCaseCheck.Name = "_senseCaseCheck";
            this._senseCaseCheck.Size = new System.Drawing.Size(100, 16);
            this._senseCaseCheck.TabIndex = 2;
            this._senseCaseCheck.Text = "Match case(&C)";
            this._senseCaseCheck.UseVisualStyleBackColor = true;
            // 
            // _findButton
            // 
            this._findButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._findButton.Location = new System.Drawing.Point(94, 78);
            this._findButton.Name = "_findButton";
            this._findButton.Size = new System.Drawing.Size(75, 23);
            this._findButton.TabIndex = 3;
            this._findButton.Text = "Find Next(&F)";
            this._findButton.UseVisualStyleBackColor = true;
            // 
            // _cancelButton
            // 
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Location = new System.Drawing.Point(175, 78);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Size = new System.Drawing.Size(75, 23);
            this._cancelButton.TabIndex = 4;
            this._cancelButton.Text = "Cancel";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // FindTextForm
            // 
            this.AcceptButton = this._findButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.ClientSize = new System.Drawing.Size(262, 110);
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this._findButton);
            this.Controls.Add(this._senseCaseCheck);
            this.Controls.Add(this._targetText);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "FindTextForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Find";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox _targetText;
        private System.Windows.Forms.CheckBox _senseCaseCheck;
        private System.Windows.Forms.Button _findButton;
        private System.Windows.Forms.Button _cancelButton;
    }
}
