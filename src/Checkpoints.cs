/*
 * Reads a level's four checkpoint positions from that level's bank in the ROM image, and writes
 * them to the bank of the level passed to Save. Each position takes four bytes, with the low byte
 * first.
 */
using System.Drawing;

namespace Gimmick
{
    /// <summary>
    /// A level's checkpoints, each stored as X lo, X hi, Y lo, Y hi in pixels
    /// </summary>
    public class Checkpoints
    {
        public static int CheckpointsPerLevel { get { return _checkpointsPerLevel; } }

        private const int _checkpointsPerLevel = 4;
        // offset inside the level's 8kb bank
        private const int _checkpointsPointer = 0x1F30;

        private Point[] _positions = new Point[_checkpointsPerLevel];

        public Point[] Positions { get { return _positions; } }

        public Checkpoints(byte[] romStore, int levelLoad)
        {
            int address = levelLoad * Level.LevelBankSize + _checkpointsPointer;
            for (int i = 0; i < _checkpointsPerLevel; i++, address += 4)
            {
                // Each coordinate is a 16-bit little-endian value. Bytes 0x40 and 0x01 give X =
                // 0x140 = 320.
                _positions[i] = new Point(romStore[address] | (romStore[address + 1] << 8),
                                          romStore[address + 2] | (romStore[address + 3] << 8));
            }
        }

        public void Save(byte[] romStore, int levelSave)
        {
            int address = levelSave * Level.LevelBankSize + _checkpointsPointer;
            for (int i = 0; i < _checkpointsPerLevel; i++, address += 4)
            {
                // The casts keep only the low 16 bits of each coordinate. X = 320 is written as
                // 0x40, then 0x01.
                romStore[address] = (byte)_positions[i].X;
                romStore[address + 1] = (byte)(_positions[i].X >> 8);
                romStore[address + 2] = (byte)_positions[i].Y;
                romStore[address + 3] = (byte)(_positions[i].Y >> 8);
            }
        }
    }
}
