namespace CSMW_Editor
{
    /// <summary>
    /// Plain stand-in for a captured RAM image of the game: no capture is available, so this
    /// writes the plainest state of a stage that has just started, from the game's RAM map.
    /// </summary>
    static class SavedState
    {
        public static void LoadRegular(byte[] ram)
        {
            for (int i = 0; i < ram.Length; i++)
                ram[i] = 0;
            // Every OAM entry starts off screen.
            for (int i = 0; i < 256; i += 4)
                ram[0x200 + i] = 0xF8;
            // In a level, in normal play.
            ram[0xDE] = 1;
            ram[0xDF] = 2;
        }
    }
}
