using System.Drawing;
using System.Windows.Forms;

namespace CSMW_Editor.Edit
{
    /// <summary>
    /// Bit flags, so several modifiers can be combined and tested with HasFlag.
    /// </summary>
    enum Shift { Ctrl = 1, Shift = 2, Alt = 4 }

    /// <summary>
    /// One editing tool. The designer panel forwards input and drawing to the active tool, and each
    /// handler's return value tells the caller whether the level data changed.
    /// </summary>
    interface IEdit
    {
        /// <summary>
        /// Get a description of the tool, which will appear when selected.
        /// </summary>
        /// <returns>A string describing how the tool works.</returns>
        string Description();

        /// <summary>
        /// Handle MouseDown from designer panel.
        /// </summary>
        /// <param name="level">The level object being edited.</param>
        /// <param name="e">Click coordinates.</param>
        /// <param name="shift">Flags for pressing CTRL, SHIFT or ALT.</param>
        /// <param name="camera">The top left corner of the visible level area.</param>
        /// <returns>true if the level data has changed, false otherwise.</returns>
        bool MouseDown(Level level, MouseEventArgs e, Shift shift, Point camera);
        /// <summary>
        /// Handle MouseUp from designer panel.
        /// </summary>
        /// <param name="level">The level object being edited.</param>
        /// <param name="e">Click coordinates.</param>
        /// <param name="shift">Flags for pressing CTRL, SHIFT or ALT.</param>
        /// <param name="camera">The top left corner of the visible level area.</param>
        /// <returns>true if the level data has changed, false otherwise.</returns>
        bool MouseUp(Level level, MouseEventArgs e, Shift shift, Point camera);
        /// <summary>
        /// Handle MouseMove from designer panel.
        /// </summary>
        /// <param name="level">The level object being edited.</param>
        /// <param name="e">Click coordinates.</param>
        /// <param name="shift">Flags for pressing CTRL, SHIFT or ALT.</param>
        /// <param name="camera">The top left corner of the visible level area.</param>
        /// <returns>true if the level data has changed, false otherwise.</returns>
        bool MouseMove(Level level, MouseEventArgs e, Shift shift, Point camera);

        /// <summary>
        /// Handle KeyPress from designer panel.
        /// </summary>
        /// <param name="level">The level object being edited.</param>
        /// <param name="e">Key press information.</param>
        /// <param name="shift">Flags for pressing CTRL, SHIFT or ALT.</param>
        /// <returns>true if the level data has changed, false otherwise.</returns>
        bool KeyPress(Level level, KeyPressEventArgs e, Shift shift);
        /// <summary>
        /// Handle KeyDown from designer panel.
        /// </summary>
        /// <param name="level">The level object being edited.</param>
        /// <param name="e">Key press information.</param>
        /// <returns>true if the level data has changed, false otherwise.</returns>
        bool KeyDown(Level level, KeyEventArgs e);
        /// <summary>
        /// Handle KeyUp from designer panel.
        /// </summary>
        /// <param name="level">The level object being edited.</param>
        /// <param name="e">Key releas information.</param>
        /// <returns>true if the level data has changed, false otherwise.</returns>
        bool KeyUp(Level level, KeyEventArgs e);

        /// <summary>
        /// Called when the tool is selected or a new one is selected.
        /// </summary>
        /// <param name="active">True if the tool was selected, false otherwise.</param>
        void ToolChanged(bool active);

        /// <summary>
        /// Called when GlobalOptions.tileSelect has changed.
        /// </summary>
        /// <returns>true if the level data has changed as a result, false otherwise.</returns>
        bool UpdateTileSelect();

        /// <summary>
        /// Render a tool with visual cues to help the user.
        /// </summary>
        /// <param name="level">The level object to render from.</param>
        /// <param name="g">The drawing surface.</param>
        /// <param name="camera">The top left corner of the visible level area.</param>
        void Render(Level level, Graphics g, Point camera);
    }
}
