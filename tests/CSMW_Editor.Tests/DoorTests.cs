/*
 * Tests door editing on a TestRom image. FormatDoorPointers must rewrite the pointer tables while
 * every door's start point and destination read back unchanged. The starting-point tool must write
 * a door start and leave the door patch original when the door already leads to the stage.
 * Answering No to the formatting question must ask it once and leave the tables as they were.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CSMW_Editor.Edit;
using Xunit;

namespace CSMW_Editor.Tests
{
    public class DoorTests
    {
        /// <summary>
        /// Snapshots all 28 by 8 doors as 12 bytes each: the 8 StartPoint fields, then 4
        /// destination bytes, so two snapshots can be compared whole.
        /// </summary>
        static byte[,,] ReadAllDoors(Level level)
        {
            var doors = new byte[28, 8, 12];
            for (int i = 0; i < 28; i++)
                for (int j = 0; j < 8; j++)
                    for (int k = 0; k < 12; k++)
                        doors[i, j, k] = (byte)(k < 8 ? level.GetDoorStartpoint(i, j, (Level.StartPoint)k) : level.GetDoorStageDest(i, j, k - 8));
            return doors;
        }

        [Fact]
        public void FormattingDoorPointersKeepsEveryDoor()
        {
            var reader = TestRom.Create();
            // The original door records follow each pointer table.
            var random = new Random(1);
            // Fills 0x7EA48 up to 0x7EE00 with random bytes, skipping 0x7EB24 to 0x7EB5B, so each
            // door record has distinct content to compare after formatting; the fixed seed 1 makes
            // every run write the same bytes.
            for (int a = 0x7EA48; a < 0x7EE00; a++)
                if (a < 0x7EB24 || a >= 0x7EB5C)
                    reader.Write8(a, random.Next(256));
            var level = new Level(reader, 0);
            var before = ReadAllDoors(level);
            Assert.False(level.IsValidDoor(0, 0));

            level.FormatDoorPointers();

            Assert.True(Patches.doors.IsChanged(reader));
            Assert.True(level.IsValidDoor(0, 7));
            Assert.Equal(before, ReadAllDoors(level));
        }

        [Fact]
        public void DoorStartIsWrittenForADoorTheOriginalTablesHold()
        {
            var level = new Level(TestRom.Create(), 4);
            GlobalOptions.doorSource = 3;
            GlobalOptions.doorNumber = 1;
            // The door already leads to this stage, so no question is asked.
            level.SetDoorStageDest(3, 1, 0, 4);

            new StartingPoint(StartingPoint.PointType.Door, false).MouseDown(level, TestRom.Mouse(MouseButtons.Left, 100, 50), 0, new Point(0, 0));

            Assert.Equal(80, level.GetDoorStartpoint(3, 1, Level.StartPoint.MarioXlow));
            Assert.Equal(48, level.GetDoorStartpoint(3, 1, Level.StartPoint.MarioYlow));
            Assert.True(Patches.doors.IsOriginal(level.reader));
        }

        [Fact]
        public void ANoToFormattingIsAskedOnceAClickAndLeavesTheTables()
        {
            var level = new Level(TestRom.Create(), 4);
            // Stage 1-1 has no doors in the original tables.
            GlobalOptions.doorSource = 0;
            GlobalOptions.doorNumber = 0;
            var tool = new StartingPoint(StartingPoint.PointType.Door, false);

            Assert.Equal(1, TestRom.AnswerMessageBoxes(DialogResult.No, () => tool.MouseDown(level, TestRom.Mouse(MouseButtons.Left, 100, 50), 0, new Point(0, 0))));

            Assert.True(Patches.doors.IsOriginal(level.reader));
        }
    }
}
