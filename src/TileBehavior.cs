using System;

namespace CSMW_Editor
{
    /// <summary>
    /// Turns a tile number into a readable label for its behavior. GetBehaviorDescription asks
    /// Level.GetBehaviorCodePointer for the behavior routine pointer of tile i and matches it
    /// against a fixed set of cases. Where a routine is shared by several tiles, the low bits of i
    /// choose the label. A pointer that matches no case gives "&lt;Undefined&gt;".
    /// </summary>
    internal static class TileBehavior
    {
        public static string GetBehaviorDescription(NesRomReader reader, int i)
        {
            int behavior = Level.GetBehaviorCodePointer(reader, i);

            // Grouped cases index an array with i & 0x07 or i & 1. E.g. tile 0x0B reads entry 3 of
            // an eight-entry group, or entry 1 of a two-entry group.
            switch (behavior)
            {
                case 0xE1F4: return new string[] { "Air", "Air + surface", "Air + surface (1 pixel lower)", "Jagged slopes /", "Jagged slopes \\", "Unstable surface", "Unstable surface", "Unstable surface" }[i & 0x07];
                case 0xE294: return new string[] { "Half slope \\ top", "Half slope \\ bottom", "Undefined slope", "Undefined slope", "Undefined slope", "Undefined slope", "Undefined slope", "Undefined slope" }[i & 0x07];
                case 0xE35E: return "Undefined slope";
                case 0xE48C: return "Undefined slope";
                case 0xE56E: return "Glitchy dance floor";
                case 0xE614: return "Glitchy dance floor + sticky walls";
                case 0xE5C2: return "Can't explain this";
                case 0xE67F: return new string[] { "???", "Escalator Down / ?", "???", "Quick push left", "???", "Left wall pushing up", "???", "???" }[i & 0x07];
                case 0xF4A3: return new string[] { "Slippery", "Slippery" }[i & 1];
                case 0xE7DD: return new string[] { "Pushing up and floating", "Jagged mid floating", "Mid floating", "Unstable floating", "Unstable floating", "Unstable floating", "Unstable floating", "Unstable floating" }[i & 0x07];
                case 0xE966: return new string[] { "Can't jump straight", "Can't jump straight" }[i & 1];
                case 0xF247: return new string[] { "Solid except top side", "Solid + Glitchy dance floor" }[i & 1];
                case 0xF305: return new string[] { "Slope /", "Escalator /" }[i & 1];
                case 0xF35C: return new string[] { "Slope \\", "Escalator / bottom tile" }[i & 1];
                case 0xF429: return new string[] { "Slippery slope /", "Slippery slope \\" }[i & 1];
                case 0xF2B7: return new string[] { "Solid", "Solid except bottom" }[i & 1];
                case 0xF43F: return new string[] { "Unused slope \\ ?", "Unused slope / ?" }[i & 1];
                case 0xF471: return new string[] { "Unused slope \\ ?", "Unused slope \\ ?" }[i & 1];
                case 0xF2D5: return new string[] { "Slope / bottom tile", "Slope \\ bottom tile" }[i & 1];
                case 0xE973: return new string[] { "???", "???", "???", "Quick push right + stuck", "???", "???", "Quick push right", "Quick push right" }[i & 0x07];
                // The door number comes from the low three bits, e.g. tile 0x2A gives "Door 2".
                case 0xE1C9: return "Door " + (i & 0x07).ToString();
                // The coin number is the low nibble, and the dragon suffix appears once the low
                // five bits reach 0x0E. E.g. 0x03 gives "Coin 3", while 0x1E gives "Coin 14
                // (Dragon coin)".
                case 0xEE29: return "Coin " + (i & 0x0F).ToString() + ((i & 0x1F) < 0x0E ? "" : " (Dragon coin)");
                case 0xE282: return new string[] { "???", "???" }[i & 1];
                case 0xE196: return new string[] { "Grab grid", "Air + double surface" }[i & 1];
                case 0xE148: return "Damage tile";
            }
            // Reached only when the pointer matches none of the cases above.
            return "<Undefined>";
        }
    }
}
