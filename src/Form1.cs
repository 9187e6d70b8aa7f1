/*
 * Main editor window for a NES ROM: opening a file wraps its bytes in a NesRomReader, and picking
 * a stage builds a Level that is drawn one 32×28-tile window at a time into alternating bitmaps.
 * Mouse and key events on the level view go to the IEdit tool chosen in listTools, and each tool
 * call returns whether a redraw is needed. Selections are shared through static GlobalOptions
 * fields and events; the side panel shows quick tiles, entities, door destinations or path nodes
 * according to GlobalOptions.multiSelect. Most handlers do nothing until a level is loaded, and
 * saving writes reader.data back to disk.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CSMW_Editor.Edit;

namespace CSMW_Editor
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The designer's window title, captured in Form1_Load before any stage is loaded.
        /// LoadLevel rebuilds Text from it on every load, so stage names replace each other instead
        /// of piling up.
        /// </summary>
        string formTitle;

        private void Form1_Load(object sender, EventArgs e)
        {
            formTitle = Text;
            int index = 0;
            // Seven worlds of four entries give menu positions 0 to 27, equal to the level
            // indexes. SelectStage relies on this when it indexes DropDownItems directly. The
            // world map entry sits at position 28 but loads level index -1.
            for (int i = 1; i < 8; i++)
            {
                AddStageMenuItem($"{i}-1", index++);
                AddStageMenuItem($"{i}-2", index++);
                AddStageMenuItem($"{i}-3", index++);
                AddStageMenuItem($"{i}-Fort", index++);
            }
            AddStageMenuItem("World map", -1);

            AddCheckedOption("Lock duplicate chunks", GlobalOptions.lockDuplicateChunks);
            AddCheckedOption("Chunk grid", GlobalOptions.chunkGrid);
            AddCheckedOption("Show entity sprites", GlobalOptions.showEntitySprites);

            // A 16×16 red outline. Its parent is set to picTileSet, so its Location is in tileset
            // pixels, and the transparent background lets the tile under it show through.
            Bitmap tileSelection = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(tileSelection))
            {
                g.DrawRectangle(new Pen(Brushes.Red, 2), new Rectangle(0, 0, 16, 16));
            }
            picTileSelected.Image = tileSelection;
            picTileSelected.BackColor = Color.Transparent;
            picTileSelected.Parent = picTileSet;
            picTileSelected.Location = new Point(0, 0);
            GlobalOptions.UpdateTileSelection += HighlightSelectedTiles;


            // The 128×128 picture holds a 4×4 grid of 32-pixel cells, one per quick tile or entity
            // slot.
            picMultiSelect.Image = new Bitmap(128, 128);
            GlobalOptions.UpdateMultiSelect += RenderMultiSelect;
            GlobalOptions.UpdateEntitySelection += RenderMultiSelect;
            lblSelectedDescription.Text = string.Empty;


            // The list shows these objects directly, and listTools_SelectedValueChanged casts the
            // selected item to IEdit. Each StartingPoint type is added twice, once with each value
            // of its second argument.
            listTools.Items.Add(new Paint());
            listTools.Items.Add(new SelectRect());
            listTools.Items.Add(new ChunkManager());
            listTools.Items.Add(new EntityPlacement());
            listTools.Items.Add(new StartingPoint(StartingPoint.PointType.Entry, false));
            listTools.Items.Add(new StartingPoint(StartingPoint.PointType.Entry, true));
            listTools.Items.Add(new StartingPoint(StartingPoint.PointType.Checkpoint, false));
            listTools.Items.Add(new StartingPoint(StartingPoint.PointType.Checkpoint, true));
            listTools.Items.Add(new StartingPoint(StartingPoint.PointType.Door, false));
            listTools.Items.Add(new StartingPoint(StartingPoint.PointType.Door, true));
            listTools.Items.Add(new PathEdit());

            // The 28 names match the 28 stage indexes in the Stage menu, so a list position
            // doubles as the door's source stage index.
            for (int i = 0; i < 28; i++)
            {
                listDoorSource.Items.Add(Level.GetLevelName(i));
            }
            listDoorSource.SelectedIndex = 0;
            listDoorNumber.SelectedIndex = 0;
            GlobalOptions.DoorHexBChanged += DoorHexBChanged;

            // "Show all" takes position 0, so path n sits at position n+1.
            // listPath_SelectedIndexChanged subtracts one, which turns "Show all" into -1.
            listPath.Items.Add("Show all");
            for (int i = 0; i < 30; i++)
            {
                listPath.Items.Add(i.ToString());
            }
            listPath.SelectedIndex = 0;
            comboPathSprite.Items.AddRange(PathEdit.spriteNames.ToArray());
            GlobalOptions.UpdatePathSelect += GlobalOptions_UpdatePathSelect;
            GlobalOptions.UpdateSelectedNode += GlobalOptions_UpdateSelectedNode;
            // The form sees keys before the focused control does, so tool keys and quick-tile
            // hotkeys also fire while a list or the door text box has focus.
            KeyPreview = true;
        }

        #region Stage
        /// <summary>
        /// The checked stage item, kept so a new choice can uncheck it and only one stage stays
        /// checked.
        /// </summary>
        ToolStripMenuItem activeStage;
        int activeStageIndex;

        /// <summary>
        /// Each click handler captures its own index. It uses that index to load the level, so the
        /// world map item loads index -1 even though it sits at menu position 28.
        /// </summary>
        void AddStageMenuItem(string text, int index)
        {
            stageToolStripMenuItem.DropDownItems.Add(text, null, delegate (object sender, EventArgs e)
            {
                if (activeStage != null) activeStage.Checked = false;
                ToolStripMenuItem item = (ToolStripMenuItem) sender;
                activeStageIndex = index;
                item.Checked = true;
                activeStage = item;
                LoadLevel(index);
            });
        }

        void SelectStage(int index)
        {
            // Stage indexes from 28 up have no menu entry of their own. btnDoorGoto can ask for
            // them, because a masked destination byte can be any value.
            if (index >= 28)
            {
                MessageBox.Show("Not supported");
                return;
            }

            if (activeStage != null) activeStage.Checked = false;
            // Assumes that menu position equals level index, which holds for 0 to 27 as Form1_Load
            // builds them.
            ToolStripMenuItem item = (ToolStripMenuItem) stageToolStripMenuItem.DropDownItems[index];
            activeStageIndex = index;
            item.Checked = true;
            activeStage = item;
            LoadLevel(index);
        }
        #endregion

        #region Saving

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Nes ROM file (*.nes)|*.nes";
            dlg.Title = "Select a CSMW ROM file";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                filename = dlg.FileName;
                // The whole ROM is held in memory, and every edit goes into reader.data until Save
                // writes it out.
                reader = new NesRomReader(File.ReadAllBytes(dlg.FileName), 16);
                SelectStage(0);
                // Refreshes the door text box and label from the newly loaded level.
                GlobalOptions.OnDoorHexBChanged();
            }
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // filename stays empty until Open or Save As sets it, so the first Save falls through
            // to Save As.
            if (filename == string.Empty)
            {
                saveAsToolStripMenuItem_Click(sender, e);
                return;
            }
            File.WriteAllBytes(filename, reader.data);
        }

        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "Nes ROM file (*.nes)|*.nes";
            dlg.Title = "Select a CSMW ROM file";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                filename = dlg.FileName;
                File.WriteAllBytes(filename, reader.data);
            }
        }

        string filename = string.Empty;
        #endregion

        #region PictureBox+Scrollbar
        private void hScrollBar1_ValueChanged(object sender, EventArgs e)
        {
            RenderLevel();
        }

        /// <summary>
        /// The point is clamped into the picture and the camera offset is passed along, so the tool
        /// can turn view pixels into level pixels. The tool's return value decides whether to
        /// redraw.
        /// </summary>
        private void picLevel_MouseDown(object sender, MouseEventArgs e)
        {
            if (editTool != null && level != null)
            {
                if (editTool.MouseDown(level, ForceMouseInbound(e, picLevel.Width, picLevel.Height), shift, GetCamera()))
                    RenderLevel();
            }
        }

        private void picLevel_MouseUp(object sender, MouseEventArgs e)
        {
            if (editTool != null && level != null)
            {
                if (editTool.MouseUp(level, ForceMouseInbound(e, picLevel.Width, picLevel.Height), shift, GetCamera()))
                    RenderLevel();
            }
        }

        private void picLevel_MouseMove(object sender, MouseEventArgs e)
        {
            if (editTool != null && level != null)
            {
                if (editTool.MouseMove(level, ForceMouseInbound(e, picLevel.Width, picLevel.Height), shift, GetCamera()))
                    RenderLevel();
            }
        }

        private void Form1_KeyDown(object sender, KeyEventArgs e)
        {
            // Mouse events carry no modifier state, so it is rebuilt here on every key down and
            // key up. The mouse handlers then pass the current Shift, Ctrl and Alt mix to the
            // tool.
            shift = (e.Shift ? Shift.Shift : 0) | (e.Control ? Shift.Ctrl : 0) | (e.Alt ? Shift.Alt : 0);
            // Runs before the tool sees the key, so a hotkey changes the selection even while a
            // tool also reacts to that key.
            QuickTileHotkey(e);

            if (editTool != null && level != null)
            {
                if (editTool.KeyDown(level, e))
                    RenderLevel();
            }
        }

        private void Form1_KeyUp(object sender, KeyEventArgs e)
        {
            shift = (e.Shift ? Shift.Shift : 0) | (e.Control ? Shift.Ctrl : 0) | (e.Alt ? Shift.Alt : 0);
            if (editTool != null && level != null)
            {
                if (editTool.KeyUp(level, e))
                    RenderLevel();
            }
        }

        private void Form1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (editTool != null && level != null)
            {
                if (editTool.KeyPress(level, e, shift))
                    RenderLevel();
            }
        }

        /// <summary>
        /// Re-renders when the window regains focus, so changes that child editor windows made to
        /// the same level, charset or selection show up here.
        /// </summary>
        private void Form1_Activated(object sender, EventArgs e)
        {
            if (level != null)
            {
                RenderMultiSelect();
                picTileSet.Image = charset.Render();
                RenderLevel();
            }
        }

        private void listTools_SelectedValueChanged(object sender, EventArgs e)
        {
            if (listTools.SelectedItems.Count > 0)
            {
                // The old tool hears ToolChanged(false) before the new one hears
                // ToolChanged(true). When nothing is selected the tool stays as it was, but the
                // view is still redrawn.
                editTool?.ToolChanged(false);

                editTool = (IEdit)listTools.SelectedItem;

                editTool.ToolChanged(true);
            }
            RenderLevel();
        }

        private void btnToolDesc_Click(object sender, EventArgs e)
        {
            if (editTool != null)
            {
                MessageBox.Show(editTool.Description());
            }
        }

        
        #region GlobalOptions.multiSelect
        private void picMultiSelect_MouseDown(object sender, MouseEventArgs e)
        {
            switch (GlobalOptions.multiSelect)
            {
                case GlobalOptions.MultiSelect.Tile:
                    {
                        // The cell is column X/32 plus four times row Y/32. For example, X=70 and
                        // Y=100 give 2 + (3<<2) = 14. The & 3 wraps drags past the edge: X=130
                        // gives column 4&3 = 0.
                        int quick = (e.X / 32 & 3) + ((e.Y / 32 & 3) << 2);
                        GlobalOptions.tileSelect[0] = GlobalOptions.GetQuickTile(quick);
                        GlobalOptions.quickTileSelected = quick;
                        // Raises UpdateTileSelection, which moves the tileset marker in
                        // HighlightSelectedTiles.
                        GlobalOptions.OnUpdateTileSelection();
                        break;
                    }
                case GlobalOptions.MultiSelect.Entity:
                    {
                        int entity = (e.X / 32 & 3) + ((e.Y / 32 & 3) << 2);
                        GlobalOptions.entitySelect = entity;
                        break;
                    }
            }
        }

        /// <summary>
        /// Redraws the 4×4 grid for the current multi-select mode and shows the matching side
        /// panel. Door and Path modes only swap panels and leave the picture unchanged.
        /// </summary>
        void RenderMultiSelect()
        {
            if (level == null)
                return;
            using (Graphics g = Graphics.FromImage(picMultiSelect.Image))
            {
                g.InterpolationMode = InterpolationMode.NearestNeighbor;
                switch (GlobalOptions.multiSelect)
                {
                    case GlobalOptions.MultiSelect.None:
                        ShowPanel(null);
                        break;
                    case GlobalOptions.MultiSelect.Tile:
                        {
                            Bitmap tileset = level.charset.previousBitmap;
                            int i = 0;
                            for (int y = 0; y < 4; y++)
                                for (int x = 0; x < 4; x++)
                                {
                                    int tile = GlobalOptions.GetQuickTile(i++);
                                    // A tile number packs its column into the low nibble and its
                                    // row into the high nibble of the 16×16-tile sheet. For
                                    // example, 0x3A is column 10, row 3.
                                    int tx = (tile & 15);
                                    int ty = (tile >> 4);
                                    // Each 16-pixel tile is scaled into a 32-pixel cell. The
                                    // source is moved back half a pixel so that nearest-neighbour
                                    // sampling lands on pixel centres. For tile 0x3A the source
                                    // starts at (159.5, 47.5).
                                    g.DrawImage(tileset,
                                        new RectangleF(x * 32, y * 32, 32, 32),
                                        new RectangleF(tx * 16 - 0.5f, ty * 16 - 0.5f, 16, 16),
                                        GraphicsUnit.Pixel);
                                }
                            int quick = GlobalOptions.quickTileSelected;
                            // Frames the active slot: slot 6 sits at (64, 32).
                            g.DrawRectangle(new Pen(Brushes.Red, 3),
                                (quick & 3) * 32, (quick >> 2) * 32, 32, 32);
                            int quickTile = GlobalOptions.GetQuickTile(quick);
                            lblSelectedDescription.Text = $"Behavior for tile {quickTile.ToString("x2")}:\n" +
                                $"  {TileBehavior.GetBehaviorDescription(reader, level.GetProperty(quickTile, Level.PropertyEnum.behavior))}";
                            ShowPanel(panelHotkeys);
                            break;
                        }
                    case GlobalOptions.MultiSelect.Entity:
                        {
                            // Clears to the first palette colour, because sprites smaller than a
                            // cell leave part of the cell undrawn.
                            g.Clear(level.charset.palettes[0]);
                            int i = 0;
                            for (int y = 0; y < 4; y++)
                                for (int x = 0; x < 4; x++)
                                {
                                    var spr = EntityGraphics.GetEntitySprite(level, level.GetEntityIndex(i++));
                                    Size sz = spr.rect.Size;
                                    // Sprites are cropped to one 32-pixel cell and centred in it.
                                    // A 16×24 sprite is drawn at offset (8, 4) in its cell.
                                    if (sz.Width > 32) sz.Width = 32;
                                    if (sz.Height > 32) sz.Height = 32;
                                    g.DrawImage(spr.bmp,
                                        new Rectangle(x * 32 + (32 - sz.Width) / 2, y * 32 + (32 - sz.Height) / 2, sz.Width, sz.Height),
                                        new Rectangle(0, 0, sz.Width, sz.Height),
                                        GraphicsUnit.Pixel);
                                }
                            int entity = GlobalOptions.entitySelect;
                            g.DrawRectangle(new Pen(Brushes.Red, 3),
                                (entity & 3) * 32, (entity >> 2) * 32, 32, 32);
                            int entityID = level.GetEntityIndex(entity);
                            // entityID indexes entityName directly.
                            lblSelectedDescription.Text = $"Entity {entityID.ToString("x2")}:\n  {EntityGraphics.entityName[entityID]}";
                            ShowPanel(panelHotkeys);
                            break;
                        }
                    case GlobalOptions.MultiSelect.Door:
                        ShowPanel(panelDoor);
                        break;
                    case GlobalOptions.MultiSelect.Path:
                        ShowPanel(panelPath);
                        break;
                }
                picMultiSelect.Refresh();
            }
        }


        /// <summary>
        /// Acts only when hiding everything or when the requested panel is still hidden, so
        /// repeated calls for a visible panel leave it where it is. panelBaseModel is never shown;
        /// it only marks where the panel goes, three pixels up and left.
        /// </summary>
        private void ShowPanel(Panel panel)
        {
            if (panel == null || !panel.Visible)
            {
                if (panel != null)
                {
                    Point p = panelBaseModel.Location;
                    p.Offset(-3, -3);
                    panel.Location = p;
                }
                // At most one of the three panels stays visible, and passing null hides them all.
                panelDoor.Visible = (panel == panelDoor);
                panelHotkeys.Visible = (panel == panelHotkeys);
                panelPath.Visible = (panel == panelPath);
            }
        }

        private void picMultiSelect_MouseMove(object sender, MouseEventArgs e)
        {
            // Dragging with any button held keeps picking cells, using the same wrap-around
            // arithmetic as a click.
            if (e.Button != MouseButtons.None)
                picMultiSelect_MouseDown(sender, e);
        }

        private void QuickTileHotkey(KeyEventArgs e)
        {
            int hotkey;
            // KeyData includes modifier flags, so only unmodified keys match. Ctrl+S arrives as
            // Control|S and leaves the selection alone.
            switch (e.KeyData)
            {
                // The four keyboard rows 1234, QWER, ASDF and ZXCV map to the four rows of the
                // on-screen grid, slots 0 to 15.
                case (Keys.D1):
                    hotkey = 0;
                    break;
                case (Keys.D2):
                    hotkey = 1;
                    break;
                case (Keys.D3):
                    hotkey = 2;
                    break;
                case (Keys.D4):
                    hotkey = 3;
                    break;

                case (Keys.Q):
                    hotkey = 4;
                    break;
                case (Keys.W):
                    hotkey = 5;
                    break;
                case (Keys.E):
                    hotkey = 6;
                    break;
                case (Keys.R):
                    hotkey = 7;
                    break;

                case (Keys.A):
                    hotkey = 8;
                    break;
                case (Keys.S):
                    hotkey = 9;
                    break;
                case (Keys.D):
                    hotkey = 10;
                    break;
                case (Keys.F):
                    hotkey = 11;
                    break;

                case (Keys.Z):
                    hotkey = 12;
                    break;
                case (Keys.X):
                    hotkey = 13;
                    break;
                case (Keys.C):
                    hotkey = 14;
                    break;
                case (Keys.V):
                    hotkey = 15;
                    break;

                default:
                    return;
            }
            switch (GlobalOptions.multiSelect)
            {
                case GlobalOptions.MultiSelect.Tile:
                    // The same steps as a click in picMultiSelect, so a hotkey and a click both
                    // pick a slot.
                    GlobalOptions.quickTileSelected = hotkey;
                    GlobalOptions.tileSelect[0] = GlobalOptions.GetQuickTile(hotkey);
                    GlobalOptions.OnUpdateTileSelection();
                    break;
                case GlobalOptions.MultiSelect.Entity:
                    GlobalOptions.entitySelect = hotkey;
                    break;
            }
        }
        #endregion

        #region picMultiSelect DoorStuff
        private void listDoorSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Raises DoorHexBChanged so the text box and destination label show the newly chosen
            // door before the view is redrawn.
            GlobalOptions.doorSource = listDoorSource.SelectedIndex;
            GlobalOptions.OnDoorHexBChanged();
            RenderLevel();
            // The hex box can be edited only when the level reports that this source and door pair
            // exists.
            if (level != null)
                txtDoorHexB.Enabled = level.IsValidDoor(GlobalOptions.doorSource, GlobalOptions.doorNumber);
        }

        private void listDoorNumber_SelectedIndexChanged(object sender, EventArgs e)
        {
            GlobalOptions.doorNumber = listDoorNumber.SelectedIndex;
            GlobalOptions.OnDoorHexBChanged();
            RenderLevel();
            if (level != null)
                txtDoorHexB.Enabled = level.IsValidDoor(GlobalOptions.doorSource, GlobalOptions.doorNumber);
        }

        private void btnDoorGoto_Click(object sender, EventArgs e)
        {
            int source = listDoorSource.SelectedIndex;
            int door = listDoorNumber.SelectedIndex;

            // Joins a low byte and a high byte into a pixel X, keeps 15 bits, steps back 256
            // pixels and divides by 16 to get scrollbar columns. For example, low 0x40 and high
            // 0x03 give 832, then 576, then column 36.
            int xcoord = level.GetDoorStartpoint(source, door, Level.StartPoint.MarioXlow) + (level.GetDoorStartpoint(source, door, Level.StartPoint.CameraXhigh) << 8);
            xcoord = xcoord & 0x7FFF;
            xcoord -= 256;
            xcoord = xcoord / 16; // to scrollbar value

            // Every door value is read before this call, because SelectStage replaces the level.
            // The destination byte is masked with 0xDF, the same mask DoorHexBChanged uses for its
            // label.
            SelectStage(level.GetDoorStageDest(source, door, 0) & 0xDF);

            // Set after the stage loads, because LoadLevel resets Maximum for the new level. A
            // negative result clamps to 0, and one past Maximum clamps to Maximum.
            if (xcoord < 0)
                hScrollBar1.Value = 0;
            else if (xcoord > hScrollBar1.Maximum)
                hScrollBar1.Value = hScrollBar1.Maximum;
            else
                hScrollBar1.Value = xcoord;
        }

        /// <summary>
        /// Set while the user's typed bytes are written. It stops DoorHexBChanged from rewriting
        /// the text box mid-typing, which would reformat the text and move the caret; the
        /// destination label still follows.
        /// </summary>
        bool changingDoorHexB = false;
        private void txtDoorHexB_TextChanged(object sender, EventArgs e)
        {
            changingDoorHexB = true;
            // A null result means the text does not parse, so nothing is written until the user
            // finishes typing valid hex.
            byte[] hex = Hex.ConvertFromHexString(txtDoorHexB.Text);
            if (hex != null)
            {
                int source = GlobalOptions.doorSource;
                int door = GlobalOptions.doorNumber;
                // At most four bytes are written. Typing fewer leaves the remaining destination
                // bytes as they were.
                for (int i = 0; i < hex.Length && i < 4; i++)
                    level.SetDoorStageDest(source, door, i, hex[i]);
                GlobalOptions.OnDoorHexBChanged();
            }
            changingDoorHexB = false;
        }

        /// <summary>
        /// Reads the four destination bytes of the selected door back from the level. This keeps
        /// the text box and label in step with whatever changed the selection or the data.
        /// </summary>
        void DoorHexBChanged()
        {
            if (level != null)
            {
                byte[] output = new byte[4];
                int source = GlobalOptions.doorSource;
                int door = GlobalOptions.doorNumber;
                for (int i = 0; i < output.Length; i++)
                    output[i] = (byte)level.GetDoorStageDest(source, door, i);
                if (!changingDoorHexB)
                    txtDoorHexB.Text = Hex.ConvertToHexString(output);
                // Only the first byte names the stage, after the same 0xDF mask that btnDoorGoto
                // applies.
                lblDoorDest.Text = $"Stage destination: {Level.GetLevelName(output[0] & 0xDF)}";
            }
        }
        #endregion

        #region radial
        /// <summary>
        /// Set while code changes the path lists or the animation box, so the SelectedIndexChanged
        /// events that those changes raise do not run the user handlers again.
        /// </summary>
        bool changingPath = false;

        private void listPath_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!changingPath && level != null)
            {
                changingPath = true;
                // "Show all" at position 0 becomes -1, and path n at position n+1 becomes n.
                GlobalOptions.pathSelect = listPath.SelectedIndex - 1;
                RenderLevel();
                // The node list is filled only for a real path and only while PathEdit is the
                // active tool, because the script comes from that tool.
                if (GlobalOptions.pathSelect >= 0 && editTool is PathEdit)
                {
                    List<PathEdit.PathScriptLine> ps = ((PathEdit) editTool).GetPathScript(reader, GlobalOptions.pathSelect, false);
                    listPathNode.Items.Clear();
                    listPathNode.Items.AddRange(ps.ToArray());
                }
                changingPath = false;
            }
        }

        private void listPathNode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!changingPath && level != null)
            {
                changingPath = true;
                // The list items are PathScriptLine objects, so the selection becomes the shared
                // node directly.
                GlobalOptions.selectedNode = ((PathEdit.PathScriptLine) listPathNode.SelectedItem);
                GlobalOptions.OnSelectedNodeChanged();
                // The guard skips GlobalOptions_UpdateSelectedNode, so the animation is shown here.
                comboPathSprite.SelectedIndex = PathEdit.spriteNames.FindIndex(sn => sn.index == GlobalOptions.selectedNode.sprite);
                RenderLevel();
                changingPath = false;
            }
        }

        private void comboPathSprite_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With no node selected, there is nothing to give the animation to.
            if (!changingPath && level != null && GlobalOptions.selectedNode != null)
            {
                PathEdit.SpriteName sn = (PathEdit.SpriteName) comboPathSprite.SelectedItem;
                GlobalOptions.selectedNode.sprite = (byte) (sn.index);
                // Tells PathEdit to write the scripts back, as its own node edits do.
                GlobalOptions.OnSelectedNodeChanged();
            }
        }

        /// <summary>
        /// The node list is cleared, rebuilt from the node's own list and re-selected under the
        /// changingPath guard, so those changes do not trigger listPathNode_SelectedIndexChanged.
        /// </summary>
        private void GlobalOptions_UpdateSelectedNode()
        {
            if (!changingPath && level != null)
            {
                PathEdit.PathScriptLine node = GlobalOptions.selectedNode;
                changingPath = true;
                listPathNode.Items.Clear();
                if (node != null)
                {
                    listPathNode.Items.AddRange(node.baseList.ToArray());
                    listPathNode.SelectedIndex = node.listIndex;
                    int index = PathEdit.spriteNames.FindIndex((PathEdit.SpriteName sn) => { return sn.index == node.sprite; });
                    comboPathSprite.SelectedIndex = index;
                }
                changingPath = false;
            }
        }

        private void GlobalOptions_UpdatePathSelect()
        {
        }
        #endregion
        #endregion

        #region Options
        /// <summary>
        /// The menu item starts in the option's current state. CheckOnClick flips the check before
        /// the click handler runs, so option.Value takes the new state and the view redraws.
        /// </summary>
        void AddCheckedOption(string title, NullableClass<bool> option)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(title, null, delegate (object sender, EventArgs e)
            {
                var menuItem = (ToolStripMenuItem) sender;
                option.Value = menuItem.Checked;
                RenderLevel();
            });
            item.CheckOnClick = true;
            item.Checked = option.Value;
            optionsToolStripMenuItem.DropDownItems.Add(item);
        }
        #endregion

        #region Other
        private void tilesetEditorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each child window receives the current level or reader. Their edits show up here
            // once Form1_Activated redraws.
            FrmTileset f = new FrmTileset(level);
            f.Show(this);
        }

        private void entityListEditorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FrmEntityList f = new FrmEntityList(level);
            f.Show(this);
        }

        private void titleScreenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FrmTitleScreen f = new FrmTitleScreen(reader);
            f.Show(this);
        }

        private void musicSelectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FrmMusicSelect f = new FrmMusicSelect(reader, level.levelIndex);
            f.Show(this);
        }

        private void emulateAtEntryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FrmEmulate f = new FrmEmulate(level);
            f.Show(this);
        }
        #endregion

        #region TileSelect
        private void picTileSet_MouseDown(object sender, MouseEventArgs e)
        {
            // A click on the tileset always selects a single tile.
            GlobalOptions.tileSelect.Clear();
            // Turns pixels into a tile number: the X column goes into the low nibble, and the Y
            // pixel masked to 0xF0 is already row × 16. For example, X=165 and Y=50 give 10 + 48 =
            // 0x3A. Drags outside 0 to 255 wrap around.
            GlobalOptions.tileSelect.Add((e.X & 0xF0) / 16 + (e.Y & 0xF0));
            GlobalOptions.OnUpdateTileSelection();
        }

        private void HighlightSelectedTiles()
        {
            int t = GlobalOptions.tileSelect[0];
            // The reverse of the click mapping: 0x3A puts the marker at (160, 48).
            picTileSelected.Location = new Point((t & 15) * 16, t & 0xF0);

            // Whatever tile is picked is also stored in the active quick slot, so clicking the
            // tileset reassigns the current hotkey.
            GlobalOptions.SetQuickTile(GlobalOptions.quickTileSelected, t);
        }

        private void picTileSet_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.None)
                picTileSet_MouseDown(sender, e);
        }
        #endregion

        #region Edit
        /// <summary>
        /// The modifier keys at the last key event, passed to every tool call.
        /// </summary>
        Shift shift;

        Point GetCamera()
        {
            // One scrollbar step is one 16-pixel column, so a value of 36 puts the camera at
            // X=576.
            return new Point(hScrollBar1.Value * 16, 0);
        }

        /// <summary>
        /// While the mouse is captured during a drag it can report points outside the picture. Each
        /// point is clamped to the last valid pixel, so with width 512, X=600 becomes 511 and X=-3
        /// becomes 0.
        /// </summary>
        MouseEventArgs ForceMouseInbound(MouseEventArgs e, int width, int height)
        {
            Point p = e.Location;
            if (p.X < 0)
                p.X = 0;
            if (p.Y < 0)
                p.Y = 0;
            if (p.X >= width)
                p.X = width - 1;
            if (p.Y >= height)
                p.Y = height - 1;
            return new MouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta);
        }
        #endregion

        #region Level
        NesRomReader reader;
        CharSet charset;
        Level level;

        /// <summary>
        /// Keeps the charset for Form1_Activated, which re-renders the tileset from it.
        /// </summary>
        void ChangeTileSelect(CharSet charset)
        {
            this.charset = charset;
            picTileSet.Image = charset.Render();
        }

        void LoadLevel(int levelIndex)
        {
            // Every stage choice builds a fresh Level from the reader and replaces the old one.
            level = new Level(reader, levelIndex);
            ChangeTileSelect(level.charset);
            // Each chunk spans 16 scroll columns, which matches the 256-pixel chunk grid. Ten
            // chunks give a maximum of 159.
            hScrollBar1.Maximum = level.chunkCount * 16 - 1;
            RenderLevel();
            // Runs after ChangeTileSelect has rendered the new charset, because the tile grid
            // draws from level.charset.previousBitmap.
            RenderMultiSelect();
            Text = formTitle + ": " + Level.GetLevelName(levelIndex);
        }

        IEdit editTool;

        /// <summary>
        /// Both buffers match picLevel's 512×448 size, which is 32×28 tiles of 16 pixels each.
        /// </summary>
        Bitmap frontbuffer = new Bitmap(512, 448);
        Bitmap backbuffer = new Bitmap(512, 448);
        void RenderLevel()
        {
            if (level != null)
            {
                var buffer = Flip();
                using (Graphics graphics = Graphics.FromImage(buffer))
                {
                    // The scroll value is the first tile column, and the window is 32 columns by
                    // 28 rows.
                    level.Render(graphics, new Rectangle(hScrollBar1.Value, 0, 32, 28));
                    Point camera = GetCamera();
                    // Level index -1 is the world map, which gets no entity sprites.
                    if (GlobalOptions.showEntitySprites.Value && level.levelIndex >= 0)
                    {
                        // One entity column per tile column on screen, starting at the scrollbar
                        // value.
                        int chunk = camera.X / 16;
                        for (int i = 0; i < 32; i++)
                        {
                            var entity = level.GetEntity(chunk + i);
                            if (entity.index != 0)
                            {
                                // A column can hold an upper and a lower entity. The low nibble of
                                // each picks one of the level's 16 entity slots, as in the
                                // multi-select grid.
                                if (entity.HasHigh)
                                {
                                    var sprite = EntityGraphics.GetEntitySprite(level, level.GetEntityIndex(entity.high & 15));
                                    graphics.DrawImage(sprite.bmp, i * 16, entity.GetHighYCoordinate());
                                }
                                if (entity.HasLow)
                                {
                                    var sprite = EntityGraphics.GetEntitySprite(level, level.GetEntityIndex(entity.low & 15));
                                    graphics.DrawImage(sprite.bmp, i * 16, entity.GetLowYCoordinate());
                                }
                            }
                        }
                    }
                    if (GlobalOptions.chunkGrid.Value)
                    {
                        // The offset of the first chunk boundary in view. Camera X=400 gives -144,
                        // so lines fall at -144, 112 and 368, and three lines always cover the
                        // 512-pixel view.
                        int cam_x = -(camera.X & 255);
                        using (Pen pen = new Pen(Brushes.Purple, 3))
                        {
                            for (int x = 0; x < 256 * 3; x += 256)
                                graphics.DrawLine(pen, cam_x + x, 0, cam_x + x, 448);
                            // A horizontal line at Y=240, one tile above 256.
                            graphics.DrawLine(pen, cam_x, 256 - 16, cam_x + 256 * 3, 256 - 16);
                        }
                    }
                    // The tool overlay is drawn last so it sits above tiles, sprites and grid.
                    editTool?.Render(level, graphics, GetCamera());
                }
                picLevel.Image = buffer;
            }
        }
        #endregion

        #region Flip
        /// <summary>
        /// Swaps the two bitmaps and returns the one not currently shown. The picture keeps showing
        /// the other one until RenderLevel hands over the finished drawing.
        /// </summary>
        Bitmap Flip()
        {
            Bitmap temp = frontbuffer;
            frontbuffer = backbuffer;
            backbuffer = temp;
            return frontbuffer;
        }
        #endregion
    }
}
