/*
 * A tile-set editor window for one Level: it shows the level's 256 tiles, the char sheet they are
 * built from, and a four-band palette strip, and writes the user's changes straight back through
 * Level.SetProperty, SetProperties and SetChrBank. Clicks and drags on the sheets pick a tile, one
 * of its four quarters, a char for that quarter, or a palette band. The hex boxes and the
 * behaviour list edit the same tile properties as text. Every change funnels through UpdateSheets
 * and ChangeTile, which redraw the sheets and resync the highlights, the list and the raw hex. Two
 * flags stop the handlers from feeding programmatic updates back into the level.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;

namespace CSMW_Editor
{
    public partial class FrmTileset : Form
    {
        /// <summary>
        /// The level being edited; all tile, palette and bank data is read and written through it
        /// rather than copied here.
        /// </summary>
        private Level level;

        /// <summary>
        /// Set while ChangeTile selects the tile's behaviour in the list, so
        /// listBehavior_SelectedIndexChanged does not write that value back.
        /// </summary>
        private bool changingGui;
        /// <summary>
        /// Set while code, not the user, is changing a hex box or applying one, so the TextChanged
        /// handlers and UpdateHex do not re-enter each other.
        /// </summary>
        private bool changingHex;

        /// <summary>
        /// Tile being edited, 0..255: bits 0..3 are its column and bits 4..7 its row on the 16 by
        /// 16 tile sheet.
        /// </summary>
        private int tileIndex;
        /// <summary>
        /// Quarter of the tile being edited, 0..3: bit 0 picks the right half and bit 1 the lower
        /// half.
        /// </summary>
        private int partIndex;
        private int palette;
        
        /// <summary>
        /// The level arrives as an object and is cast here, so anything other than a Level throws
        /// InvalidCastException before the form is built.
        /// </summary>
        public FrmTileset(object level)
        {
            this.level = (Level)level;

            InitializeComponent();
        }

        private void FrmTileset_Load(object sender, EventArgs e)
        {
            Text += ": " + Level.GetLevelName(level.levelIndex);

            // Exactly 256 entries, so a list index equals the behaviour value and ChangeTile can
            // set SelectedIndex straight from the property.
            for (int i = 0; i < 0x100; i++)
                listBehavior.Items.Add(i.ToString("x2") + " - " + TileBehavior.GetBehaviorDescription(level.reader, i));

            picTileSelect.Image = level.charset.previousBitmap;

            // One red 16 by 16 frame serves as the marker on both sheets.
            Bitmap selectMarker = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(selectMarker))
                g.DrawRectangle(new Pen(Brushes.Red, 2), new Rectangle(0, 0, 16, 16));

            picTileSelected.Image = selectMarker;
            picTileSelected.BackColor = Color.Transparent;
            // Parenting the marker to the sheet lets its transparent back show the sheet and makes
            // Location sheet-relative, which the highlight methods rely on.
            picTileSelected.Parent = picTileSelect;
            picTileSelected.Location = new Point();

            picChrSelected.Image = selectMarker;
            picChrSelected.BackColor = Color.Transparent;
            picChrSelected.Parent = picChrSelect;
            picChrSelected.Location = new Point();

            // Blank canvas the size of the control; ChangeTile paints the zoomed tile into it on
            // each change.
            picTilePartSelect.Image = new Bitmap(picTilePartSelect.Width, picTilePartSelect.Height);

            UpdatePalette();
            UpdateSheets(true, true);
            UpdateChrHex();
            // Runs last, once the sheets exist, because ChangeTile draws from the tile sheet.
            ChangeTile(GlobalOptions.tileSelect[0], 0);
        }

        private void picTileSelect_MouseDown(object sender, MouseEventArgs e)
        {
            // Each cell is 16 pixels, so masking keeps the cell: X=37, Y=50 gives 2 + 48 = 0x32,
            // row 3 column 2. Drags past the edge wrap, since only those bits survive.
            tileIndex = (byte)((e.X & 0xF0) / 16 + (e.Y & 0xF0));
            ChangeTile(tileIndex);
            HighlightSelectedTiles();
            HighlightSelectedChr();

            // Selecting the raw hex lets typing replace the new tile's bytes at once.
            txtRawData.SelectAll();
            txtRawData.Focus();
        }

        private void HighlightSelectedTiles()
        {
            picTileSelected.Location = new Point((tileIndex & 0xF) * 16, (tileIndex & 0xF0));
        }

        private void picTileSelect_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.None)
                picTileSelect_MouseDown(sender, e);
        }
        
        private void picTileSelect_MouseUp(object sender, MouseEventArgs e)
        {
            // The char sheet is redrawn in the tile's own palette only when the button is
            // released, not on every drag step.
            palette = level.GetProperty(tileIndex, Level.PropertyEnum.palette);

            UpdateSheets(true, false);
        }

        private void picTilePartSelect_MouseDown(object sender, MouseEventArgs e)
        {
            // Right half sets bit 0 and lower half bit 1: X=40, Y=10 on a 64-pixel box gives part
            // 1, top right. The exact centre counts as left or top.
            ChangeTilePart((e.X * 2 > picTilePartSelect.Width ? 1 : 0) | (e.Y * 2 > picTilePartSelect.Height ? 2 : 0));
        }

        private void picTilePartSelect_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.None)
                picTilePartSelect_MouseDown(sender, e);        
        }

        private void picChrSelect_MouseDown(object sender, MouseEventArgs e)
        {
            int chr = (byte)((e.X & 0xF0) / 16 + (e.Y & 0xF0));
            // The quarter number doubles as the property number of that quarter's char.
            level.SetProperty(tileIndex, (Level.PropertyEnum)partIndex, chr);

            UpdateSheets(true, true);
        }

        private void HighlightSelectedChr()
        {
            int chr = level.GetProperty(tileIndex, (Level.PropertyEnum) partIndex);
            // chr & 0xF0 is already the row times 16: char 0x4A puts the marker at (160, 64).
            picChrSelected.Location = new Point((chr & 0xF) * 16, chr & 0xF0);
        }

        private void picChrSelect_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.None)
                picChrSelect_MouseDown(sender, e);
        }

        private void listBehavior_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (changingGui) return;
            level.SetProperty(tileIndex, Level.PropertyEnum.behavior, listBehavior.SelectedIndex);
            ChangeTile();
        }

        private void picPalette_MouseDown(object sender, MouseEventArgs e)
        {
            // The palette strip has four equal bands, so Y scaled by 4 over the height picks 0..3.
            // A drag above or below the strip keeps the nearest band.
            palette = Math.Max(0, Math.Min(3, (e.Y * 4) / picPalette.Height));
            // Times 85 repeats the band in every bit pair; 2 becomes 170, binary 10101010, whose
            // low two bits give back 2 in HighlightSelectedPalette.
            level.SetProperty(tileIndex, Level.PropertyEnum.palette, palette * 85);
            UpdateSheets(true, true);
        }

        private void HighlightSelectedPalette()
        {
            Point pt = lblPaletteChoice.Location;
            // The label moves to the top of the band: property 170 gives 2 * 64 / 4 + 291 = 323.
            pt.Y = (level.GetProperty(tileIndex, Level.PropertyEnum.palette) & 3) * picPalette.Height / 4 + picPalette.Location.Y;
            lblPaletteChoice.Location = pt;
        }

        private void picPalette_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.None)
                picPalette_MouseDown(sender, e);
        }

        private void txtRawData_TextChanged(object sender, EventArgs e)
        {
            if (changingHex) return;
            // A null result means the text does not parse yet; the level stays unchanged until it
            // does.
            byte[] converted = Hex.ConvertFromHexString(txtRawData.Text);
            if (converted != null)
            {
                // Keeps UpdateHex, reached through UpdateSheets, from rewriting the box while the
                // user types in it.
                changingHex = true;
                level.SetProperties(tileIndex, new Level.Properties(converted));
                UpdateSheets(false, true);
                changingHex = false;
            }
        }

        private void txtChrBanksHex_TextChanged(object sender, EventArgs e)
        {
            if (changingHex) return;
            byte[] converted = Hex.ConvertFromHexString(txtChrBanksHex.Text);
            if (converted != null)
            {
                changingHex = true;
                // Only the first four bytes are used; a shorter entry sets only the banks it
                // gives.
                for (int i = 0; (i < converted.Length) && (i < 4); i++)
                    level.SetChrBank(i, converted[i]);

                // The char set is rebuilt from the new banks before both sheets are redrawn from
                // it.
                level.RefreshCharSet();
                UpdateSheets(true, true);

                changingHex = false;
            }
        }

        private void UpdateChrHex()
        {
            changingHex = true;
            txtChrBanksHex.Text = Hex.ConvertToHexString(level.GetChrBanks());

            // The bank box is disabled for level index -1.
            if (level.levelIndex == -1)
                txtChrBanksHex.Enabled = false;

            changingHex = false;
        }

        private void copyAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("/ Chr banks /");
            sb.AppendLine(Hex.ConvertToHexString(level.GetChrBanks()));
            sb.AppendLine();
            // 256 tiles of six property bytes, 1536 in all, in the same order Paste all reads
            // back.
            byte[] data = new byte[1536];
            int x = 0;
            for (int i = 0; i < 0x100; i++)
                for (int j = 0; j < 6; j++)
                    data[x++] = (byte)level.GetProperty(i, (Level.PropertyEnum)j);

            sb.AppendLine("/ Tile set /");
            sb.AppendLine(Hex.ConvertToHexString(data, 6, 16));

            Clipboard.Clear();
            Clipboard.SetText(sb.ToString());
        }

        private void pasteAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string[] split = Clipboard.GetText().Split('/');
            StringBuilder sb = new StringBuilder();

            // Splitting the copied text gives: text before the first slash, " Chr banks ", its
            // hex, " Tile set ", its hex. So odd slots hold titles and the next slot the data, and
            // the loop stops when no data slot follows.
            for (int i = 0; i < split.Length; i+= 2)
            {
                // Each section is a title between slashes, then its hex text.
                if (i + 2 >= split.Length)
                    break;
                string title = split[i + 1].Trim();
                byte[] converted = Hex.ConvertFromHexString(split[i + 2]);
                // A section that does not parse is skipped, as the hex boxes skip bad text.
                if (converted == null)
                    continue;

                // The world map's bank numbers can be viewed but not edited, as in UpdateChrHex.
                if (title == "Chr banks" && level.levelIndex != -1)
                {
                    for (int j = 0; (j < converted.Length) && (j < 4); j++)
                        level.SetChrBank(j, converted[j]);
                    level.RefreshCharSet();
                }
                else if (title == "Tile set")
                {
                    // Six bytes a tile, in the order Copy all writes them.
                    for (int j = 0; (j < converted.Length) && (j < 1536); j++)
                        level.SetProperty(j / 6, (Level.PropertyEnum)(j % 6), converted[j]);
                }
            }

            // Both sheets are redrawn and the bank box rewritten, so the window shows what was
            // actually applied.
            UpdateSheets(true, true);
            UpdateChrHex();
        }

        private void ChangeTile()
        {
            ChangeTile(tileIndex, partIndex);
        }

        private void ChangeTile(int tile)
        {
            ChangeTile(tile, partIndex);
        }

        private void ChangeTilePart(int part)
        {
            ChangeTile(tileIndex, part);
        }
        
        private void ChangeTile(int tile, int part)
        {
            // Tile wraps to 0..255 and part to 0..3 so callers can pass raw values.
            tileIndex = (byte)tile; 
            partIndex = part & 3;

            UpdateHex();

            using (Graphics g = Graphics.FromImage(picTilePartSelect.Image))
            {
                g.InterpolationMode = InterpolationMode.NearestNeighbor;
                // The source rectangle starts half a pixel early, so with nearest-neighbour
                // scaling the first row and column of the zoomed tile come out as wide as the
                // rest.
                g.DrawImage(level.charset.previousBitmap,
                    new RectangleF(0, 0, picTilePartSelect.Width, picTilePartSelect.Height),
                    new RectangleF((tileIndex & 0xF) * 16 - 0.5f, (tileIndex & 0xF0) - 0.5f, 16, 16), GraphicsUnit.Pixel);

                Size sz = picTilePartSelect.Size;
                using (Pen pen = new Pen(Brushes.Red, 3))
                    g.DrawRectangle(pen, new Rectangle(partIndex == 1 || partIndex == 3 ? sz.Width / 2 : 0, partIndex == 2 || partIndex == 3 ? sz.Height / 2 : 0, sz.Width / 2, sz.Height / 2));

                // Drawing into the Image does not repaint the control, so it is refreshed by hand.
                picTilePartSelect.Refresh();
            }

            HighlightSelectedChr();
            HighlightSelectedPalette();

            changingGui = true;
            listBehavior.SelectedIndex = level.GetProperty(tileIndex, Level.PropertyEnum.behavior);
            changingGui = false;
        }

        private void ChangePalette(int palette)
        {
            this.palette = (palette & 3) * 85;
            UpdateSheets(true, false);
        }
        
        private void UpdateSheets(bool updateCharset, bool updateTileset)
        {
            if (updateCharset)
            {
                // The 128 by 128 char sheet of 16 by 16 chars is drawn at twice size, so each char
                // takes a 16-pixel cell and the hit test used for tiles works for chars too.
                Bitmap chrImg = level.charset.RenderChars(palette);
                Bitmap newBmp = new Bitmap(256, 256);
                using (Graphics g = Graphics.FromImage(newBmp))
                {
                    g.InterpolationMode = InterpolationMode.NearestNeighbor;
                    g.DrawImage(chrImg, new RectangleF(-0.5f, -0.5f, 256, 256), new RectangleF(0, 0, 128, 128), GraphicsUnit.Pixel);
                }
                // The old char sheet is this window's own; the tile sheet below is the charset's.
                Image oldBmp = picChrSelect.Image;
                picChrSelect.Image = newBmp;
                oldBmp?.Dispose();
            }

            if (updateTileset)
            {
                picTileSelect.Image = level.charset.Render();
                // Re-runs ChangeTile so the zoomed tile, highlights and behaviour follow the new
                // render.
                ChangeTile();
            }
        }

        private void UpdatePalette()
        {
            Size sz = picPalette.Size;
            Bitmap newBmp = new Bitmap(sz.Width, sz.Height);

            using (Graphics g = Graphics.FromImage(newBmp))
            {
                Color[] selPalette = level.charset.palettes;

                int palIndex = 0;
                // Row y holds the four colours of palette band y, matching the bands
                // picPalette_MouseDown reads; the charset needs at least 16 colours.
                for (int y = 0; y < 4; y++)
                    for (int x = 0; x < 4; x++)
                        g.FillRectangle(new SolidBrush(selPalette[palIndex++]), sz.Width * x / 4, sz.Height * y / 4, sz.Width / 4, sz.Height / 4);
            }

            picPalette.Image = newBmp;
        }

        private void UpdateHex()
        {
            // Skipped while a hex box is being applied, so the text the user is typing is not
            // overwritten.
            if (changingHex) return;
            changingGui = true;
            txtRawData.Text = Hex.ConvertToHexString(level.GetProperties(tileIndex).data);
            changingGui = false;
        }
    }
}
