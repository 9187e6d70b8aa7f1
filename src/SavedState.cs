namespace CSMW_Editor
{
    /// <summary>
    /// Plain stand-in for a captured RAM image of the game: no capture is available, so this
    /// writes the plainest state of a stage that has just started, from the game's RAM map.
    /// </summary>
    static class SavedState
    {
        /// <summary>
        /// Takes the RAM of a new Exec6502, which ResetMemory has already cleared with every OAM
        /// entry off screen.
        /// </summary>
        public static void LoadRegular(byte[] ram)
        {
            // In a level, in normal play.
            ram[0xDE] = 1;
            ram[0xDF] = 2;
        }
    }
}
