/*
 * Edits the world map paths stored in an NES ROM image: 64 scripts, a forward and a backward one
 * for each of 32 paths, each a run of four-byte lines (move, direction, distance, sprite) ended by
 * 0xFF. GetPathScript decodes them lazily into PathScriptLine lists, and BuildNodes replays the
 * forward scripts from stage slot 0's camera and Mario position to get the map positions that
 * Render draws and that MouseDown and KeyDown hit-test and edit. Edits change the shared line
 * objects in place. Save, hooked to GlobalOptions.UpdateSelectedNode, writes the scripts back
 * through EncodeScripts, which rebuilds the backward scripts and the per-path controller inputs
 * from the forward ones. Editing and drawing happen only while level.levelIndex is -1.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace CSMW_Editor.Edit
{
	class PathEdit : IEdit
	{
		/// <summary>
		/// Sprite chosen when a right click sets a direction, indexed by direction code 0–7: north
		/// uses 3 (Walk up), the three eastward codes use 17 (Walk right), south uses 0 (Walk down)
		/// and the three westward codes use 1 (Walk left).
		/// </summary>
		static byte[] directionToSpriteTable = {3,17,17,17,0,1,1,1};

		/// <summary>
		/// index is the sprite on a forward line, and indexBackward is the one EncodeScripts writes
		/// when that line is reversed for a backward script, so Walk right (17) becomes Walk left
		/// (1).
		/// </summary>
		public static List<SpriteName> spriteNames = new List<SpriteName> {
			new SpriteName(17, 1, "Walk right"),
			new SpriteName(3, 0, "Walk up"),
			new SpriteName(1, 17, "Walk left"),
			new SpriteName(0, 3, "Walk down"),
			new SpriteName(18, 5, "Swim right"),
			new SpriteName(6, 4, "Swim up"),
			new SpriteName(5, 18, "Swim left"),
			new SpriteName(4, 6, "Swim down"),
			new SpriteName(19, 8, "Walk right (Yoshi)"),
			new SpriteName(9, 7, "Walk up (Yoshi)"),
			new SpriteName(8, 19, "Walk left (Yoshi)"),
			new SpriteName(7, 9, "Walk down (Yoshi)"),
			new SpriteName(20, 11, "Swim right (Yoshi)"),
			new SpriteName(12, 10, "Swim up (Yoshi)"),
			new SpriteName(11, 20, "Swim left (Yoshi)"),
			new SpriteName(10, 12, "Swim down (Yoshi)"),
			new SpriteName(2, 2, "Ladder"),
			new SpriteName(13, 13, "Raise hand"),
			new SpriteName(14, 14, "Raise hand (Yoshi)"),
			new SpriteName(16, 16, "Swim raise hand"),
			new SpriteName(15, 15, "Swim raise hand (Yoshi)")
		};

		/// <summary>
		/// One four-byte script entry, edited in place; baseList is the script it sits in, so that
		/// insertion and deletion can work on it.
		/// </summary>
		public class PathScriptLine
		{
			/// <summary>
			/// move nonzero moves Mario and zero moves the camera; direction 0–7 indexes
			/// directions, and 8 or 9 selects teleport slot 0 or 1; distance is in pixels.
			/// </summary>
			public byte move, direction, distance, sprite;

			public List<PathScriptLine> baseList;
			/// <summary>
			/// Found by reference on each call, so it is -1 once the line has been removed from
			/// baseList.
			/// </summary>
			public int listIndex { get => baseList.FindIndex(f => f == this); }

			string[] directionString = new string[] { "N", "NE", "E", "SE", "S", "SW", "W", "NW" };

			public PathScriptLine(List<PathScriptLine> baseList, byte move, byte direction, byte distance, byte sprite)
			{
				this.baseList = baseList;
				this.move = move;
				this.direction = direction;
				this.distance = distance;
				this.sprite = sprite;
			}

			/// <summary>
			/// Example: move 1, direction 2, distance 24 gives "M, E, 1.5"; direction 9 shows as
			/// "T2".
			/// </summary>
			public override string ToString() => $"{ (move != 0 ? "M" : "C") }, { (direction < 8 ? directionString[direction] : "T" + (direction -8 +1)) }, {((float)distance / 16).ToString("0.0")}";
		}

		/// <summary>
		/// One drawn step of a forward script: location and pointTo are Mario's map positions
		/// before and after the step, and camera is the camera's top left before it; levelIndex
		/// holds the path number and scriptIndex the line's position in its script.
		/// </summary>
		struct PathNode
		{
			public PathScriptLine scriptLine;
			public int levelIndex;
			public bool backward;
			public Point camera;
			public Point location;
			public Point pointTo;
			public bool moveMario;
			public int scriptIndex;

			public PathNode(PathScriptLine scriptLine, int levelIndex, bool backward, Point camera, Point location, Point pointTo, bool moveMario, int scriptIndex)
			{
				this.scriptLine = scriptLine;
				this.levelIndex = levelIndex;
				this.backward = backward;
				this.camera = camera;
				this.location = location;
				this.pointTo = pointTo;
				this.moveMario = moveMario;
				this.scriptIndex = scriptIndex;
			}
		}

		/// <summary>
		/// Unit steps indexed by direction code, clockwise from north, with Y growing downward.
		/// </summary>
		Point[] directions = { new Point(0, -1), new Point(1, -1), new Point(1, 0), new Point(1, 1), new Point(0, 1), new Point(-1, 1), new Point(-1, 0), new Point(-1, -1) };

		/// <summary>
		/// Centre of the last left-clicked node, the origin that right-button drags measure from.
		/// </summary>
		Point nodeLocation;

		/// <summary>
		/// Decoded scripts, indexed by path * 2 plus 1 for backward; null until GetPathScript first
		/// needs them, and reset when the tool is activated so the ROM is read again.
		/// </summary>
		List<PathScriptLine>[] pathScripts;

		/// <summary>
		/// Mouse position in map coordinates, updated by MouseMove and used by the O, P, Q and W
		/// keys.
		/// </summary>
		Point mousePointingAt;

		/// <summary>
		/// First path whose camera Y had to be clamped in the last BuildNodes run, or -1 if none
		/// was.
		/// </summary>
		int cameraError = -1;

		/// <summary>
		/// Image that Save and the O and P keys write into; set when scripts are decoded and on
		/// every mouse move.
		/// </summary>
		NesRomReader saveReader;

		public class SpriteName
		{
			public int index;
			public int indexBackward;
			public string name;

			public SpriteName(int index, int indexBackward, string name)
			{
				this.index = index;
				this.indexBackward = indexBackward;
				this.name = name;
			}

			public override string ToString() => name;
		}

		public PathEdit()
		{
			// Save runs whenever GlobalOptions raises UpdateSelectedNode.
			GlobalOptions.UpdateSelectedNode += Save;
		}

		public string Description() =>
			"\tPath editor:" + Environment.NewLine +
			"Left click to select a node." + Environment.NewLine +
			"Right click to change the node's direction, rounded to 16x16 (Hold ctrl for 8x8, hold shift for 1x1)." + Environment.NewLine +
			"Mid click to alternate path move type: Mario (red), camera (green)." + Environment.NewLine +
			"Press Enter to create a new node directly after the selected node." + Environment.NewLine +
			"Press Delete to remove the selected node." + Environment.NewLine +
			"Press Q or W to set teleport destinations. Can only use 2 teleports in this version." + Environment.NewLine +
			Environment.NewLine +
			"\tWhen the first Yoshi house is selected:" + Environment.NewLine +
			"Press O to set the top left corner of the camera." + Environment.NewLine +
			"Press P to set Mario's coordinates within camera boundaries." + Environment.NewLine +
			"The camera can't move out up or down too much and Mario can screen wrap." + Environment.NewLine +
			Environment.NewLine +
			"Starting a path with a diagonal will authorize either direction to be pressed on the controller, which the original game doesn't do.";

		/// <summary>
		/// Set by EncodeScripts when the scripts outgrow both data areas, and shown by Render.
		/// </summary>
		bool tooManyNodes;

		public bool KeyDown(Level level, KeyEventArgs e)
		{
			// don't edit after the first Yoshi house
			if (level.levelIndex != -1)
			{
				return false;
			}

			// Teleport slot for Q (0) or W (1). Only those two keys break out of the switch to the
			// shared teleport code below; every other key returns inside it.
			int which = 0;
			Keys key = e.KeyData;
			switch (key)
			{
				case Keys.Return:
					var selectedNode = GlobalOptions.selectedNode;
					if (selectedNode == null) return false;
					// The copy keeps the selected line's move, direction and sprite with a
					// distance of 16, one tile, and goes directly after it; the selection stays on
					// the original.
					var newScriptLine = new PathScriptLine(selectedNode.baseList, selectedNode.move, selectedNode.direction, 16, selectedNode.sprite);
					selectedNode.baseList.Insert(selectedNode.listIndex + 1, newScriptLine);
					GlobalOptions.OnSelectedNodeChanged();

					return true;

				case Keys.Delete:
					var scriptLine = GlobalOptions.selectedNode;
					if (scriptLine == null) return false;
					// The last line of a script is never removed. After a removal, the line now at
					// the same index is selected, or the new last one when the tail was removed.
					if (scriptLine.baseList.Count > 1)
					{
						var list = scriptLine.baseList;
						int index = scriptLine.listIndex;
						list.Remove(scriptLine);
						if (index >= list.Count)
						{
							index = list.Count - 1;
						}
						GlobalOptions.selectedNode = list[index];
						GlobalOptions.OnSelectedNodeChanged();
					}
					GlobalOptions.OnSelectedNodeChanged();

					return true;

				case Keys.Q:
					which = 0;
					break;

				case Keys.W:
					which = 1;
					break;

				case Keys.O:
					{
						// Snapped down to 16 pixels, then Y held within 0–239, and written to
						// stage slot 0, the start that BuildNodes replays from.
						Point cameraOffset = mousePointingAt;
						cameraOffset.X &= ~15;
						cameraOffset.Y &= ~15;
						if (cameraOffset.Y > 239)
						{
							cameraOffset.Y = 239;
						}
						if (cameraOffset.Y < 0)
						{
							cameraOffset.Y = 0;
						}
						SetStageCamera(saveReader, 0, cameraOffset);

						return true;
					}
				case Keys.P:
					// Mario's position is stored relative to the stage slot 0 camera. Example:
					// mouse (300, 90) and camera (256, 0) give (288, 80) - (256, 0) = (32, 80).
					Point old = GetStageCamera(saveReader, 0);

					Point mariopos = mousePointingAt;
					mariopos.X &= ~15;
					mariopos.Y &= ~15;
					mariopos.X -= old.X;
					mariopos.Y -= old.Y;

					if (mariopos.Y > 239)
					{
						mariopos.Y = 239;
					}
					if (mariopos.Y < 0)
					{
						mariopos.Y = 0;
					}

					SetStageMarioPosition(saveReader, 0, mariopos);

					return true;

				default:
					return false;
			}

			if (GlobalOptions.selectedNode != null)
			{
				// Nodes are rebuilt to learn where Mario and the camera stand when the selected
				// line starts.
				var nodes = BuildNodes(level.reader, false);
				foreach (var i in nodes)
				{
					if (GlobalOptions.selectedNode == i.scriptLine)
					{
						// The line becomes teleport 8 + which with no distance. The slot gets the
						// camera position that puts Mario on the snapped mouse tile, which is the
						// tile minus Mario's offset inside the camera. Example: mouse (530, 200)
						// snaps to (528, 192); with Mario at (300, 120) and camera (256, 0) the
						// offset is (44, 120), so the slot gets (484, 72).
						i.scriptLine.direction = (byte)(8 + which);
						i.scriptLine.distance = 0;

						Point cameraOffset = mousePointingAt;
						cameraOffset.X &= ~15;
						cameraOffset.Y &= ~15;

						cameraOffset.X = cameraOffset.X - (i.location.X - i.camera.X);
						cameraOffset.Y = cameraOffset.Y - (i.location.Y - i.camera.Y);

						SetTeleport(level.reader, which, cameraOffset);
						break;
					}
				}

				GlobalOptions.OnSelectedNodeChanged();
				return true;
			}

			return false;
		}

		/// <summary>
		/// Both branches return false, so typed characters are never handled here.
		/// </summary>
		public bool KeyPress(Level level, KeyPressEventArgs e, Shift shift) =>
			// don't edit after the first Yoshi house
			level.levelIndex != -1 ? false :
			false;

		public bool KeyUp(Level level, KeyEventArgs e) =>
			// don't edit after the first Yoshi house
			level.levelIndex != -1 ? false :
			false;

		public bool MouseDown(Level level, MouseEventArgs e, Shift shift, Point camera)
		{
			// don't edit after the first Yoshi house
			if (level.levelIndex != -1)
			{
				return false;
			}

			// Left and middle act only when no button was down on the previous event, so each
			// press acts once. Right acts on every event, so dragging through MouseMove keeps
			// updating the selected line.
			List<PathNode> nodes = BuildNodes(level.reader, false);
			if ((e.Button & MouseButtons.Left) != 0 && mouseLastButtons == 0)
			{
				foreach (var i in nodes)
				{
					// pathSelect -1 shows every path; otherwise only that path's nodes can be
					// picked.
					if (GlobalOptions.pathSelect == -1 || GlobalOptions.pathSelect == i.levelIndex)
					{
						// The unsigned compare folds two bounds into one: it passes when the click
						// is 1 to 16 pixels right of the node's screen X, and the next test does
						// the same for Y.
						if ((uint)(i.location.X - camera.X - e.X + 16) < 16)
						{
							if ((uint)(i.location.Y - camera.Y - e.Y + 16) < 16)
							{
								nodeLocation = i.location;
								nodeLocation.Offset(8, 8);
								GlobalOptions.selectedNode = i.scriptLine;
								GlobalOptions.OnSelectedNodeChanged();
								break;
							}
						}
					}
				}
			}

			if ((e.Button & MouseButtons.Right) != 0 && GlobalOptions.selectedNode != null)
			{
				// Direction from the node centre to the cursor, rounded to the nearest of the
				// eight codes. Example: cursor straight right gives x 1, y 0, so a = (acos(1) +
				// π)/(π/4) + 0.5 = 4.5 and -(int)6.5 & 7 = -6 & 7 = 2 (E); straight down gives a =
				// 2.5 and -4 & 7 = 4 (S).
				double x = e.X + camera.X - nodeLocation.X;
				double y = e.Y + camera.Y - nodeLocation.Y;
				double l = Math.Sqrt(x * x + y * y);
				x /= l;
				y /= l;
				double a = (y > 0 ? Math.Acos(-x) : Math.Acos(x) + Math.PI) / (Math.PI / 4) + 0.5;
				int resultDirection = -(int)(a + 2);
				resultDirection &= 7;
				GlobalOptions.selectedNode.direction = (byte)resultDirection;
				// The sprite follows the new direction through directionToSpriteTable.
				GlobalOptions.selectedNode.sprite = directionToSpriteTable[resultDirection];

				int dx = e.X + camera.X - nodeLocation.X;
				int dy = e.Y + camera.Y - nodeLocation.Y;
				if (dx < 0)
				{
					dx = -dx;
				}
				if (dy < 0)
				{
					dy = -dy;
				}

				// Distances are rounded to the nearest 16 by default, 8 with Ctrl, or left exact
				// with Shift. Example: dx 23 becomes (23+8)&~15 = 16. The larger of the two axes
				// becomes the step length, held at 255 so it fits its byte.
				if ((shift & Shift.Shift) == 0)
				{
					if ((shift & Shift.Ctrl) != 0)
					{
						// Example with Ctrl: 23 becomes (23+4)&~7 = 24.
						dx += 4;
						dy += 4;
						dx &= ~7;
						dy &= ~7;
					}
					else
					{
						dx += 8;
						dy += 8;
						dx &= ~15;
						dy &= ~15;
					}
				}

				// Example: dx 40 and dy 16 after rounding give distance 40, and BuildNodes then
				// moves a diagonal step that far on both axes.
				GlobalOptions.selectedNode.distance = (byte)Math.Min(dx > dy ? dx : dy, 255);
				GlobalOptions.OnSelectedNodeChanged();
			}

			if ((e.Button & MouseButtons.Middle) != 0 && mouseLastButtons == 0 && GlobalOptions.selectedNode != null)
			{
				// Toggles between camera (0) and Mario (1) movement.
				if (GlobalOptions.selectedNode.move == 0)
				{
					GlobalOptions.selectedNode.move = 1;
				}
				else
				{
					GlobalOptions.selectedNode.move = 0;
				}
				GlobalOptions.OnSelectedNodeChanged();
			}

			mouseLastButtons = e.Button;

			return true;
		}

		public bool MouseMove(Level level, MouseEventArgs e, Shift shift, Point camera)
		{
			// don't edit after the first Yoshi house
			if (level.levelIndex != -1)
			{
				return false;
			}

			// Remembered for Save and for the O and P keys, which get no reader of their own.
			saveReader = level.reader;

			// Stored in map coordinates by adding the view's camera.
			mousePointingAt = e.Location;
			mousePointingAt.Offset(camera);

			// Moves are handled as presses, so a held right button keeps steering the selected
			// line.
			return MouseDown(level, e, shift, camera);
		}

		MouseButtons mouseLastButtons;
		public bool MouseUp(Level level, MouseEventArgs e, Shift shift, Point camera)
		{
			// don't edit after the first Yoshi house
			if (level.levelIndex != -1)
			{
				return false;
			}
			// Records this event's buttons for the press test in MouseDown.
			mouseLastButtons = e.Button;

			return false;
		}

		public void Render(Level level, Graphics g, Point camera)
		{
			// don't render after the first Yoshi house
			if (level.levelIndex != -1)
			{
				return;
			}

			// BuildNodes runs again on every paint, so drawing follows the current scripts and
			// cameraError is refreshed.
			List<PathNode> nodes = BuildNodes(level.reader, false);

			Pen penBlack = new Pen(Brushes.Black, 3);
			Pen penWhite = new Pen(Brushes.DimGray, 3);
			Pen penRed = new Pen(Brushes.Red, 5);

			// selection outline
			foreach (var i in nodes)
			{
				if (GlobalOptions.pathSelect == -1 || GlobalOptions.pathSelect == i.levelIndex)
				{
					// The first line of each path is outlined in black and later ones in dim gray.
					// The selected line is red and also gets a 256×208 outline at the camera's
					// position when it starts.
					Pen usePen = i.scriptIndex == 0 ? penBlack : penWhite;
					if (GlobalOptions.selectedNode == i.scriptLine)
					{
						usePen = penRed;
						g.DrawRectangle(usePen, new Rectangle(i.camera.X - camera.X, i.camera.Y - camera.Y, 256, 208));
					}
					g.DrawRectangle(usePen, new Rectangle(i.location.X - camera.X, i.location.Y - camera.Y, 15, 15));
				}
			}
			penBlack.Dispose();
			penWhite.Dispose();
			penRed.Dispose();

			// direction arrows
			using (Pen penArrow = new Pen(Brushes.Black, 4))
			{
				foreach (var i in nodes)
				{
					if (GlobalOptions.pathSelect == -1 || GlobalOptions.pathSelect == i.levelIndex)
					{
						// A thick black line from each step's start to its end, later overdrawn by
						// a thinner coloured one so that it shows as an outline.
						g.DrawLine(penArrow, new Point(i.location.X - camera.X + 8, i.location.Y - camera.Y + 8), new Point(i.pointTo.X - camera.X + 8, i.pointTo.Y - camera.Y + 8));
					}
				}
			}

			// move mario or camera
			using (Pen penMario = new Pen(Brushes.Red, 2), penCamera = new Pen(Brushes.LightGreen, 2))
			{
				foreach (var i in nodes)
				{
					if (GlobalOptions.pathSelect == -1 || GlobalOptions.pathSelect == i.levelIndex)
					{
						// Red when the step moves Mario, light green when it moves the camera.
						g.DrawLine(i.moveMario ? penMario : penCamera, new Point(i.location.X - camera.X + 8, i.location.Y - camera.Y + 8), new Point(i.pointTo.X - camera.X + 8, i.pointTo.Y - camera.Y + 8));
					}
				}
			}

			// camera out of bounds disclaimer
			StringBuilder s = new StringBuilder();
			if(cameraError >= 0)
			{
				s.AppendLine($"Camera error on path {cameraError}.");
			}
			if(tooManyNodes)
			{
				s.AppendLine($"Too many nodes.");
			}
			if(s.Length > 0)
			{
				using (Font f = new Font(FontFamily.GenericMonospace, 12, FontStyle.Bold))
				{
					g.DrawString(s.ToString(), f, Brushes.Black, 0, 0);
				}
			}
		}

		public void ToolChanged(bool active)
		{
			if (active)
			{
				GlobalOptions.multiSelect = GlobalOptions.MultiSelect.Path;
				// Dropping the cache makes the next GetPathScript decode from the ROM again, and
				// keeps Save from writing until then.
				pathScripts = null;
			}
		}

		public bool UpdateTileSelect()
		{
			return false;
		}

		public override string ToString() => "- World map path";

		Point GetTeleport(NesRomReader reader, int index)
		{
			// Each four-byte slot holds three bytes: X high, X low, Y.
			int offset = 0x5298F + index * 4;
			return new Point(reader.Read8(offset) << 8 | reader.Read8(offset + 1), reader.Read8(offset + 2));
		}

		void SetTeleport(NesRomReader reader, int index, Point destination)
		{
			int offset = 0x5298F + index * 4;
			reader.Write8(offset + 0, (byte)(destination.X >> 8));
			reader.Write8(offset + 1, (byte)(destination.X >> 0));
			reader.Write8(offset + 2, (byte)(destination.Y >> 0));
		}

		Point GetStageCamera(NesRomReader reader, int index)
		{
			// Same slot layout as GetTeleport; only the first copy is read.
			int offset = 0x55A8D + index * 4;
			return new Point(reader.Read8(offset) << 8 | reader.Read8(offset + 1), reader.Read8(offset + 2));
		}

		void SetStageCamera(NesRomReader reader, int index, Point destination)
		{
			// Writes both the copy at offs1 and an identical one 0x8000 bytes later.
			int offs1 = 0x55A8D + index * 4;
			int offs2 = 0x5DA8D + index * 4;
			reader.Write8(offs1 + 0, (byte)(destination.X >> 8));
			reader.Write8(offs1 + 1, (byte)(destination.X >> 0));
			reader.Write8(offs1 + 2, (byte)(destination.Y >> 0));
			reader.Write8(offs2 + 0, (byte)(destination.X >> 8));
			reader.Write8(offs2 + 1, (byte)(destination.X >> 0));
			reader.Write8(offs2 + 2, (byte)(destination.Y >> 0));
		}

		Point GetStageMarioPosition(NesRomReader reader, int index)
		{
			int offset = 0x55B83 + index * 4;
			// X is stored 64 higher than the editor's value. Example: stored bytes 0x00, 0x60 read
			// as 96 - 64 = 32.
			return new Point((reader.Read8(offset) << 8 | reader.Read8(offset + 1)) - 64, reader.Read8(offset + 2));
		}

		void SetStageMarioPosition(NesRomReader reader, int index, Point destination)
		{
			// Undoes GetStageMarioPosition's -64, and writes both copies as SetStageCamera does.
			destination.X += 64;
			int offs1 = 0x55B83 + index * 4;
			int offs2 = 0x5DB83 + index * 4;
			reader.Write8(offs1 + 0, (byte)(destination.X >> 8));
			reader.Write8(offs1 + 1, (byte)(destination.X >> 0));
			reader.Write8(offs1 + 2, (byte)(destination.Y >> 0));
			reader.Write8(offs2 + 0, (byte)(destination.X >> 8));
			reader.Write8(offs2 + 1, (byte)(destination.X >> 0));
			reader.Write8(offs2 + 2, (byte)(destination.Y >> 0));
		}

		/// <summary>
		/// Controller bit flags used for the per-path input pairs.
		/// </summary>
		public enum InputNes : byte
		{
			Right = 1 << 0,
			Left = 1 << 1,
			Down = 1 << 2,
			Up = 1 << 3
		}

		public struct InputPair
		{
			public InputNes back, front;

			/// <summary>
			/// back goes in the low byte and front in the high byte. Example: back Left (2) and
			/// front Up (8) give 0x0802.
			/// </summary>
			public int GetPair() => ((byte)back) | ((byte)front << 8);

			public InputPair(InputNes back, InputNes front)
			{
				this.back = back;
				this.front = front;
			}
		}

		InputPair GetInput(NesRomReader reader, int index)
		{
			// Two bytes per path.
			int offset = 0x55C03 + index * 2;
			// SetInput writes front first and back second.
			return new InputPair((InputNes)reader.Read8(offset + 1), (InputNes)reader.Read8(offset + 0));
		}

		void SetInput(NesRomReader reader, int index, InputPair input)
		{
			// Front then back, written into both copies 0x8000 apart.
			int offs1 = 0x55C03 + index * 2;
			int offs2 = 0x5DC03 + index * 2;
			reader.Write8(offs1 + 0, (byte)input.front);
			reader.Write8(offs1 + 1, (byte)input.back);
			reader.Write8(offs2 + 0, (byte)input.front);
			reader.Write8(offs2 + 1, (byte)input.back);

		}

		public List<PathScriptLine> GetPathScript(NesRomReader reader, int index, bool backward)
		{
			if (pathScripts == null)
			{
				DecodeScripts(reader);
			}
			// Example: path 5 forward is entry 10, and backward is entry 11.
			index <<= 1;
			if (backward)
			{
				index++;
			}
			return pathScripts[index];
		}

		void DecodeScripts(NesRomReader reader)
		{
			if (pathScripts == null)
			{
				pathScripts = new List<PathScriptLine>[64];
			}
			// The scripts are written back into the image they were read from.
			saveReader = reader;

			for (int i = 0; i < pathScripts.Length; i++)
			{
				List<PathScriptLine> list = new List<PathScriptLine>();
				pathScripts[i] = list;

				// The pointer's low 13 bits are an offset into the area starting at 0x54000.
				// Example: pointer 0x927D reads from 0x5527D.
				int offset = (reader.Read16(0x551FD + i * 2) & 0x1FFF) | (0x54000);

				for (; ; )
				{
					// A move byte of 0xFF ends the script; every other line takes four bytes.
					byte move = reader.Read8(offset++);
					if (move == 0xFF) break;
					list.Add(new PathScriptLine(list, move, reader.Read8(offset++), reader.Read8(offset++), reader.Read8(offset++)));
				}
			}
		}

		List<PathNode> BuildNodes(NesRomReader reader, bool backward)
		{
			List<PathNode> nodes = new List<PathNode>();
			// Only the forward pass is built; with backward true the list stays empty.
			cameraError = -1;
			if (!backward)
			{
				Point cameraStart = GetStageCamera(reader, 0);
				Point marioDestination = GetStageMarioPosition(reader, 0);
				// Paths 0–30 are replayed in a chain: the camera and Mario position left by one
				// path are where the next one starts, and each start is also written to that
				// path's stage slot.
				for (int scriptIndex = 0; scriptIndex < 31; scriptIndex++)
				{
					List<PathScriptLine> list = GetPathScript(reader, scriptIndex, backward);

					SetStageCamera(reader, scriptIndex, cameraStart);
					SetStageMarioPosition(reader, scriptIndex, marioDestination);

					for (int s = 0; s < list.Count; s++)
					{
						PathScriptLine e = list[s];

						// Mario's position wraps to 0–255 inside the camera, which lets him screen
						// wrap; his map location adds the camera.
						marioDestination.X &= 255;
						marioDestination.Y &= 255;
						Point marioLocation = marioDestination;
						marioLocation.Offset(cameraStart);
						Point cameraLocation = cameraStart;

						// A move scales the unit step by distance, so a diagonal of distance 16
						// moves 16 on both axes.
						if (e.direction < 8)
						{
							Point d = directions[e.direction];
							d.X *= e.distance;
							d.Y *= e.distance;
							if (e.move != 0)
							{
								marioDestination.Offset(d);
							}
							else
							{
								cameraStart.Offset(d);
							}
						}
						else if (e.direction >= 8 && e.direction <= 9)
						{
							// teleport
							int index = e.direction - 8;
							// Before the jump, the current camera is recorded in slot index + 2,
							// and then the camera takes the slot's destination.
							SetTeleport(reader, index + 2, cameraStart);
							cameraStart = GetTeleport(reader, index);
						}

						// Camera Y is held within 0–240, and the first path that needed this is
						// reported.
						if (cameraStart.Y > 240)
						{
							cameraStart.Y = 240;
							if (cameraError < 0)
							{
								cameraError = scriptIndex;
							}
						}

						if (cameraStart.Y < 0)
						{
							cameraStart.Y = 0;
							if (cameraError < 0)
							{
								cameraError = scriptIndex;
							}
						}

						// pointTo is Mario's map position after the step, using the camera after
						// the step.
						Point marioPointTo = marioDestination;
						marioPointTo.Offset(cameraStart);

						nodes.Add(new PathNode(e, scriptIndex, backward, cameraLocation, marioLocation, marioPointTo, e.move != 0, s));
					}
				}
			}

			return nodes;
		}

		void Save()
		{
			// Nothing was decoded since the tool was chosen, so there is nothing to write back.
			if (pathScripts != null)
				EncodeScripts(saveReader);
		}

		void EncodeScripts(NesRomReader reader)
		{
			// Example: code 1 (NE), step (1, -1), gives Right | Up.
			InputNes DirectionToInput(int direction)
			{
				InputNes output = 0;

				if (directions[direction].X < 0) output |= InputNes.Left;
				if (directions[direction].X > 0) output |= InputNes.Right;
				if (directions[direction].Y < 0) output |= InputNes.Up;
				if (directions[direction].Y > 0) output |= InputNes.Down;

				return output;
			}

			// Free data areas as offset and size, used in order: 0x45E bytes at 0x5527D, then
			// 0x100 bytes at 0x55F00.
			Queue<KeyValuePair<int, int>> posSize = new Queue<KeyValuePair<int, int>>(new[] { new KeyValuePair<int, int>(0x5527D, 0x45E), new KeyValuePair<int, int>(0x55F00, 0x100 ) });
			int offsAddr = 0x551FD;
			int offsData = 0x00000;
			int size = 0;
			tooManyNodes = false;

			// Group 0 writes the even (forward) scripts unchanged. Group 1 fills each odd entry i
			// with script i - 3 reversed, so entry 1 gets an empty script and entry 3 gets the
			// reverse of entry 0.
			for (int group = 0; group < 2; group++)
			{
				for (int i = group; i < pathScripts.Length; i += 2)
				{
					int index = ((i & ~1) - group * 2);

					List<PathScriptLine> thisScript = (uint)index < pathScripts.Length ? pathScripts[index] : new List<PathScriptLine>();
					// Example: three lines need 13 bytes, terminator included.
					int scriptSize = thisScript.Count * 4 + 1;

					// A script is never split: if it does not fit in what is left, it starts in
					// the next area.
					if (size < scriptSize)
					{
						if (posSize.Count == 0)
						{
							// no space left
							tooManyNodes = true;
							break;
						}

						var p = posSize.Dequeue();
						offsData = p.Key;
						size = p.Value;
					}

					// Inverse of the mapping in DecodeScripts: 0x5527D is stored as 0x927D.
					reader.Write16(offsAddr + i * 2, (offsData & 0x1FFF) | (0x8000));

					if (group == 0)
					{
						for (int k = 0; k < thisScript.Count; k++)
						{
							reader.Write8(offsData++, thisScript[k].move); 
							size--;
							reader.Write8(offsData++, thisScript[k].direction);
							size--;
							reader.Write8(offsData++, thisScript[k].distance);
							size--;
							reader.Write8(offsData++, thisScript[k].sprite);
							size--;
						}
					}
					else
					{
						// The order is reversed, each direction is turned around by flipping bit 2
						// (E 2 becomes W 6), and each sprite is swapped for its backward form from
						// spriteNames.
						for (int k = thisScript.Count - 1; k >= 0; k--)
						{
							reader.Write8(offsData++, thisScript[k].move); 
							size--;
							if (thisScript[k].direction < 8)
							{
								reader.Write8(offsData++, thisScript[k].direction ^ 4);
							}
							else
							{
								// 8 becomes 10, 9 becomes 11
								reader.Write8(offsData++, thisScript[k].direction + 2);
							}
							size--;
							reader.Write8(offsData++, thisScript[k].distance);
							size--;
							var findName = spriteNames.Find(f => f.index == thisScript[k].sprite);
							reader.Write8(offsData++, findName.indexBackward);
							size--;
						}
					}

					reader.Write8(offsData++, 0xFF); size--;
				}
			}

			InputPair inputPair = new InputPair();

			// Pairs are built per path. An even entry gives front, the controller bits of its
			// first move line. The following odd entry gives back, the reverse of the last move
			// line of script i - 3, and is where the pair is written and reset.
			for (int i = 0; i < pathScripts.Length; i++)
			{
				bool isBackward = (i & 1) != 0;
				if (!isBackward)
				{
					for (int s = 0; s < pathScripts[i].Count; s++)
					{
						if (pathScripts[i][s].direction < 8)
						{
							inputPair.front = DirectionToInput(pathScripts[i][s].direction);
							break;
						}
					}
				}
				else if ((uint)(i - 3) < pathScripts.Length)
				{
					for (int s = pathScripts[i - 3].Count - 1; s >= 0; s--)
					{
						if (pathScripts[i - 3][s].direction < 8)
						{
							inputPair.back = DirectionToInput(pathScripts[i - 3][s].direction ^ 4);
							break;
						}
					}
				}
				if (isBackward)
				{
					// if a direction is opposite, it becomes neutral (game stops)
					// if a direction coexists with its opposite, the game prioritizes the front
					// only write when writing the backward map
					if ((inputPair.back & ~inputPair.front) == 0)
					{
						inputPair.front &= ~inputPair.back;
					}
					if ((inputPair.front & ~inputPair.back) == 0)
					{
						inputPair.back &= ~inputPair.front;
					}
					SetInput(reader, i >> 1, inputPair);
					inputPair = new InputPair();
				}
			}
		}
	}
}
