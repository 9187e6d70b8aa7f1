/*
 * Places either the start point or the scroll boundaries for a level entry, a checkpoint or a
 * door, as chosen by the constructor's PointType and boundaries flag. Clicks and drags convert
 * panel pixels plus the camera offset into the level's start-point fields. Every read and write
 * goes through GetStartPoint and SetStartPoint, which route to the entry, the checkpoint or the
 * selected door record. Render draws the stored boundary rectangle and either Mario's sprite or an
 * edge arrow. It also resets warningMessageAnswer, so the door prompts in SetStartPoint appear at
 * most once between redraws even though each click writes several fields.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CSMW_Editor.Edit
{
    class StartingPoint : IEdit
    {
        public enum PointType { Entry, Checkpoint, Door };
        /// <summary>
        /// Indexed by (int)PointType in ToString, so its order must follow the enum.
        /// </summary>
        static string[] typeDesc = new string[] { "Entry", "Checkpoint", "Door" };

        PointType pointType;
        /// <summary>
        /// When true, clicks set boundaries; otherwise they set Mario's position.
        /// </summary>
        bool boundaries;

        /// <summary>
        /// Last door-prompt answer since the previous Render; None means no prompt has been
        /// answered, and No blocks door writes until the next Render.
        /// </summary>
        DialogResult warningMessageAnswer;

        public StartingPoint(PointType pointType, bool boundaries)
        {
            this.pointType = pointType;
            this.boundaries = boundaries;
        }

        public string Description()
        {
            return
                "\tStart position:" + Environment.NewLine +
                "Left click to place starting point rounded to nearest 16 pixels." + Environment.NewLine +
                "Hold shift to place starting point without rounding." + Environment.NewLine +
                Environment.NewLine + "\tBoundaries" + Environment.NewLine +
                "Left click to place top left chunk." + Environment.NewLine +
                "Right click to place bottom right chunk." + Environment.NewLine +
                Environment.NewLine + "NOTE 1: Placing Mario near a chunk edge will create graphical glitches." +
                Environment.NewLine + "NOTE 2: Starting position for indoor stages represent their cutscenes, use door 0 for actual start.";
        }

        #region Input handling
        public bool KeyDown(Level level, KeyEventArgs e)
        {
            return false;
        }

        public bool KeyPress(Level level, KeyPressEventArgs e, Shift shift)
        {
            return false;
        }

        public bool KeyUp(Level level, KeyEventArgs e)
        {
            return false;
        }

        /// <summary>
        /// Always returns true, even when a boundary click uses neither the left nor the right
        /// button and nothing is written.
        /// </summary>
        public bool MouseDown(Level level, MouseEventArgs e, Shift shift, Point camera)
        {
            if (!boundaries)
            {
                // Adjust so Mario's left top corner is centred
                Point location = new Point(e.X + camera.X - 8, e.Y + camera.Y + 8);

                // Round to tile unless shift pressed
                if (!shift.HasFlag(Shift.Shift))
                {
                    // Clearing the low four bits rounds down to a multiple of 16; for example, 37
                    // becomes 32 and -5 becomes -16.
                    location.X &= ~15;
                    location.Y &= ~15;
                }

                // Y is split into a count of 240-pixel units and a remainder; for example, Y 500
                // gives CameraYhigh 2 and MarioYlow 20. X gets its count of 256-pixel units, with
                // the whole X passed as MarioXlow.
                SetStartPoint(level, Level.StartPoint.MarioXlow, location.X);
                SetStartPoint(level, Level.StartPoint.CameraXhigh, location.X / 256);
                SetStartPoint(level, Level.StartPoint.MarioYlow, location.Y % 240);
                SetStartPoint(level, Level.StartPoint.CameraYhigh, location.Y / 240);
            }
            else
            {
                // Adjust so Mario's left top corner is centred
                Point location = new Point((e.X + camera.X - 8) / 256, (e.Y + camera.Y + 8) / 240);

                // Boundaries are stored in units of 256 by 240 pixels. Left and top are saved one
                // less than the clicked unit and Render adds the one back, so a left click in
                // horizontal unit 3 stores 2 and draws the left edge at 768.
                if (e.Button.HasFlag(MouseButtons.Left))
                {
                    SetStartPoint(level, Level.StartPoint.BoundLeft, location.X - 1);
                    SetStartPoint(level, Level.StartPoint.BoundTop, location.Y - 1);
                }
                else if (e.Button.HasFlag(MouseButtons.Right))
                {
                    // Right and bottom store the clicked unit itself, and Render draws up to the
                    // end of that unit; for example, unit 3 gives a right edge at 1024.
                    SetStartPoint(level, Level.StartPoint.BoundRight, location.X);
                    SetStartPoint(level, Level.StartPoint.BoundBottom, location.Y);
                }
            }

            return true;
        }

        public bool MouseMove(Level level, MouseEventArgs e, Shift shift, Point camera)
        {
            // While any button is held, a drag keeps re-placing the point as if clicked at each
            // position.
            return e.Button != MouseButtons.None && MouseDown(level, e, shift, camera);
        }

        public bool MouseUp(Level level, MouseEventArgs e, Shift shift, Point camera)
        {
            return false;
        }

        public void Render(Level level, Graphics g, Point camera)
        {
            // Resetting here lets the door prompts show again on the first edit after each redraw.
            warningMessageAnswer = DialogResult.None;

            // Get boundaries
            Rectangle bounds;
            bounds = new Rectangle();
            // The byte cast wraps the stored value plus one before scaling, so a stored 255 gives
            // an edge at 0; the bottom edge is also pulled up by 32 pixels.
            bounds.X = (byte)(GetStartPoint(level, Level.StartPoint.BoundLeft) + 1) * 256;
            bounds.Y = (byte)(GetStartPoint(level, Level.StartPoint.BoundTop) + 1) * 240;
            bounds.Width = (byte)(GetStartPoint(level, Level.StartPoint.BoundRight) + 1) * 256 - bounds.X;
            bounds.Height = (byte)(GetStartPoint(level, Level.StartPoint.BoundBottom) + 1) * 240 - 32 - bounds.Y;
            bounds.X -= camera.X;
            bounds.Y -= camera.Y;

            // Draw boundary area
            using (Pen pen = new Pen(Brushes.Red, 8))
                g.DrawRectangle(pen, bounds);

            // Get mario position
            Point mario = new Point(
                GetStartPoint(level, Level.StartPoint.MarioXlow) + ((GetStartPoint(level, Level.StartPoint.CameraXhigh) * 256) & 0x7FFF) - camera.X,
                GetStartPoint(level, Level.StartPoint.MarioYlow) + (GetStartPoint(level, Level.StartPoint.CameraYhigh)) * 240 - 24 - camera.Y);

            // Mario's X adds the low value to the 256-pixel count masked to its low 15 bits, and Y
            // adds the low value to the 240-pixel units minus 24, both relative to the camera. The
            // drawing area is treated as 512 pixels wide, so positions outside it show an arrow on
            // Mario's row instead of the sprite.
            if (mario.X < 0)
            {
                // Mario is off screen to the left: draw an arrow
                using (Font font = new Font(FontFamily.GenericMonospace, 12, FontStyle.Bold))
                {
                    string arrow = "◄──";
                    SizeF textSize = g.MeasureString(arrow, font);
                    // The black box, sized to the measured arrow text, keeps the arrow readable
                    // over the level.
                    g.FillRectangle(Brushes.Black, new RectangleF(new PointF(0, mario.Y), textSize));
                    g.DrawString(arrow, font, Brushes.LightGreen, 0, mario.Y);
                }
            }
            else if (mario.X >= 512)
            {
                // Mario is off screen to the right: draw an arrow
                using (Font font = new Font(FontFamily.GenericMonospace, 12, FontStyle.Bold))
                {
                    string arrow = "──►";
                    SizeF textSize = g.MeasureString(arrow, font);
                    // The right arrow is right-aligned by starting it one text width before 512.
                    g.FillRectangle(Brushes.Black, new RectangleF(new PointF(512 - textSize.Width, mario.Y), textSize));
                    g.DrawString(arrow, font, Brushes.LightGreen, 512 - textSize.Width, mario.Y);
                }
            }
            else
            {
                g.DrawImage(EntityGraphics.GetMarioSprite(level).bmp, mario);
            }
        }

        /// <summary>
        /// Door tools set the multi-select mode to Door and other point types set it to None;
        /// deactivation leaves it unchanged.
        /// </summary>
        public void ToolChanged(bool active)
        {
            if (active)
            {
                if (pointType == PointType.Door)
                {
                    GlobalOptions.multiSelect = GlobalOptions.MultiSelect.Door;
                }
                else
                {
                    GlobalOptions.multiSelect = GlobalOptions.MultiSelect.None;
                }
            }
        }

        public bool UpdateTileSelect()
        {
            return false;
        }
        #endregion

        #region Utility
        /// <summary>
        /// Entry and checkpoint differ only in the flag passed to the level; door fields come from
        /// the door picked by GlobalOptions.doorSource and doorNumber. Any other type reads as 0.
        /// </summary>
        int GetStartPoint(Level level, Level.StartPoint variable)
        {
            switch (pointType)
            {
                case PointType.Entry:
                    return level.GetStartpoint(false, variable);

                case PointType.Checkpoint:
                    return level.GetStartpoint(true, variable);

                case PointType.Door:
                    return level.GetDoorStartpoint(
                        GlobalOptions.doorSource,
                        GlobalOptions.doorNumber,
                        variable);

                default: return 0;
            }
        }

        /// <summary>
        /// Entry and checkpoint writes go straight to the level; door writes may first raise up to
        /// two prompts.
        /// </summary>
        void SetStartPoint(Level level, Level.StartPoint variable, int value)
        {
            switch (pointType)
            {
                case PointType.Entry:
                    level.SetStartpoint(false, variable, value);
                    break;

                case PointType.Checkpoint:
                    level.SetStartpoint(true, variable, value);
                    break;

                case PointType.Door:

                    // Slot 0 of the door's stage destination decides whether the door currently
                    // leads to another stage.
                    int doorLevel = level.GetDoorStageDest(GlobalOptions.doorSource, GlobalOptions.doorNumber, 0);

                    // Ask to make door pointers vanilla, once until the next redraw, as below
                    if (!Patches.doors.IsChanged(level.reader) && !level.IsValidDoor(GlobalOptions.doorSource, GlobalOptions.doorNumber) && warningMessageAnswer == DialogResult.None)
                    {
                        // Asked only when the doors patch is not applied to the level's reader,
                        // the door is not valid, and no answer is pending since the last Render;
                        // Yes formats the pointers and resets the answer, so the destination check
                        // and the write still proceed.
                        warningMessageAnswer =
                            MessageBox.Show("This door doesn't exist in the original format.\n" +
                            "\nFormat door pointers now?",
                            "Door editor",
                            MessageBoxButtons.YesNo);

                        if (warningMessageAnswer == DialogResult.Yes)
                        {
                            level.FormatDoorPointers();
                            warningMessageAnswer = DialogResult.None;
                        }
                    }

                    // Ask to change linking door to this one
                    if (level.levelIndex != doorLevel && warningMessageAnswer == DialogResult.None)
                    {
                        // Yes leaves the answer at Yes, so the remaining writes from the same
                        // click skip both prompts but still go through.
                        warningMessageAnswer =
                            MessageBox.Show("Destination for this door is currently in a different stage.\n" +
                            "\nChange destination?",
                            "Door editor",
                            MessageBoxButtons.YesNo);

                        // Slots 0, 1 and 3 get the level index, and slot 2 gets a quarter of it
                        // plus 0x1C; for example, level index 10 gives 2 + 0x1C = 0x1E.
                        if (warningMessageAnswer == DialogResult.Yes)
                        {
                            // Set levelPointer to this one
                            // 0
                            level.SetDoorStageDest(
                            GlobalOptions.doorSource,
                            GlobalOptions.doorNumber,
                            0,
                            level.levelIndex);
                            // 1
                            level.SetDoorStageDest(
                            GlobalOptions.doorSource,
                            GlobalOptions.doorNumber,
                            1,
                            level.levelIndex);
                            // 2
                            level.SetDoorStageDest(
                            GlobalOptions.doorSource,
                            GlobalOptions.doorNumber,
                            2,
                            level.levelIndex / 4 + 0x1C);
                            // 3
                            level.SetDoorStageDest(
                            GlobalOptions.doorSource,
                            GlobalOptions.doorNumber,
                            3,
                            level.levelIndex);

                            // Update GUI
                            GlobalOptions.OnDoorHexBChanged();
                        }
                    }

                    // Don't set the start point if No was selected
                    if (warningMessageAnswer == DialogResult.No)
                        break;

                    // Reached when no prompt was shown or the last answer was Yes; a No leaves the
                    // door unchanged for every remaining write until the next Render.
                    level.SetDoorStartpoint(
                        GlobalOptions.doorSource,
                        GlobalOptions.doorNumber,
                        variable,
                        value);
                    break;
            }
        }

        public override string ToString()
        {
            // For example, a door tool set to boundaries shows "- Door boundaries".
            return "- " + typeDesc[(int)pointType] + " " + (boundaries ? "boundaries" : "start");
        }
        #endregion
    }
}
