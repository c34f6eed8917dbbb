using System;

namespace Gimmick
{
    /// <summary>
    /// A level's map of blocks, plus the four tiles and the palette attribute of each block.
    /// Screens are numbered down each column, and inside a screen the blocks run down each column.
    /// </summary>
    public class Map
    {
        public static int ScreensX { get { return _screensX; } }
        public static int ScreensY { get { return _screensY; } }
        public static int ScreensTotal { get { return _screensX * _screensY; } }
        public static int ScreenWidth { get { return _screenWidth; } }
        public static int ScreenHeight { get { return _screenHeight; } }
        public static int TotalBlocks { get { return _totalBlocks; } }

        private const int _screensX = 8;
        private const int _screensY = 4;
        private const int _screenWidth = 16; // blocks
        private const int _screenHeight = 12; // blocks
        private const int _totalBlocks = 0xF8;
        private const int _tilesPerBlock = 4;

        // offsets inside the level's 8kb bank
        private const int _mapPointer = 0x0000;
        private const int _blockTilesPointer = 0x1800;
        private const int _attributePointer = 0x1C00;
        private const int _screenSize = _screenWidth * _screenHeight; // 0xC0

        private byte[] _blocks = new byte[_screensX * _screensY * _screenSize];
        private byte[][] _blockTiles = new byte[_totalBlocks][];
        private byte[] _attributes = new byte[_totalBlocks];

        public byte[][] BlockTiles { get { return _blockTiles; } }

        public Map(byte[] romStore, int levelLoad)
        {
            int bank = levelLoad * Level.LevelBankSize;
            Array.Copy(romStore, bank + _mapPointer, _blocks, 0, _blocks.Length);
            for (int b = 0; b < _totalBlocks; b++)
            {
                _blockTiles[b] = new byte[_tilesPerBlock];
                Array.Copy(romStore, bank + _blockTilesPointer + b * _tilesPerBlock, _blockTiles[b], 0, _tilesPerBlock);
            }
            Array.Copy(romStore, bank + _attributePointer, _attributes, 0, _totalBlocks);
        }

        public void Save(byte[] romStore, int levelSave)
        {
            int bank = levelSave * Level.LevelBankSize;
            Array.Copy(_blocks, 0, romStore, bank + _mapPointer, _blocks.Length);
            for (int b = 0; b < _totalBlocks; b++)
                Array.Copy(_blockTiles[b], 0, romStore, bank + _blockTilesPointer + b * _tilesPerBlock, _tilesPerBlock);
            Array.Copy(_attributes, 0, romStore, bank + _attributePointer, _totalBlocks);
        }

        /// <summary>
        /// Block held at x, y (in blocks across the whole level)
        /// </summary>
        public byte GetBlock(int x, int y)
        {
            return _blocks[BlockIndex(x, y)];
        }

        /// <summary>
        /// Puts a block at x, y (in blocks across the whole level)
        /// </summary>
        public void SetBlock(int x, int y, byte block)
        {
            _blocks[BlockIndex(x, y)] = block;
        }

        private static int BlockIndex(int x, int y)
        {
            int screen = y / _screenHeight + (x / _screenWidth) * _screensY;
            return screen * _screenSize + (x % _screenWidth) * _screenHeight + y % _screenHeight;
        }

        /// <summary>
        /// The four tiles of a block: 0 top-left, 1 bottom-left, 2 top-right, 3 bottom-right
        /// </summary>
        public byte[] GetTileArray(int block)
        {
            return _blockTiles[block];
        }

        /// <summary>
        /// The block's palette, 0-3
        /// </summary>
        public int GetAttribute(int block)
        {
            return _attributes[block] & 3;
        }

        /// <summary>
        /// Sets the block's palette in all four 2-bit fields of its attribute byte
        /// </summary>
        public void SetAttribute(byte block, byte attribute)
        {
            _attributes[block] = (byte)((attribute & 3) * 0x55);
        }
    }
}
