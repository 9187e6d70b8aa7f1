namespace CSMW_Editor
{
    partial class FrmMusicSelect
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
            this.listMusic = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // listMusic
            // 
            this.listMusic.FormattingEnabled = true;
            this.listMusic.Location = new System.Drawing.Point(12, 12);
            this.listMusic.Name = "listMusic";
            this.listMusic.Size = new System.Drawing.Size(200, 199);
            this.listMusic.TabIndex = 0;
            this.listMusic.SelectedIndexChanged += new System.EventHandler(this.listMusic_SelectedIndexChanged);
            // 
            // FrmMusicSelect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(224, 223);
            this.Controls.Add(this.listMusic);
            this.Name = "FrmMusicSelect";
            this.Text = "Music select";
            this.Load += new System.EventHandler(this.FrmMusicSelect_Load);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ListBox listMusic;
    }
}
