namespace CSMW_Editor
{
    partial class FrmTitleScreen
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
            this.picPalette = new System.Windows.Forms.PictureBox();
            this.lblPaletteHex = new System.Windows.Forms.Label();
            this.txtPaletteHex = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.picPalette)).BeginInit();
            this.SuspendLayout();
            // 
            // picPalette
            // 
            this.picPalette.Location = new System.Drawing.Point(12, 12);
            this.picPalette.Name = "picPalette";
            this.picPalette.Size = new System.Drawing.Size(256, 32);
            this.picPalette.TabIndex = 0;
            this.picPalette.TabStop = false;
            // 
            // lblPaletteHex
            // 
            this.lblPaletteHex.AutoSize = true;
            this.lblPaletteHex.Location = new System.Drawing.Point(9, 51);
            this.lblPaletteHex.Name = "lblPaletteHex";
            this.lblPaletteHex.Size = new System.Drawing.Size(185, 13);
            this.lblPaletteHex.TabIndex = 1;
            this.lblPaletteHex.Text = "Palette (background, then sprites)";
            // 
            // txtPaletteHex
            // 
            this.txtPaletteHex.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Bold);
            this.txtPaletteHex.Location = new System.Drawing.Point(12, 67);
            this.txtPaletteHex.Multiline = true;
            this.txtPaletteHex.Name = "txtPaletteHex";
            this.txtPaletteHex.Size = new System.Drawing.Size(400, 40);
            this.txtPaletteHex.TabIndex = 2;
            this.txtPaletteHex.TextChanged += new System.EventHandler(this.txtPaletteHex_TextChanged);
            // 
            // FrmTitleScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(424, 119);
            this.Controls.Add(this.txtPaletteHex);
            this.Controls.Add(this.lblPaletteHex);
            this.Controls.Add(this.picPalette);
            this.Name = "FrmTitleScreen";
            this.Text = "Title screen";
            this.Load += new System.EventHandler(this.FrmTitleScreen_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picPalette)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.PictureBox picPalette;
        private System.Windows.Forms.Label lblPaletteHex;
        private System.Windows.Forms.TextBox txtPaletteHex;
    }
}
