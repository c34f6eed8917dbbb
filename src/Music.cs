namespace Gimmick
{
    /// <summary>
    /// The music track a level plays
    /// </summary>
    public class Music
    {
        // offset inside the level's 8kb bank
        private const int _musicPointer = 0x1F28;

        private byte _track;

        public Music(byte[] romStore, int levelLoad)
        {
            _track = romStore[levelLoad * Level.LevelBankSize + _musicPointer];
        }

        public void Save(byte[] romStore, int levelSave)
        {
            romStore[levelSave * Level.LevelBankSize + _musicPointer] = _track;
        }
    }
}
