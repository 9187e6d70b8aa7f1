/*
 * Rectangle-selection tool for the tile designer. A left drag picks an inclusive block of tiles,
 * which keys can fill, clear or copy, and Ctrl+V enters a paste mode where the copied block floats
 * under the cursor until it is committed. Mouse handlers turn panel pixels plus the camera offset
 * into tile coordinates by dividing by 16. MouseMove records the last tile under the cursor so
 * that a later paste appears there. The drag anchor, the selection, the copy list and the paste
 * fields persist between calls, and pasteMode decides which branch every handler takes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CSMW_Editor.Edit
{
    /// <summary>
    /// Edit rectangle selections
    /// </summary>
    class SelectRect : IEdit
    {
        const bool MULTI_COPY = false;

        /// <summary>
        /// Tile where the current drag started; it is kept across clicks so a shift-click can
        /// extend from it.
        /// </summary>
        Point originalPoint;
        /// <summary>
        /// Measured in tiles; an empty rectangle means nothing is selected, so the fill and copy
        /// loops do no work.
        /// </summary>
        Rectangle selected; // Rectangle end is inclusive
        /// <summary>
        /// Holds the copies made with Ctrl+C; the handlers only ever read and write slot 0.
        /// </summary>
        List<Copy> copyList = new List<Copy>();

        /// <summary>
        /// When true, every input handler acts on the floating paste instead of the selection.
        /// </summary>
        bool pasteMode;
        Copy pasteCopy;
        /// <summary>
        /// Tile where the top left corner of the floating paste sits.
        /// </summary>
        Point pasteLocation;
        Size pasteSize; // Just so the tileSpan doesn't have to be converted from bitmap size every time
        /// <summary>
        /// Offset in tiles from the paste's top left to the point where it was grabbed, so dragging
        /// keeps the same grab point.
        /// </summary>
        Point pasteOriginalPoint;

        /// <summary>
        /// lastTilePointedAt is refreshed on every MouseMove and gives Ctrl+V its drop position.
        /// </summary>
        Point lastCamera, lastTilePointedAt;

        public SelectRect()
        {

        }

        public string Description()
        {
            return
                "Hold left click to select a rectangle." + Environment.NewLine +
                "Mid click to capture a tile selection from the stage." + Environment.NewLine +
                "Press Enter or Space to fill all tiles with currently selected tile." + Environment.NewLine +
                "Press Delete to fill all tiles with the default tile (top left)." + Environment.NewLine +
                "Press Ctrl+C to copy tiles within the rectangle." + Environment.NewLine +
                Environment.NewLine +
                "\tIn paste mode" + Environment.NewLine +
                "Hold left click to move the copy." + Environment.NewLine +
                "Click outside the copied box to validate or press Enter." + Environment.NewLine +
                "Press Delete or Escape to cancel.";
        }

        /// <summary>
        /// A copied block. tiles holds tile values indexed [x, y], bmp is its rendered preview at
        /// 16 pixels per tile, and levelIndex is the level it came from. As a struct it is copied
        /// by value, but the array and Bitmap inside it are shared references.
        /// </summary>
        struct Copy
        {
            public int levelIndex;
            public byte[,] tiles;
            public Bitmap bmp;

            public Copy(int levelIndex, byte[,] tiles, Bitmap bmp)
            {
                this.levelIndex = levelIndex;
                this.tiles = tiles;
                this.bmp = bmp;
            }
        }

        #region Input handling
        /// <summary>
        /// Returns true for every key it handles, including copy and paste, and false for any other
        /// key.
        /// </summary>
        public bool KeyDown(Level level, KeyEventArgs e)
        {
            if (!pasteMode)
            {
                // Delete writes tile 0 over each selected tile; Enter or Space writes the first
                // selected tile from GlobalOptions.
                if (e.KeyData == Keys.Delete)
                {
                    for (int y = 0; y < selected.Height; y++)
                        for (int x = 0; x < selected.Width; x++)
                            level.SetTile(selected.X + x, selected.Y + y, 0);
                }
                else if (e.KeyData == Keys.Enter || e.KeyData == Keys.Space)
                {
                    for (int y = 0; y < selected.Height; y++)
                        for (int x = 0; x < selected.Width; x++)
                            level.SetTile(selected.X + x, selected.Y + y, GlobalOptions.tileSelect[0]);
                }
                else if (e.KeyData == (Keys.Control | Keys.C)) // Copy
                {
                    // An empty selection has nothing to copy, but the key still counts as handled.
                    if (selected.Width <= 0 || selected.Height <= 0)
                        return true;

                    // Each tile is 16 pixels square, so a 3 by 2 selection gives a 48 by 32
                    // preview.
                    Bitmap bmp = new Bitmap(selected.Width * 16, selected.Height * 16);
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        level.Render(g, selected);
                    }
                    Copy copy = new Copy(level.levelIndex, level.GetTiles(selected), bmp);
                    // Slot 0 is reused: an existing copy has its bitmap freed and is replaced,
                    // otherwise the list gains its first entry.
                    int clipboard = 0;
                    if (clipboard >= 0 && clipboard < copyList.Count)
                    {
                        // Copying is only offered outside paste mode, so no paste shows the old
                        // preview.
                        copyList[clipboard].bmp.Dispose();
                        copyList[clipboard] = copy;
                    }
                    else
                        copyList.Add(copy);
                }
                else if (e.KeyData == (Keys.Control | Keys.V)) // Paste
                {
                    // With nothing copied yet, Ctrl+V does nothing but still returns true.
                    int clipboard = 0;
                    if (clipboard >= 0 && clipboard < copyList.Count)
                    {
                        pasteCopy = copyList[clipboard];
                        // The paste appears at the last tile the mouse pointed at, and its size in
                        // tiles is recovered from the preview's width and height divided by 16.
                        pasteLocation = lastTilePointedAt;
                        pasteSize = new Size(pasteCopy.bmp.Width / 16, pasteCopy.bmp.Height / 16);
                        pasteMode = true;
                    }
                }
                else
                    return false;
            }
            else // Paste mode
            {
                // Cancelling leaves the level untouched and clears the selection.
                if (e.KeyData == Keys.Delete || e.KeyData == Keys.Escape)
                {
                    pasteMode = false;
                    selected = new Rectangle();
                }
                else if (e.KeyData == Keys.Return)
                {
                    // Keys.Return and Keys.Enter are the same value, so Enter commits the paste
                    // here.
                    FinishPasting(level);
                }
                else
                    return false;
            }
            return true;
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
        /// Starts a selection or grabs the paste, then always finishes through MouseMove, so the
        /// first click already updates the selection or the paste position.
        /// </summary>
        public bool MouseDown(Level level, MouseEventArgs e, Shift shift, Point camera)
        {
            if (!pasteMode)
            {
                // Use an existing rectangle if holding shift
                if (!shift.HasFlag(Shift.Shift))
                {
                    // Without Shift the clicked tile becomes the new anchor; with Shift the old
                    // anchor stays and the drag extends from it.
                    originalPoint.X = (e.X + camera.X) / 16;
                    originalPoint.Y = (e.Y + camera.Y) / 16;
                }
            }
            else // Paste mode
            {
                // The grab offset is measured in tiles from the paste's top left corner.
                Point paste = new Point(
                    (e.X + camera.X) / 16 - pasteLocation.X,
                    (e.Y + camera.Y) / 16 - pasteLocation.Y);
                pasteOriginalPoint = paste;

                // Casting to uint turns negative offsets into huge values, so one comparison per
                // axis rejects clicks left of or above the paste as well as past its far edges;
                // for example, an offset of -1 fails just like an offset equal to the width.
                if ((uint)paste.X >= pasteSize.Width || (uint)paste.Y >= pasteSize.Height)
                {
                    // Click outside rectangle; confirm, then try click again
                    FinishPasting(level);
                    // FinishPasting clears pasteMode, so the repeated call takes the selection
                    // branch and starts a new rectangle from this click.
                    return MouseDown(level, e, shift, camera);
                }
            }
            return MouseMove(level, e, shift, camera);
        }

        /// <summary>
        /// Returns true only while dragging a selection or a paste; a middle-button pick returns
        /// false because the level's tiles don't change.
        /// </summary>
        public bool MouseMove(Level level, MouseEventArgs e, Shift shift, Point camera)
        {
            lastTilePointedAt = new Point((e.X + camera.X) / 16, (e.Y + camera.Y) / 16);

            if (!pasteMode)
            {
                if (e.Button.HasFlag(MouseButtons.Left))
                {
                    int x = (e.X + camera.X) / 16;
                    int y = (e.Y + camera.Y) / 16;
                    int ox = originalPoint.X;
                    int oy = originalPoint.Y;

                    // Sorting the corners lets a drag go in any direction. For example, anchor
                    // (5,3) and cursor (2,7) give ox 2, x 5, oy 3, y 7, and so a rectangle at
                    // (2,3) sized 4 by 5, with the +1 for inclusive ends.
                    if (x < ox) Swap(ref x, ref ox);
                    if (y < oy) Swap(ref y, ref oy);

                    selected = new Rectangle(ox, oy, x - ox + 1, y - oy + 1);

                    return true;
                }
                else if (e.Button.HasFlag(MouseButtons.Middle))
                {
                    // The middle button copies the tile under the cursor into the first
                    // tile-selection slot and raises the selection update.
                    GlobalOptions.tileSelect[0] = level.GetTile((e.X + camera.X) / 16, (e.Y + camera.Y) / 16);
                    GlobalOptions.OnUpdateTileSelection();
                }
            }
            else
            {
                if (e.Button.HasFlag(MouseButtons.Left))
                {
                    // Subtracting the grab offset keeps the paste under the same point. For
                    // example, grabbed at offset (2,1) with the cursor on tile (10,10), the paste
                    // moves to (8,9).
                    Point paste = new Point(
                    (e.X + camera.X) / 16 - pasteOriginalPoint.X,
                    (e.Y + camera.Y) / 16 - pasteOriginalPoint.Y);
                    pasteLocation = paste;

                    return true;
                }
            }
            return false;
        }

        public bool MouseUp(Level level, MouseEventArgs e, Shift shift, Point camera)
        {
            return false;
        }

        /// <summary>
        /// Converts tile coordinates back to pixels by multiplying by 16 and subtracting the
        /// camera.
        /// </summary>
        public void Render(Level level, Graphics g, Point camera)
        {
            lastCamera = camera;

            if (!pasteMode)
            {
                // With no selection the rectangle has zero size and is drawn at the level origin.
                using (Pen pen = new Pen(Brushes.Red, 2))
                    g.DrawRectangle(pen, new Rectangle(
                        selected.X * 16 - camera.X,
                        selected.Y * 16 - camera.Y,
                        selected.Width * 16,
                        selected.Height * 16));
            }
            else
            {
                Point dest = new Point(pasteLocation.X * 16 - camera.X, pasteLocation.Y * 16 - camera.Y);

                // Paste mode draws the outlined preview over the level; the level's own tiles
                // don't change until FinishPasting.
                using (Pen pen = new Pen(Brushes.MediumPurple, 3))
                    g.DrawRectangle(pen, new Rectangle(dest, pasteCopy.bmp.Size));

                g.DrawImage(pasteCopy.bmp, dest);
            }
        }

        /// <summary>
        /// Activating the tool sets the global multi-select mode to Tile; deactivating it leaves
        /// the mode unchanged.
        /// </summary>
        public void ToolChanged(bool active)
        {
            if (active)
                GlobalOptions.multiSelect = GlobalOptions.MultiSelect.Tile;
        }

        public bool UpdateTileSelect()
        {
            return false;
        }
        #endregion

        #region Utility
        /// <summary>
        /// Writes each copied tile at pasteLocation plus its [x, y] offset, then clears the
        /// selection and leaves paste mode; the copy stays in copyList, so Ctrl+V can place it
        /// again.
        /// </summary>
        void FinishPasting(Level level)
        {
            for (int y = 0; y < pasteSize.Height; y++)
                for (int x = 0; x < pasteSize.Width; x++)
                    level.SetTile(
                        pasteLocation.X + x,
                        pasteLocation.Y + y,
                        pasteCopy.tiles[x, y]);
            
            selected = new Rectangle();
            pasteMode = false;
        }

        void Swap(ref int a, ref int b)
        {
            int temp = a;
            a = b;
            b = temp;
        }

        public override string ToString()
        {
            return "- Rectangle";
        }
        #endregion
    }
}
