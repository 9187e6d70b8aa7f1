/*
 * Tool that paints single tiles. A left or right press or drag writes a tile at the cursor's tile
 * coordinates through Level.SetTile. A mid click copies the tile under the cursor into
 * GlobalOptions.tileSelect[0]. MouseMove also keeps a grid-snapped cursor marker that Render
 * outlines in red.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CSMW_Editor.Edit
{
    class Paint : IEdit
    {
        /// <summary>
        /// Screen position of the hovered tile, snapped down to a multiple of 16 with no camera
        /// offset added; e.g. mouse (37, 50) gives (32, 48).
        /// </summary>
        Point mouseOver;

        public Paint()
        {
            
        }

        public string Description()
        {
            return "Left click to replace a tile with selected tile." + Environment.NewLine +
                "Right click to replace a tile with default tile (top left)." + Environment.NewLine +
                "Mid click to capture a tile selection from the stage.";
        }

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

        public bool MouseDown(Level level, MouseEventArgs e, Shift shift, System.Drawing.Point camera)
        {
            if ((e.Button & (MouseButtons.Left | MouseButtons.Right)) != 0)
            {
                // Right takes priority when both buttons are held and paints tile 0. Only the
                // first entry of tileSelect is used.
                int tileID = ((e.Button & MouseButtons.Right) != 0) ? 0 : GlobalOptions.tileSelect[0];

                // Apply tile selection
                level.SetTile((e.X + camera.X) / 16, (e.Y + camera.Y) / 16, tileID);
                return true;
            }
            else if (e.Button.HasFlag(MouseButtons.Middle))
            {
                // After the capture, OnUpdateTileSelection announces the new selection. False is
                // returned because the level did not change.
                GlobalOptions.tileSelect[0] = level.GetTile((e.X + camera.X) / 16, (e.Y + camera.Y) / 16);
                GlobalOptions.OnUpdateTileSelection();
            }
            return false;
        }

        public bool MouseMove(Level level, MouseEventArgs e, Shift shift, Point camera)
        {
            Point oldMouse = mouseOver;
            // The marker is updated before any painting, so Render draws it at the new tile even
            // when the same move also paints.
            mouseOver = new Point(e.X & ~0x0F, e.Y & ~0x0F);

            if (e.Button != MouseButtons.None && MouseDown(level, e, shift, camera))
                return true;

            // Nothing was painted, so a redraw is asked for only when the cursor moved to another
            // tile and its marker must follow.
            return oldMouse != mouseOver;
        }

        public bool MouseUp(Level level, MouseEventArgs e, Shift shift, Point camera)
        {
            return false;
        }

        public void Render(Level level, Graphics g, Point camera)
        {
            using (Pen pen = new Pen(Brushes.Red, 3))
                g.DrawRectangle(pen, new Rectangle(mouseOver.X, mouseOver.Y, 15, 15));
        }

        public void ToolChanged(bool active)
        {
            if(active) 
                GlobalOptions.multiSelect = GlobalOptions.MultiSelect.Tile;
        }

        public bool UpdateTileSelect() { return false; }

        public override string ToString()
        {
            return "- Paint";
        }
    }
}
