using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace CSMW_Editor.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void OpeningAStageReadsItsTilesAsLoadLevelDoes()
        {
            var reader = TestRom.Create();
            // Stage 1-2, chunk 1 (columns 16 to 31), row 3, column 18.
            reader.Write8(1 * 8192 + (1 << 8) + 3 * 16 + 2, 0x42);

            var form = TestRom.OpenMainWindow(reader, 1);

            var level = TestRom.Get<Level>(form, "level");
            Assert.Equal(1, level.levelIndex);
            Assert.Equal(0x42, level.GetTile(18, 3));
            Assert.EndsWith(": 1-2", form.Text);
        }

        [Fact]
        public void StageMenuLoadsEveryStageAndTheWorldMap()
        {
            var form = TestRom.OpenMainWindow(TestRom.Create(), 0);
            var items = TestRom.Get<ToolStripMenuItem>(form, "stageToolStripMenuItem").DropDownItems;

            for (int i = 0; i < 29; i++)
            {
                items[i].PerformClick();
                Assert.Equal(i < 28 ? i : -1, TestRom.Get<Level>(form, "level").levelIndex);
                for (int j = 0; j < 29; j++)
                    Assert.Equal(i == j, ((ToolStripMenuItem)items[j]).Checked);
            }
            Assert.EndsWith(": World map", form.Text);
        }

        [Fact]
        public void LockDuplicateChunksOptionDecidesWhetherSetTileWrites()
        {
            var form = TestRom.OpenMainWindow(TestRom.Create(), 0);
            var level = TestRom.Get<Level>(form, "level");
            var lockItem = TestRom.Get<ToolStripMenuItem>(form, "optionsToolStripMenuItem").DropDownItems[0];
            // Bottom chunk row: columns 0 and 12 share chunk 18.
            Assert.True(GlobalOptions.lockDuplicateChunks.Value);

            level.SetTile(3, 20, 0x11);
            Assert.Equal(0, level.GetTile(3, 20));

            lockItem.PerformClick();
            level.SetTile(3, 20, 0x11);
            Assert.Equal(0x11, level.GetTile(3 + 12 * 16, 20));

            lockItem.PerformClick();
            Assert.True(GlobalOptions.lockDuplicateChunks.Value);
        }

        [Fact]
        public void QuickSelectHotkeyAndTilesetClick()
        {
            var form = TestRom.OpenMainWindow(TestRom.Create(), 0);
            var tools = TestRom.Get<ListBox>(form, "listTools");
            tools.SelectedIndex = 0; // Paint
            GlobalOptions.SetQuickTile(5, 0x44);

            TestRom.Call(form, "Form1_KeyDown", form, new KeyEventArgs(Keys.W));
            Assert.Equal(5, GlobalOptions.quickTileSelected);
            Assert.Equal(0x44, GlobalOptions.tileSelect[0]);

            TestRom.Call(form, "picTileSet_MouseDown", form, TestRom.Mouse(MouseButtons.Left, 3 * 16 + 5, 2 * 16 + 5));
            Assert.Equal(0x23, GlobalOptions.tileSelect[0]);
            Assert.Equal(0x23, GlobalOptions.GetQuickTile(5));
            Assert.Equal(new Point(48, 32), TestRom.Get<PictureBox>(form, "picTileSelected").Location);

            tools.SelectedIndex = 3; // Entity placement
            TestRom.Call(form, "Form1_KeyDown", form, new KeyEventArgs(Keys.Z));
            Assert.Equal(12, GlobalOptions.entitySelect);
            Assert.Equal(5, GlobalOptions.quickTileSelected);
        }

        [Fact]
        public void DoorGotoLoadsTheDestinationStageAndScrollsToTheDoor()
        {
            var reader = TestRom.Create();
            var form = TestRom.OpenMainWindow(reader, 0);
            var level = TestRom.Get<Level>(form, "level");
            level.SetDoorStartpoint(3, 1, Level.StartPoint.MarioXlow, 0x40);
            level.SetDoorStartpoint(3, 1, Level.StartPoint.CameraXhigh, 0x03);
            // Bit 0x20 is not part of the stage number.
            level.SetDoorStageDest(3, 1, 0, 0x25);
            TestRom.Get<ListBox>(form, "listDoorSource").SelectedIndex = 3;
            TestRom.Get<ListBox>(form, "listDoorNumber").SelectedIndex = 1;

            TestRom.Call(form, "btnDoorGoto_Click", form, EventArgs.Empty);

            Assert.Equal(5, TestRom.Get<Level>(form, "level").levelIndex);
            Assert.Equal((0x340 - 256) / 16, TestRom.Get<HScrollBar>(form, "hScrollBar1").Value);
            Assert.Equal("25 00 00 00", TestRom.Get<TextBox>(form, "txtDoorHexB").Text);
        }

        [Fact]
        public void SaveWritesTheEditedImage()
        {
            var reader = TestRom.Create();
            var form = TestRom.OpenMainWindow(reader, 0);
            TestRom.Get<Level>(form, "level").SetTile(1, 1, 0x99);
            string path = Path.GetTempFileName();
            TestRom.Set(form, "filename", path);

            TestRom.Call(form, "saveToolStripMenuItem_Click", form, EventArgs.Empty);

            Assert.Equal(reader.data, File.ReadAllBytes(path));
            Assert.Equal(0x99, new Level(new NesRomReader(File.ReadAllBytes(path), 16), 0).GetTile(1, 1));
            File.Delete(path);
        }
    }
}
