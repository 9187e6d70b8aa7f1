namespace CSMW_Editor
{
    partial class FrmTileset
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
            this.picTileSelect = new System.Windows.Forms.PictureBox();
            this.picChrSelect = new System.Windows.Forms.PictureBox();
            this.picTilePartSelect = new System.Windows.Forms.PictureBox();
            this.listBehavior = new System.Windows.Forms.ListBox();
            this.lblBehavior = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblRawData = new System.Windows.Forms.Label();
            this.txtRawData = new System.Windows.Forms.TextBox();
            this.picTileSelected = new System.Windows.Forms.PictureBox();
            this.picChrSelected = new System.Windows.Forms.PictureBox();
            this.picPalette = new System.Windows.Forms.PictureBox();
            this.lblPaletteChoice = new System.Windows.Forms.Label();
            this.txtChrBanksHex = new System.Windows.Forms.TextBox();
            this.lblChrBanksHex = new System.Windows.Forms.Label();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.picTileSelect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picChrSelect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTilePartSelect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTileSelected)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picChrSelected)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPalette)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // picTileSelect
            // 
            this.picTileSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.picTileSelect.Location = new System.Drawing.Point(236, 27);
            this.picTileSelect.Name = "picTileSelect";
            this.picTileSelect.Size = new System.Drawing.Size(256, 256);
            this.picTileSelect.TabIndex = 1;
            this.picTileSelect.TabStop = false;
            this.picTileSelect.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picTileSelect_MouseDown);
            this.picTileSelect.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picTileSelect_MouseMove);
            this.picTileSelect.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picTileSelect_MouseUp);
            // 
            // picChrSelect
            // 
            this.picChrSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.picChrSelect.Location = new System.Drawing.Point(498, 27);
            this.picChrSelect.Name = "picChrSelect";
            this.picChrSelect.Size = new System.Drawing.Size(256, 256);
            this.picChrSelect.TabIndex = 2;
            this.picChrSelect.TabStop = false;
            this.picChrSelect.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picChrSelect_MouseDown);
            this.picChrSelect.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picChrSelect_MouseMove);
            // 
            // picTilePartSelect
            // 
            this.picTilePartSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.picTilePartSelect.Location = new System.Drawing.Point(370, 289);
            this.picTilePartSelect.Name = "picTilePartSelect";
            this.picTilePartSelect.Size = new System.Drawing.Size(64, 64);
            this.picTilePartSelect.TabIndex = 3;
            this.picTilePartSelect.TabStop = false;
            this.picTilePartSelect.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picTilePartSelect_MouseDown);
            this.picTilePartSelect.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picTilePartSelect_MouseMove);
            // 
            // listBehavior
            // 
            this.listBehavior.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.listBehavior.FormattingEnabled = true;
            this.listBehavior.Location = new System.Drawing.Point(12, 45);
            this.listBehavior.Name = "listBehavior";
            this.listBehavior.Size = new System.Drawing.Size(208, 238);
            this.listBehavior.TabIndex = 4;
            this.listBehavior.SelectedIndexChanged += new System.EventHandler(this.listBehavior_SelectedIndexChanged);
            // 
            // lblBehavior
            // 
            this.lblBehavior.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblBehavior.AutoSize = true;
            this.lblBehavior.Location = new System.Drawing.Point(12, 29);
            this.lblBehavior.Name = "lblBehavior";
            this.lblBehavior.Size = new System.Drawing.Size(68, 13);
            this.lblBehavior.TabIndex = 5;
            this.lblBehavior.Text = "Tile behavior";
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(440, 289);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(128, 64);
            this.label1.TabIndex = 6;
            this.label1.Text = "▲ Tile select\r\n  Char select ▲\r\n◄ Tile selected\r\n      Palette ►";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 342);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(277, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "Tile (16x16) is made of 4 chars (8x8) and 1 palette choice";
            // 
            // lblRawData
            // 
            this.lblRawData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblRawData.AutoSize = true;
            this.lblRawData.Location = new System.Drawing.Point(12, 291);
            this.lblRawData.Name = "lblRawData";
            this.lblRawData.Size = new System.Drawing.Size(53, 13);
            this.lblRawData.TabIndex = 8;
            this.lblRawData.Text = "Raw data";
            // 
            // txtRawData
            // 
            this.txtRawData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtRawData.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtRawData.Location = new System.Drawing.Point(12, 307);
            this.txtRawData.Name = "txtRawData";
            this.txtRawData.Size = new System.Drawing.Size(138, 21);
            this.txtRawData.TabIndex = 9;
            this.txtRawData.Text = "00 11 22 33 44 55";
            this.txtRawData.TextChanged += new System.EventHandler(this.txtRawData_TextChanged);
            // 
            // picTileSelected
            // 
            this.picTileSelected.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.picTileSelected.Location = new System.Drawing.Point(236, 27);
            this.picTileSelected.Name = "picTileSelected";
            this.picTileSelected.Size = new System.Drawing.Size(16, 16);
            this.picTileSelected.TabIndex = 10;
            this.picTileSelected.TabStop = false;
            // 
            // picChrSelected
            // 
            this.picChrSelected.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.picChrSelected.Location = new System.Drawing.Point(498, 27);
            this.picChrSelected.Name = "picChrSelected";
            this.picChrSelected.Size = new System.Drawing.Size(16, 16);
            this.picChrSelected.TabIndex = 12;
            this.picChrSelected.TabStop = false;
            // 
            // picPalette
            // 
            this.picPalette.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.picPalette.Location = new System.Drawing.Point(574, 291);
            this.picPalette.Name = "picPalette";
            this.picPalette.Size = new System.Drawing.Size(64, 64);
            this.picPalette.TabIndex = 13;
            this.picPalette.TabStop = false;
            this.picPalette.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picPalette_MouseDown);
            this.picPalette.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picPalette_MouseMove);
            // 
            // lblPaletteChoice
            // 
            this.lblPaletteChoice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblPaletteChoice.AutoSize = true;
            this.lblPaletteChoice.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblPaletteChoice.Location = new System.Drawing.Point(644, 291);
            this.lblPaletteChoice.Name = "lblPaletteChoice";
            this.lblPaletteChoice.Size = new System.Drawing.Size(88, 16);
            this.lblPaletteChoice.TabIndex = 14;
            this.lblPaletteChoice.Text = "◄ Selected";
            // 
            // txtChrBanksHex
            // 
            this.txtChrBanksHex.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtChrBanksHex.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Bold);
            this.txtChrBanksHex.Location = new System.Drawing.Point(236, 308);
            this.txtChrBanksHex.Name = "txtChrBanksHex";
            this.txtChrBanksHex.Size = new System.Drawing.Size(101, 21);
            this.txtChrBanksHex.TabIndex = 15;
            this.txtChrBanksHex.Text = "00 11 22 33";
            this.txtChrBanksHex.TextChanged += new System.EventHandler(this.txtChrBanksHex_TextChanged);
            // 
            // lblChrBanksHex
            // 
            this.lblChrBanksHex.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblChrBanksHex.AutoSize = true;
            this.lblChrBanksHex.Location = new System.Drawing.Point(233, 294);
            this.lblChrBanksHex.Name = "lblChrBanksHex";
            this.lblChrBanksHex.Size = new System.Drawing.Size(55, 13);
            this.lblChrBanksHex.TabIndex = 16;
            this.lblChrBanksHex.Text = "Chr banks";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(766, 24);
            this.menuStrip1.TabIndex = 17;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyAllToolStripMenuItem,
            this.pasteAllToolStripMenuItem});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(39, 20);
            this.editToolStripMenuItem.Text = "Edit";
            // 
            // copyAllToolStripMenuItem
            // 
            this.copyAllToolStripMenuItem.Name = "copyAllToolStripMenuItem";
            this.copyAllToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.copyAllToolStripMenuItem.Text = "Copy all...";
            this.copyAllToolStripMenuItem.Click += new System.EventHandler(this.copyAllToolStripMenuItem_Click);
            // 
            // pasteAllToolStripMenuItem
            // 
            this.pasteAllToolStripMenuItem.Name = "pasteAllToolStripMenuItem";
            this.pasteAllToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.pasteAllToolStripMenuItem.Text = "Paste all...";
            this.pasteAllToolStripMenuItem.Click += new System.EventHandler(this.pasteAllToolStripMenuItem_Click);
            // 
            // FrmTileset
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(766, 371);
            this.Controls.Add(this.lblChrBanksHex);
            this.Controls.Add(this.txtChrBanksHex);
            this.Controls.Add(this.lblPaletteChoice);
            this.Controls.Add(this.picPalette);
            this.Controls.Add(this.picChrSelected);
            this.Controls.Add(this.picTileSelected);
            this.Controls.Add(this.txtRawData);
            this.Controls.Add(this.lblRawData);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblBehavior);
            this.Controls.Add(this.listBehavior);
            this.Controls.Add(this.picTilePartSelect);
            this.Controls.Add(this.picChrSelect);
            this.Controls.Add(this.picTileSelect);
            this.Controls.Add(this.menuStrip1);
            this.Name = "FrmTileset";
            this.Text = "Tileset editor";
            this.Load += new System.EventHandler(this.FrmTileset_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picTileSelect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picChrSelect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTilePartSelect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTileSelected)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picChrSelected)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPalette)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox picTileSelect;
        private System.Windows.Forms.PictureBox picChrSelect;
        private System.Windows.Forms.PictureBox picTilePartSelect;
        private System.Windows.Forms.ListBox listBehavior;
        private System.Windows.Forms.Label lblBehavior;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblRawData;
        private System.Windows.Forms.TextBox txtRawData;
        private System.Windows.Forms.PictureBox picTileSelected;
        private System.Windows.Forms.PictureBox picChrSelected;
        private System.Windows.Forms.PictureBox picPalette;
        private System.Windows.Forms.Label lblPaletteChoice;
        private System.Windows.Forms.TextBox txtChrBanksHex;
        private System.Windows.Forms.Label lblChrBanksHex;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteAllToolStripMenuItem;
    }
}
