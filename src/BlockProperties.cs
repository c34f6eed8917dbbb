using System;

namespace Gimmick
{
    /// <summary>
    /// How each block behaves (solid, slope, ...): a sub-property and a main property byte per block
    /// </summary>
    public class BlockProperties
    {
        // offsets inside the level's 8kb bank
        private const int _subPropertiesPointer = 0x1D00;
        private const int _mainPropertiesPointer = 0x1E00;
        private const int _propertiesSize = 0x100;

        private byte[] _subProperties = new byte[_propertiesSize];
        private byte[] _mainProperties = new byte[_propertiesSize];

        public BlockProperties(byte[] romStore, int levelLoad)
        {
            int bank = levelLoad * Level.LevelBankSize;
            Array.Copy(romStore, bank + _subPropertiesPointer, _subProperties, 0, _propertiesSize);
            Array.Copy(romStore, bank + _mainPropertiesPointer, _mainProperties, 0, _propertiesSize);
        }

        public void Save(byte[] romStore, int levelSave)
        {
            int bank = levelSave * Level.LevelBankSize;
            Array.Copy(_subProperties, 0, romStore, bank + _subPropertiesPointer, _propertiesSize);
            Array.Copy(_mainProperties, 0, romStore, bank + _mainPropertiesPointer, _propertiesSize);
        }
    }
}
