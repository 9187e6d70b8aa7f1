/*
 * Edits the entity entries of a Level, one per tile column, each with an index and two one-byte
 * slots, high and low. MouseDown turns the click into tile coordinates, fetches that column's
 * entry, changes it by button and writes it back with SetEntity. MouseMove repeats this only while
 * a button is held. The chosen entity type lives in GlobalOptions.entitySelect, and ToolChanged
 * switches the multi-select mode to Entity. Render outlines filled slots for 32 columns starting
 * at the camera's tile column.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CSMW_Editor.Edit
{
    class EntityPlacement : IEdit
    {
        public EntityPlacement() { }

        public string Description()
        {
            return "Left click to place entity within this chunk's column." + Environment.NewLine +
                "Mid click to capture entity selection from this chunk's column." + Environment.NewLine +
                "Right click remove entity within this chunk's column." + Environment.NewLine +
                Environment.NewLine +
                "NOTE: You can only place entities in 63 different columns.";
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

        public bool MouseDown(Level level, MouseEventArgs e, Shift shift, Point camera)
        {
            Point mouse = new Point((e.X + camera.X) / 16, (e.Y + camera.Y) / 16);
            Level.EntityPlacement entity = level.GetEntity(mouse.X);

            if (e.Button.HasFlag(MouseButtons.Left))
            {
                // Place this entity here
                if(entity.index == 0)
                {
                    entity.index = (byte) level.GetNewEntityIndex();
                    if (entity.index == 255)
                    {
                        MessageBox.Show("Can't allocate entity indexes for more than 63 columns.");
                        return false;
                    }
                    entity.high = 255;
                    entity.low = 255;
                }

                // Rows 0 to 14 fill the high slot and lower rows the low slot, each as a row value
                // times 16 plus entitySelect. E.g. row 3 with selection 5 gives 53. The byte cast
                // keeps only the low 8 bits, so row 15 with selection 5 gives 261, stored as 5.
                if (mouse.Y > 14)
                {
                    entity.low = (byte)((mouse.Y + 1) * 16 + GlobalOptions.entitySelect);
                }
                else
                {
                    entity.high = (byte)(mouse.Y * 16 + GlobalOptions.entitySelect);
                }
            }
            else if (e.Button.HasFlag(MouseButtons.Right))
            {
                // A column with no entry has nothing to remove, so the method returns before
                // SetEntity.
                if (entity.index == 0)
                    return false;

                // Remove this entity
                if (mouse.Y > 14)
                {
                    entity.low = 255;
                }
                else
                {
                    entity.high = 255;
                }
                // If no more entities within this column, remove it
                if (entity.high == 255 && entity.low == 255)
                {
                    entity = new Level.EntityPlacement();
                }
            }
            else if (e.Button.HasFlag(MouseButtons.Middle))
            {
                // The low nibble of a slot gives back the entitySelect value added when placing.
                // Empty slots (255) leave the selection as it was. This branch still writes the
                // unchanged entry back and returns true.
                if(entity.index != 0)
                {
                    if(mouse.Y > 14)
                    {
                        if(entity.low != 255)
                        {
                            // Select this entity
                            GlobalOptions.entitySelect = entity.low & 15;
                        }
                    }
                    else
                    {
                        if (entity.high != 255)
                        {
                            // Select this entity
                            GlobalOptions.entitySelect = entity.high & 15;
                        }
                    }
                }
            }
            else
            {
                // Any other button returns before SetEntity, so the level is left as it was.
                return false;
            }
            level.SetEntity(mouse.X, entity);
            return true;
        }

        public bool MouseMove(Level level, MouseEventArgs e, Shift shift, Point camera)
        {
            return e.Button != MouseButtons.None && MouseDown(level, e, shift, camera);
        }

        public bool MouseUp(Level level, MouseEventArgs e, Shift shift, Point camera)
        {
            return false;
        }

        public void Render(Level level, Graphics g, Point camera)
        {
            int x = camera.X / 16;
            Pen pen = new Pen(Brushes.DarkGoldenrod, 3);
            // One screen width is taken as 32 tile columns. Columns with no entry (index 0) are
            // skipped.
            for (int i = 0; i < 32; i++)
            {
                Level.EntityPlacement entity = level.GetEntity(x + i);
                if (entity.index == 0) continue;

                if (entity.HasHigh)
                {
                    g.DrawRectangle(pen, new Rectangle(i * 16, entity.GetHighYCoordinate(), 15, 15));
                }
                if (entity.HasLow)
                {
                    g.DrawRectangle(pen, new Rectangle(i * 16, entity.GetLowYCoordinate(), 15, 15));
                }
            }
            pen.Dispose();
        }

        public void ToolChanged(bool active)
        {
            if (active)
                GlobalOptions.multiSelect = GlobalOptions.MultiSelect.Entity;
        }

        public bool UpdateTileSelect() { return false; }

        public override string ToString()
        {
            return "- Entity placement";
        }
    }
}
