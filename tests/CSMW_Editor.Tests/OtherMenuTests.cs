/*
 * Checks three smaller windows on a TestRom image: the entity list hex box, the music picker and
 * the title screen palette. A valid edit writes only its own bytes, while text that fails to
 * parse, or a choice on the world map, writes nothing.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CSMW_Editor.Tests
{
    public class OtherMenuTests
    {
        [Fact]
        public void EntityListHexWritesTheStagesIdsAndBadTextWritesNothing()
        {
            var level = new Level(TestRom.Create(), 5);
            var form = new FrmEntityList(level);
            form.Show();
            var text = TestRom.Get<TextBox>(form, "txtEntityHex");
            // Stages 4 and 5 share one list pointer (4 >> 2 = 5 >> 2 = 1), 16 bytes a stage, so
            // stage 4's first id staying 0 shows the write kept to stage 5.
            byte[] ids = Enumerable.Range(0x90, 16).Select(i => (byte)i).ToArray();

            text.Text = Hex.ConvertToHexString(ids);
            Assert.Equal(ids, level.GetEntityIndexes());
            Assert.Equal(0, new Level(level.reader, 4).GetEntityIndex(0));
            Assert.Equal("0: 90 - Fuzzy", TestRom.Get<ListBox>(form, "listEntities").Items[0]);

            // Three digits, an odd count, so the ids stay as they were.
            text.Text = "94 9";
            Assert.Equal(ids, level.GetEntityIndexes());
            Assert.Equal("Entity list editor: 2-2", form.Text);
        }

        [Fact]
        public void MusicChoiceWritesBothTablesOfThisStageOnly()
        {
            var reader = TestRom.Create();
            // Each music table holds one byte for each stage, indexed by stage number; the second
            // table stays 0 until a choice is made.
            reader.Write8(0x7F0DB + 5, 0x29);
            var form = new FrmMusicSelect(reader, 5);
            form.Show();
            var list = TestRom.Get<ListBox>(form, "listMusic");
            // Showing the current music writes nothing.
            Assert.Equal("Overworld", list.SelectedItem);
            Assert.Equal(0, reader.Read8(0x724DE + 5));

            list.SelectedItem = "Ghost house";

            Assert.Equal(0x2B, reader.Read8(0x7F0DB + 5));
            Assert.Equal(0x2B, reader.Read8(0x724DE + 5));
            Assert.Equal(0, reader.Read8(0x7F0DB + 4) | reader.Read8(0x7F0DB + 6) | reader.Read8(0x724DE + 4) | reader.Read8(0x724DE + 6));

            byte[] before = (byte[])reader.data.Clone();
            // Index -1 is the world map, whose choice changes no byte of the image.
            var map = new FrmMusicSelect(reader, -1);
            map.Show();
            TestRom.Get<ListBox>(map, "listMusic").SelectedItem = "Castle";
            Assert.Equal(before, reader.data);
        }

        [Fact]
        public void TitleScreenHexWritesItsColours()
        {
            var reader = TestRom.Create();
            var form = new FrmTitleScreen(reader);
            form.Show();
            var text = TestRom.Get<TextBox>(form, "txtPaletteHex");
            byte[] colours = Enumerable.Range(0x10, 32).Select(i => (byte)i).ToArray();

            // Only 32 colours are written, so the extra 33rd byte leaves the next byte 0.
            text.Text = Hex.ConvertToHexString(colours) + " 3F";
            Assert.Equal(colours, reader.ReadBytes(0x530F9, 32));
            Assert.Equal(0, reader.Read8(0x530F9 + 32));
            var swatches = (Bitmap)TestRom.Get<PictureBox>(form, "picPalette").Image;
            // The swatches lie 16 across in two rows, so the bottom right cell is the 32nd colour,
            // 0x10 + 31 = 0x2F.
            Assert.Equal(CharSet.NesColor(0x2F).ToArgb(), swatches.GetPixel(swatches.Width * 15 / 16 + 1, swatches.Height - 2).ToArgb());

            text.Text = "zz";
            Assert.Equal(colours, reader.ReadBytes(0x530F9, 32));
        }
    }
}
