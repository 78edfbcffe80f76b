namespace Oratorio
{
	partial class ImportGridForm
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ToolStripContainer toolStripContainer1;
		private System.Windows.Forms.DataGridView _dataGridView;
		private System.Windows.Forms.ToolStrip _toolStrip;
		private System.Windows.Forms.ToolStripButton _importButton;
		private System.Windows.Forms.ToolStripComboBox _targetTableCombo;
		
		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportGridForm));
			this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
			this._dataGridView = new System.Windows.Forms.DataGridView();
			this._toolStrip = new System.Windows.Forms.ToolStrip();
			this._importButton = new System.Windows.Forms.ToolStripButton();
			this._targetTableCombo = new System.Windows.Forms.ToolStripComboBox();
			this.toolStripContainer1.ContentPanel.SuspendLayout();
			this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
			this.toolStripContainer1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._dataGridView)).BeginInit();
			this._toolStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStripContainer1
			// 
			this.toolStripContainer1.BottomToolStripPanelVisible = false;
			// 
			// toolStripContainer1.ContentPanel
			// 
			this.toolStripContainer1.ContentPanel.Controls.Add(this._dataGridView);
			this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(405, 162);
			this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.toolStripContainer1.LeftToolStripPanelVisible = false;
			this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
			this.toolStripContainer1.Name = "toolStripContainer1";
			this.toolStripContainer1.RightToolStripPanelVisible = false;
			this.toolStripContainer1.Size = new System.Drawing.Size(405, 187);
			this.toolStripContainer1.TabIndex = 0;
			this.toolStripContainer1.Text = "toolStripContainer1";
			// 
			// toolStripContainer1.TopToolStripPanel
			// 
			this.toolStripContainer1.TopToolStripPanel.Controls.Add(this._toolStrip);
			// 
			// _dataGridView
			// 
			this._dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this._dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
			this._dataGridView.Location = new System.Drawing.Point(0, 0);
			this._dataGridView.Name = "_dataGridView";
			this._dataGridView.RowTemplate.Height = 21;
			this._dataGridView.Size = new System.Drawing.Size(405, 162);
			this._dataGridView.TabIndex = 0;
			// 
			// _toolStrip
			// 
			this._toolStrip.Dock = System.Windows.Forms.DockStyle.None;
			this._toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this._importButton,
									this._targetTableCombo});
			this._toolStrip.Location = new System.Drawing.Point(3, 0);
			this._toolStrip.Name = "_toolStrip";
			this._toolStrip.Size = new System.Drawing.Size(218, 25);
			this._toolStrip.TabIndex = 0;
			// 
			// _importButton
			// 
			this._importButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this._importButton.Image = ((System.Drawing.Image)(resources.GetObject("_importButton.Image")));
			this._importButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._importButton.Name = "_importButton";
			this._importButton.Size = new System.Drawing.Size(52, 22);
			this._importButton.Text = "Import(&I)";
			this._importButton.Click += new System.EventHandler(this._importButton_Click);
			// 
			// _targetTableCombo
			// 
			this._targetTableCombo.Name = "_targetTableCombo";
			this._targetTableCombo.Size = new System.Drawing.Size(121, 25);
			// 
			// ImportGridForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(405, 187);
			this.Controls.Add(this.toolStripContainer1);
			this.Name = "ImportGridForm";
			this.Text = "ImportGridForm";
			this.Load += new System.EventHandler(this.ImportGridForm_Load);
			this.toolStripContainer1.ContentPanel.ResumeLayout(false);
			this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
			this.toolStripContainer1.TopToolStripPanel.PerformLayout();
			this.toolStripContainer1.ResumeLayout(false);
			this.toolStripContainer1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._dataGridView)).EndInit();
			this._toolStrip.ResumeLayout(false);
			this._toolStrip.PerformLayout();
			this.ResumeLayout(false);
		}
		
		#endregion
	}
}
