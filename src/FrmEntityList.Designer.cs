namespace CSMW_Editor
{
    partial class FrmEntityList
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.listEntities = new System.Windows.Forms.ListBox();
            this.lblEntityHex = new System.Windows.Forms.Label();
            this.txtEntityHex = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // listEntities
            // 
            this.listEntities.Font = new System.Drawing.Font("Courier New", 9F);
            this.listEntities.FormattingEnabled = true;
            this.listEntities.ItemHeight = 15;
            this.listEntities.Location = new System.Drawing.Point(12, 12);
            this.listEntities.Name = "listEntities";
            this.listEntities.Size = new System.Drawing.Size(360, 244);
            this.listEntities.TabIndex = 0;
            // 
            // lblEntityHex
            // 
            this.lblEntityHex.AutoSize = true;
            this.lblEntityHex.Location = new System.Drawing.Point(9, 263);
            this.lblEntityHex.Name = "lblEntityHex";
            this.lblEntityHex.Size = new System.Drawing.Size(56, 13);
            this.lblEntityHex.TabIndex = 1;
            this.lblEntityHex.Text = "Entity ids";
            // 
            // txtEntityHex
            // 
            this.txtEntityHex.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Bold);
            this.txtEntityHex.Location = new System.Drawing.Point(12, 279);
            this.txtEntityHex.Name = "txtEntityHex";
            this.txtEntityHex.Size = new System.Drawing.Size(360, 21);
            this.txtEntityHex.TabIndex = 2;
            this.txtEntityHex.TextChanged += new System.EventHandler(this.txtEntityHex_TextChanged);
            // 
            // FrmEntityList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 312);
            this.Controls.Add(this.txtEntityHex);
            this.Controls.Add(this.lblEntityHex);
            this.Controls.Add(this.listEntities);
            this.Name = "FrmEntityList";
            this.Text = "Entity list editor";
            this.Load += new System.EventHandler(this.FrmEntityList_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ListBox listEntities;
        private System.Windows.Forms.Label lblEntityHex;
        private System.Windows.Forms.TextBox txtEntityHex;
    }
}
