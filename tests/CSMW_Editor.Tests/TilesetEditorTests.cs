/*
 * Checks the tileset editor on a Level. Choosing a tile, a quarter, a char, a palette band and a
 * behaviour writes that tile's six property bytes. The raw data and CHR bank boxes write their
 * bytes. Copy all and Paste all carry CHR banks and all 256 tiles' properties to another stage,
 * and a section that does not parse is skipped.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CSMW_Editor.Tests
{
    public class TilesetEditorTests
    {
        static FrmTileset Open(Level level)
        {
            var form = new FrmTileset(level);
            form.Show();
            return form;
        }

        static byte[] Properties(Level level)
        {
            // Index i is tile i / 6 and property i % 6, so 1536 bytes cover 256 tiles.
            return Enumerable.Range(0, 1536).Select(i => (byte)level.GetProperty(i / 6, (Level.PropertyEnum)(i % 6))).ToArray();
        }

        [Fact]
        public void CharPaletteAndBehaviourChoicesWriteTheTileProperties()
        {
            var level = new Level(TestRom.Create(), 0);
            var form = Open(level);

            // Cell (2, 1) in a grid 16 tiles wide is tile 1 × 16 + 2 = 0x12.
            TestRom.Call(form, "picTileSelect_MouseDown", form, TestRom.Mouse(MouseButtons.Left, 2 * 16 + 3, 1 * 16 + 3));
            var part = TestRom.Get<PictureBox>(form, "picTilePartSelect");
            // The bottom right quarter puts the char in property 3; the char cell (4, 3) is 3 × 16
            // + 4 = 0x34.
            TestRom.Call(form, "picTilePartSelect_MouseDown", form, TestRom.Mouse(MouseButtons.Left, part.Width - 2, part.Height - 2));
            TestRom.Call(form, "picChrSelect_MouseDown", form, TestRom.Mouse(MouseButtons.Left, 4 * 16 + 3, 3 * 16 + 3));
            var palette = TestRom.Get<PictureBox>(form, "picPalette");
            // The third of four bands is palette 2, stored in all four 2-bit fields: 2 + 8 + 32 +
            // 128 = 170.
            TestRom.Call(form, "picPalette_MouseDown", form, TestRom.Mouse(MouseButtons.Left, 2, palette.Height * 2 / 4 + 1));
            TestRom.Get<ListBox>(form, "listBehavior").SelectedIndex = 0x21;

            Assert.Equal(new Level.Properties(0, 0, 0, 0x34, 170, 0x21).data, level.GetProperties(0x12).data);
            Assert.Equal("00 00 00 34 AA 21", TestRom.Get<TextBox>(form, "txtRawData").Text);

            // Dragged below the strip, the last band is kept.
            TestRom.Call(form, "picPalette_MouseMove", form, TestRom.Mouse(MouseButtons.Left, 2, palette.Height * 2));
            // Band 3 in all four fields is 255.
            Assert.Equal(255, level.GetProperty(0x12, Level.PropertyEnum.palette));
        }

        [Fact]
        public void RawDataAndChrBankBoxesWriteTheirBytes()
        {
            var level = new Level(TestRom.Create(), 0);
            var form = Open(level);
            // x 80 is column 5 of row 0, tile 5.
            TestRom.Call(form, "picTileSelect_MouseDown", form, TestRom.Mouse(MouseButtons.Left, 5 * 16, 0));

            TestRom.Get<TextBox>(form, "txtRawData").Text = "01 02 03 04 55 06";
            TestRom.Get<TextBox>(form, "txtChrBanksHex").Text = "0A 0B 0C 0D";

            Assert.Equal(new byte[] { 1, 2, 3, 4, 0x55, 6 }, level.GetProperties(5).data);
            Assert.Equal(new byte[] { 0x0A, 0x0B, 0x0C, 0x0D }, level.GetChrBanks());

            var properties = level.GetProperties(5);
            // The clone is a separate copy, so changing its behaviour leaves the original at 6.
            var clone = properties.Clone();
            clone.behavior = 9;
            Assert.Equal(6, properties.behavior);
        }

        [Fact]
        public void PasteAllGivesAnotherStageTheCopiedTilesetAndSkipsABadSection()
        {
            var reader = TestRom.Create();
            var source = new Level(reader, 0);
            // Distinct values in every property make any misplaced pasted byte show.
            for (int i = 0; i < 1536; i++)
                source.SetProperty(i / 6, (Level.PropertyEnum)(i % 6), i * 13);
            TestRom.Call(Open(source), "copyAllToolStripMenuItem_Click", null, EventArgs.Empty);
            string copied = Clipboard.GetText();

            var dest = new Level(reader, 5);
            var form = Open(dest);
            TestRom.Call(form, "pasteAllToolStripMenuItem_Click", null, EventArgs.Empty);

            Assert.Equal(source.GetChrBanks(), dest.GetChrBanks());
            Assert.Equal(Properties(source), Properties(dest));
            Assert.Equal(Hex.ConvertToHexString(source.GetChrBanks()), TestRom.Get<TextBox>(form, "txtChrBanksHex").Text);

            var other = new Level(reader, 9);
            byte[] banks = other.GetChrBanks();
            // An odd digit count spoils only the CHR bank line, so stage 9 keeps its banks but
            // still takes the properties.
            Clipboard.SetText(copied.Replace(Hex.ConvertToHexString(source.GetChrBanks()), "00 1"));
            TestRom.Call(Open(other), "pasteAllToolStripMenuItem_Click", null, EventArgs.Empty);

            Assert.Equal(banks, other.GetChrBanks());
            Assert.Equal(Properties(source), Properties(other));
        }
    }
}
