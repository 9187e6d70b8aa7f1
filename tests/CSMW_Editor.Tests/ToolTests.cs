/*
 * Calls the level tools' mouse and key handlers directly on a Level from a fresh TestRom image:
 * painting, rectangle fill, clear, copy and paste, chunk copy and unsharing, entity placement and
 * its column limit, and start points and boundaries. The last handler argument is the camera
 * offset in pixels. Stage turns the duplicate chunk lock on, since GlobalOptions is static and an
 * earlier test may have changed it.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CSMW_Editor.Edit;
using Xunit;

namespace CSMW_Editor.Tests
{
    public class ToolTests
    {
        static readonly Point origin = new Point(0, 0);

        static Level Stage()
        {
            GlobalOptions.lockDuplicateChunks.Value = true;
            return new Level(TestRom.Create(), 0);
        }

        static MouseEventArgs Tile(MouseButtons button, int x, int y)
        {
            // The 4-pixel inset keeps the point inside the tile, off its edges.
            return TestRom.Mouse(button, x * 16 + 4, y * 16 + 4);
        }

        [Fact]
        public void PaintLeftPaintsRightClearsMiddlePicks()
        {
            var level = Stage();
            var paint = new Paint();
            paint.ToolChanged(true);
            // Selecting Paint sets multi-select to single tiles.
            Assert.Equal(GlobalOptions.MultiSelect.Tile, GlobalOptions.multiSelect);
            GlobalOptions.tileSelect[0] = 0x21;

            // Camera X 256 adds 16 columns, so screen tile (2, 3) is stage tile (18, 3).
            Assert.True(paint.MouseDown(level, Tile(MouseButtons.Left, 2, 3), 0, new Point(256, 0)));
            Assert.Equal(0x21, level.GetTile(18, 3));

            level.SetTile(4, 4, 0x33);
            // Middle click picks up the tile under the cursor.
            paint.MouseDown(level, Tile(MouseButtons.Middle, 4, 4), 0, origin);
            Assert.Equal(0x33, GlobalOptions.tileSelect[0]);

            // Right click clears it to 0.
            paint.MouseDown(level, Tile(MouseButtons.Right, 18, 3), 0, origin);
            Assert.Equal(0, level.GetTile(18, 3));

            // Hovering redraws only when the marker moves to another tile.
            Assert.True(paint.MouseMove(level, Tile(MouseButtons.None, 6, 6), 0, origin));
            Assert.False(paint.MouseMove(level, Tile(MouseButtons.None, 6, 6), 0, origin));
        }

        [Fact]
        public void RectangleFillsClearsCopiesPastesAndCancels()
        {
            var level = Stage();
            var rect = new SelectRect();
            // A drag from (1, 1) to (3, 2) selects both ends, a 3 × 2 area; column 4 stays
            // outside.
            rect.MouseDown(level, Tile(MouseButtons.Left, 1, 1), 0, origin);
            rect.MouseMove(level, Tile(MouseButtons.Left, 3, 2), 0, origin);
            GlobalOptions.tileSelect[0] = 7;

            rect.KeyDown(level, new KeyEventArgs(Keys.Enter));
            Assert.Equal(new byte[,] { { 7, 7 }, { 7, 7 }, { 7, 7 } }, level.GetTiles(new Rectangle(1, 1, 3, 2)));
            Assert.Equal(0, level.GetTile(4, 1));

            rect.KeyDown(level, new KeyEventArgs(Keys.Delete));
            Assert.Equal(new byte[3, 2], level.GetTiles(new Rectangle(1, 1, 3, 2)));

            level.SetTile(1, 1, 0x10);
            level.SetTile(3, 2, 0x32);
            rect.KeyDown(level, new KeyEventArgs(Keys.Control | Keys.C));
            rect.MouseMove(level, Tile(MouseButtons.None, 8, 5), 0, origin);
            // The paste waits at the hover tile (8, 5) and is written only on Enter.
            rect.KeyDown(level, new KeyEventArgs(Keys.Control | Keys.V));
            // Dragging the copy by its top left tile moves it one tile right.
            rect.MouseDown(level, Tile(MouseButtons.Left, 8, 5), 0, origin);
            rect.MouseMove(level, Tile(MouseButtons.Left, 9, 5), 0, origin);
            rect.KeyDown(level, new KeyEventArgs(Keys.Enter));
            Assert.Equal(level.GetTiles(new Rectangle(1, 1, 3, 2)), level.GetTiles(new Rectangle(9, 5, 3, 2)));
            // The copy moved by (+8, +4), so (3, 2) holding 0x32 lands at (11, 6).
            Assert.Equal(0x32, level.GetTile(11, 6));

            rect.MouseMove(level, Tile(MouseButtons.None, 20, 10), 0, origin);
            rect.KeyDown(level, new KeyEventArgs(Keys.Control | Keys.V));
            // Escape drops the waiting paste.
            rect.KeyDown(level, new KeyEventArgs(Keys.Escape));
            Assert.Equal(0, level.GetTile(20, 10));
        }

        [Fact]
        public void ChunkManagerPastesAndGivesASharedChunkTheLowestFreeId()
        {
            var level = Stage();
            var chunks = new ChunkManager();
            // Each chunk is 256 pixels wide: the middle click copies chunk 2 and the left click
            // pastes it on screen 4, leaving chunk 4 unused.
            chunks.MouseDown(level, Tile(MouseButtons.Middle, 0, 0), 0, new Point(2 * 256, 0));
            chunks.MouseDown(level, Tile(MouseButtons.Left, 0, 0), 0, new Point(4 * 256, 0));
            Assert.Equal(2, level.GetChunk(4));
            Assert.Equal(0, level.GetChunkUsageCount()[4]);

            // Ids 4, 30 and 31 are now free.
            Assert.True(chunks.MouseDown(level, Tile(MouseButtons.Right, 0, 0), 0, new Point(4 * 256, 0)));
            Assert.Equal(4, level.GetChunk(4));
            Assert.Equal(1, level.GetChunkUsageCount()[2]);
            // The column now has its own chunk, so unsharing changes nothing and returns false.
            Assert.False(chunks.MouseDown(level, Tile(MouseButtons.Right, 0, 0), 0, new Point(4 * 256, 0)));

            // Columns 12 and 13 of the bottom row take the last free ids; column 2 still shares 20.
            level.SetChunk(18 + 12, 30);
            level.SetChunk(18 + 13, 31);
            // Bottom column 2 shares chunk 20 with column 14 (18 + 14 % 12); with every id from 0
            // to 31 now in use, a message box opens and nothing changes.
            Assert.Equal(1, TestRom.AnswerMessageBoxes(DialogResult.OK, () => chunks.MouseDown(level, Tile(MouseButtons.Right, 0, 20), 0, new Point(2 * 256, 0))));
            Assert.Equal(20, level.GetChunk(18 + 2));
        }

        [Fact]
        public void EntityPlacementPlacesHighAndLowAndRemovingBothFreesTheColumn()
        {
            var level = Stage();
            var tool = new EntityPlacement();
            GlobalOptions.entitySelect = 3;

            // Both clicks fill one column's slot: row 5 goes in the high byte as 5 × 16 + slot 3 =
            // 0x53, row 20 in the low part.
            tool.MouseDown(level, Tile(MouseButtons.Left, 5, 5), 0, origin);
            tool.MouseDown(level, Tile(MouseButtons.Left, 5, 20), 0, origin);
            var entity = level.GetEntity(5);
            Assert.Equal(1, entity.index);
            Assert.Equal(0x53, entity.high);
            Assert.Equal(20 * 16, entity.GetLowYCoordinate());
            Assert.Equal(2, level.GetNewEntityIndex());

            // Right click removes only the part under the cursor; the slot frees the column only
            // when both parts are gone.
            tool.MouseDown(level, Tile(MouseButtons.Right, 5, 5), 0, origin);
            Assert.True(level.GetEntity(5).HasLow);
            tool.MouseDown(level, Tile(MouseButtons.Right, 5, 20), 0, origin);
            Assert.Equal(0, level.GetEntity(5).index);
            Assert.Equal(1, level.GetNewEntityIndex());
        }

        [Fact]
        public void EntityCaptureSelectsTheSlotNotTheRow()
        {
            var level = Stage();
            var tool = new EntityPlacement();
            GlobalOptions.entitySelect = 3;
            tool.MouseDown(level, Tile(MouseButtons.Left, 5, 5), 0, origin);
            GlobalOptions.entitySelect = 9;

            // Capture takes slot 3 from the entity, not row 5.
            tool.MouseDown(level, Tile(MouseButtons.Middle, 5, 5), 0, origin);
            Assert.Equal(3, GlobalOptions.entitySelect);

            // Placing again with slot 3 at row 2 gives 2 × 16 + 3 = 0x23.
            tool.MouseDown(level, Tile(MouseButtons.Left, 7, 2), 0, origin);
            Assert.Equal(0x23, level.GetEntity(7).high);
        }

        [Fact]
        public void EntityPlacementRefusesA64thColumn()
        {
            var level = Stage();
            // Columns 1 to 63 take indexes 1 to 63, so no index is left for column 100.
            for (int i = 1; i < 64; i++)
                level.SetEntity(i, new Level.EntityPlacement(i, 0x10, 0xFF));

            Assert.Equal(1, TestRom.AnswerMessageBoxes(DialogResult.OK, () =>
                Assert.False(new EntityPlacement().MouseDown(level, Tile(MouseButtons.Left, 100, 5), 0, origin))));
            Assert.Equal(0, level.GetEntity(100).index);
        }

        [Fact]
        public void EntryAndCheckpointStartsSplitIntoScreenAndLowByte()
        {
            var level = Stage();
            var camera = new Point(256, 0);

            // (300, 250) on screen is (548, 258) in the stage once Mario is centred: rounded
            // to (544, 256), X is screen 2 and 0x20, Y is screen 1 and 16.
            new StartingPoint(StartingPoint.PointType.Entry, false).MouseDown(level, TestRom.Mouse(MouseButtons.Left, 300, 250), 0, camera);
            // With Shift the point is not rounded: (548, 258) keeps X low 0x24, and Y low 18 sits
            // 2 above the entry's 16.
            new StartingPoint(StartingPoint.PointType.Checkpoint, false).MouseDown(level, TestRom.Mouse(MouseButtons.Left, 300, 250), Shift.Shift, camera);

            Assert.Equal(new[] { 2, 1, 0x20, 16 }, new[] { 0, 1, 2, 3 }.Select(v => level.GetStartpoint(false, (Level.StartPoint)v)));
            Assert.Equal(new[] { 2, 1, 0x24, 18 }, new[] { 0, 1, 2, 3 }.Select(v => level.GetStartpoint(true, (Level.StartPoint)v)));
            // Stage 1 shares stage 0's pointer (1 >> 2 = 0) yet stays 0, so the write kept to
            // stage 0.
            Assert.Equal(0, new Level(level.reader, 1).GetStartpoint(false, Level.StartPoint.MarioXlow));
        }

        [Fact]
        public void BoundariesTakeTheClickedChunks()
        {
            var level = Stage();
            var tool = new StartingPoint(StartingPoint.PointType.Checkpoint, true);

            // The left and right buttons set separate boundaries from the clicked position with
            // the camera offset added.
            tool.MouseDown(level, TestRom.Mouse(MouseButtons.Left, 300, 250), 0, new Point(256, 0));
            tool.MouseDown(level, TestRom.Mouse(MouseButtons.Right, 500, 400), 0, new Point(512, 0));

            Assert.Equal(new[] { 1, 3, 0, 1 }, new[] { 4, 5, 6, 7 }.Select(v => level.GetStartpoint(true, (Level.StartPoint)v)));
        }
    }
}
