/*
 * Drives the main window through TestRom's reflection helpers: opening stages, the Stage and
 * Options menus, drawing of the level view, hotkeys and the tileset picker, door jumps, the tool
 * description box and saving. Each test opens Form1 on a fresh in-memory image. GlobalOptions is
 * static, so the tests that toggle an option click it again before ending.
 */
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
            // Four stages make a world, so index 1 is named 1-2.
            Assert.EndsWith(": 1-2", form.Text);
        }

        [Fact]
        public void StageMenuLoadsEveryStageAndTheWorldMap()
        {
            var form = TestRom.OpenMainWindow(TestRom.Create(), 0);
            var items = TestRom.Get<ToolStripMenuItem>(form, "stageToolStripMenuItem").DropDownItems;

            // Items 0 to 27 load those stages and item 28 the world map, which has level index -1;
            // after each click only the clicked item is checked.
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
        public void LevelViewScrollsAndDrawsTheGridAndEntitySprites()
        {
            var reader = TestRom.Create();
            TestRom.AddSpriteRoutine(reader);
            // Column 16 of row 0 holds tile 1, whose top left pixel has colour 1.
            TestRom.SetPixel(reader, 0, 9, 1);
            var form = TestRom.OpenMainWindow(reader, 0);
            var level = TestRom.Get<Level>(form, "level");
            // Gives tile 1 char 9 as its first char, the char set up with colour 1, and re-renders
            // the charset so the view uses it.
            level.SetProperty(1, Level.PropertyEnum.chr0, 9);
            level.charset.Render();
            level.SetTile(16, 0, 1);
            level.SetEntityIndex(0, 0x77);
            level.SetEntity(18, new Level.EntityPlacement(1, 0x30, 0xFF));
            var options = TestRom.Get<ToolStripMenuItem>(form, "optionsToolStripMenuItem").DropDownItems;
            var view = TestRom.Get<PictureBox>(form, "picLevel");

            // Scrolling to 16 puts stage column 16 at the left edge, so pixel (0, 0) is tile 1 and
            // lower down the empty tile shows palettes[0].
            TestRom.Get<HScrollBar>(form, "hScrollBar1").Value = 16;
            TestRom.AssertColor(level.charset.palettes[1], (Bitmap)view.Image, 0, 0);
            TestRom.AssertColor(level.charset.palettes[0], (Bitmap)view.Image, 0, 100);

            // With the grid and entity sprites on, a grid line shows at x 0, and the sprite's
            // colour $2A appears at screen column 18 - 16 = 2, 0x30 down.
            options[1].PerformClick();
            options[2].PerformClick();
            TestRom.AssertColor(Color.Purple, (Bitmap)view.Image, 0, 100);
            TestRom.AssertColor(CharSet.NesColor(0x2A), (Bitmap)view.Image, 2 * 16, 0x30);

            // Turns both options off again for the other tests.
            options[1].PerformClick();
            options[2].PerformClick();
        }

        [Fact]
        public void LockDuplicateChunksOptionDecidesWhetherSetTileWrites()
        {
            var form = TestRom.OpenMainWindow(TestRom.Create(), 0);
            var level = TestRom.Get<Level>(form, "level");
            var lockItem = TestRom.Get<ToolStripMenuItem>(form, "optionsToolStripMenuItem").DropDownItems[0];
            // Bottom chunk row: columns 0 and 12 share chunk 18.
            Assert.True(GlobalOptions.lockDuplicateChunks.Value);

            // With the lock on, a write into a chunk used by two columns is refused.
            level.SetTile(3, 20, 0x11);
            Assert.Equal(0, level.GetTile(3, 20));

            // Unlocked, the write lands in shared chunk 18, so column 3 + 12 chunks × 16 shows it
            // too.
            lockItem.PerformClick();
            level.SetTile(3, 20, 0x11);
            Assert.Equal(0x11, level.GetTile(3 + 12 * 16, 20));

            // Clicking again restores the lock for the other tests.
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

            // W selects quick slot 5 and loads its tile into the selection.
            TestRom.Call(form, "Form1_KeyDown", form, new KeyEventArgs(Keys.W));
            Assert.Equal(5, GlobalOptions.quickTileSelected);
            Assert.Equal(0x44, GlobalOptions.tileSelect[0]);

            // The click at (53, 37) is column 3, row 2 of 16-pixel cells; with 16 tiles a row that
            // is tile 2 × 16 + 3 = 0x23, which also replaces quick slot 5 and moves the marker to
            // (48, 32).
            TestRom.Call(form, "picTileSet_MouseDown", form, TestRom.Mouse(MouseButtons.Left, 3 * 16 + 5, 2 * 16 + 5));
            Assert.Equal(0x23, GlobalOptions.tileSelect[0]);
            Assert.Equal(0x23, GlobalOptions.GetQuickTile(5));
            Assert.Equal(new Point(48, 32), TestRom.Get<PictureBox>(form, "picTileSelected").Location);
            var description = TestRom.Get<Label>(form, "lblSelectedDescription");
            Assert.StartsWith("Behavior for tile 23:", description.Text);

            // Under the entity tool Z selects list slot 12, described by its id 0x90; the quick
            // tile slot is left alone.
            TestRom.Get<Level>(form, "level").SetEntityIndex(12, 0x90);
            tools.SelectedIndex = 3; // Entity placement
            TestRom.Call(form, "Form1_KeyDown", form, new KeyEventArgs(Keys.Z));
            Assert.Equal(12, GlobalOptions.entitySelect);
            Assert.Equal("Entity 90:\n  Fuzzy", description.Text);
            Assert.Equal(5, GlobalOptions.quickTileSelected);
        }

        [Fact]
        public void DoorGotoLoadsTheDestinationStageAndScrollsToTheDoor()
        {
            var reader = TestRom.Create();
            var form = TestRom.OpenMainWindow(reader, 0);
            var level = TestRom.Get<Level>(form, "level");
            // The door's X is camera high 3 and Mario low 0x40, which is 0x340.
            level.SetDoorStartpoint(3, 1, Level.StartPoint.MarioXlow, 0x40);
            level.SetDoorStartpoint(3, 1, Level.StartPoint.CameraXhigh, 0x03);
            TestRom.Get<ListBox>(form, "listDoorSource").SelectedIndex = 3;
            TestRom.Get<ListBox>(form, "listDoorNumber").SelectedIndex = 1;
            // Bit 0x20 is not part of the stage number.
            TestRom.Get<TextBox>(form, "txtDoorHexB").Text = "25 05 1D 05";
            Assert.Equal(0x1D, level.GetDoorStageDest(3, 1, 2));
            Assert.Equal("Stage destination: 2-2", TestRom.Get<Label>(form, "lblDoorDest").Text);

            TestRom.Call(form, "btnDoorGoto_Click", form, EventArgs.Empty);

            Assert.Equal(5, TestRom.Get<Level>(form, "level").levelIndex);
            // The scroll bar counts 16-pixel columns and leaves the door 256 pixels in: (832 -
            // 256) / 16 = 36.
            Assert.Equal((0x340 - 256) / 16, TestRom.Get<HScrollBar>(form, "hScrollBar1").Value);
            Assert.Equal("25 05 1D 05", TestRom.Get<TextBox>(form, "txtDoorHexB").Text);
        }

        [Fact]
        public void ToolDescriptionButtonShowsTheDescription()
        {
            var form = TestRom.OpenMainWindow(TestRom.Create(), 0);
            var button = TestRom.Get<Button>(form, "btnToolDesc");
            // The tool selected at opening shows no box; tool 2 opens one, answered with OK.
            Assert.Equal(0, TestRom.AnswerMessageBoxes(DialogResult.OK, button.PerformClick));

            TestRom.Get<ListBox>(form, "listTools").SelectedIndex = 2;
            Assert.Equal(1, TestRom.AnswerMessageBoxes(DialogResult.OK, button.PerformClick));
        }

        [Fact]
        public void SaveWritesTheEditedImage()
        {
            var reader = TestRom.Create();
            var form = TestRom.OpenMainWindow(reader, 0);
            TestRom.Get<Level>(form, "level").SetTile(1, 1, 0x99);
            string path = Path.GetTempFileName();
            // Pointing filename at a temporary file makes Save write there.
            TestRom.Set(form, "filename", path);

            TestRom.Call(form, "saveToolStripMenuItem_Click", form, EventArgs.Empty);

            // The file matches the whole in-memory image, header included, and a Level read from
            // it past the 16-byte header shows the edited tile.
            Assert.Equal(reader.data, File.ReadAllBytes(path));
            Assert.Equal(0x99, new Level(new NesRomReader(File.ReadAllBytes(path), 16), 0).GetTile(1, 1));
            File.Delete(path);
        }
    }
}
