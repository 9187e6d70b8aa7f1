/*
 * Shows and edits the title screen's 32-entry palette, which the ROM holds as NES colour numbers.
 * On load the swatches are drawn, then the text box is filled with the bytes in groups of four,
 * four groups to a line. changingHex is set while the box is filled, so the fill is not written
 * back. Each user edit that parses is written over the start of the palette, and the swatches are
 * then redrawn from the ROM.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CSMW_Editor
{
    public partial class FrmTitleScreen : Form
    {
        /// <summary>
        /// 32 NES colour numbers: 16 background, then 16 sprite.
        /// </summary>
        const int paletteAddress = 0x530F9;

        private NesRomReader reader;
        private bool changingHex;

        public FrmTitleScreen(NesRomReader reader)
        {
            this.reader = reader;

            InitializeComponent();
        }

        private void FrmTitleScreen_Load(object sender, EventArgs e)
        {
            UpdatePalette();
            changingHex = true;
            txtPaletteHex.Text = Hex.ConvertToHexString(reader.ReadBytes(paletteAddress, 32), 4, 4);
            changingHex = false;
        }

        private void txtPaletteHex_TextChanged(object sender, EventArgs e)
        {
            if (changingHex) return;
            byte[] converted = Hex.ConvertFromHexString(txtPaletteHex.Text);
            if (converted != null)
            {
                // At most 32 bytes are taken; fewer leave the remaining colours unchanged.
                for (int i = 0; (i < converted.Length) && (i < 32); i++)
                    reader.Write8(paletteAddress + i, converted[i]);
                UpdatePalette();
            }
        }

        private void UpdatePalette()
        {
            Size sz = picPalette.Size;
            Bitmap newBmp = new Bitmap(sz.Width, sz.Height);

            // With the 256 by 32 picture box each swatch is 16 by 16: colour 17 lands at x 256 * 1
            // / 16 = 16, y 32 * 1 / 2 = 16.
            using (Graphics g = Graphics.FromImage(newBmp))
            {
                // Two rows of 16 swatches: background colours, then sprite colours.
                for (int i = 0; i < 32; i++)
                    g.FillRectangle(new SolidBrush(CharSet.NesColor(reader.Read8(paletteAddress + i))), sz.Width * (i & 15) / 16, sz.Height * (i >> 4) / 2, sz.Width / 16, sz.Height / 2);
            }

            picPalette.Image = newBmp;
        }
    }
}
