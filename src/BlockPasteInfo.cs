/*
 * Read-only pairing of a target rectangle with a block byte array. The constructor stores the
 * array reference, so later changes to that array show through PasteBlocks.
 */
using System.Drawing;

namespace Gimmick
{
    public struct BlockPasteInfo
    {
        public Rectangle PasteLocation { get { return _pasteLocation; } }
        public byte[] PasteBlocks { get { return _pasteBlocks; } }

        private Rectangle _pasteLocation;
        private byte[] _pasteBlocks;

        public BlockPasteInfo(Rectangle pasteLocation, byte[] pasteBlocks)
        {
            _pasteLocation = pasteLocation;
            _pasteBlocks = pasteBlocks;
        }
    }
}
