/*
 * Holds editor-wide selection state and option flags in static fields, and raises matching events
 * so open views can refresh. The multiSelect, entitySelect and pathSelect properties raise their
 * event from the setter. tileSelect and selectedNode are plain fields, so code that changes them
 * must call OnUpdateTileSelection or OnSelectedNodeChanged itself. Changing a quick tile raises
 * UpdateMultiSelect, not a tile event.
 */
using System;
using System.Collections.Generic;
using CSMW_Editor.Edit;

namespace CSMW_Editor
{
    /// <summary>
    /// State shared by the main window, the tools and the other forms. Setting a selection raises
    /// its event, so the views follow without the setter calling them.
    /// </summary>
    static class GlobalOptions
    {
        public enum MultiSelect { None, Tile, Entity, Door, Path }

        public static event Action UpdateMultiSelect;
        public static event Action UpdateTileSelection;
        public static event Action UpdateEntitySelection;
        public static event Action DoorHexBChanged;
        public static event Action UpdatePathSelect;
        public static event Action UpdateSelectedNode;

        static MultiSelect _multiSelect;
        public static MultiSelect multiSelect
        {
            get { return _multiSelect; }
            // The event is raised even when the new value equals the old one; with no subscribers
            // the null-conditional call does nothing.
            set { _multiSelect = value; UpdateMultiSelect?.Invoke(); }
        }

        // Tiles

        public static List<int> tileSelect = new List<int> { 0 };

        public static void OnUpdateTileSelection()
        {
            UpdateTileSelection?.Invoke();
        }

        static int[] quickTiles = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15 };
        /// <summary>
        /// A plain field: setting it raises no event.
        /// </summary>
        public static int quickTileSelected;

        /// <summary>
        /// index must be 0-15, the length of quickTiles; any other value throws
        /// IndexOutOfRangeException, here and in SetQuickTile.
        /// </summary>
        public static int GetQuickTile(int index)
        {
            return quickTiles[index];
        }

        public static void SetQuickTile(int index, int tile)
        {
            quickTiles[index] = tile;
            UpdateMultiSelect?.Invoke();
        }

        // Entities

        static int _entitySelect;
        public static int entitySelect
        {
            get { return _entitySelect; }
            set { _entitySelect = value; UpdateEntitySelection?.Invoke(); }
        }

        // Doors

        public static int doorSource;
        public static int doorNumber;

        public static void OnDoorHexBChanged()
        {
            DoorHexBChanged?.Invoke();
        }

        // World map paths

        /// <summary>
        /// -1 shows every path.
        /// </summary>
        static int _pathSelect = -1;
        public static int pathSelect
        {
            get { return _pathSelect; }
            set { _pathSelect = value; UpdatePathSelect?.Invoke(); }
        }

        public static PathEdit.PathScriptLine selectedNode;

        public static void OnSelectedNodeChanged()
        {
            UpdateSelectedNode?.Invoke();
        }

        // Options menu

        public static NullableClass<bool> lockDuplicateChunks = new NullableClass<bool> { Value = true };
        /// <summary>
        /// Each flag is a shared NullableClass object, so a handler holding the object can flip
        /// Value, and every reader of this field sees the change.
        /// </summary>
        public static NullableClass<bool> chunkGrid = new NullableClass<bool> { Value = false };
        public static NullableClass<bool> showEntitySprites = new NullableClass<bool> { Value = false };
    }
}
