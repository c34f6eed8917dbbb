/*
 * Reads a level's sprite list through a table of per-level pointers into Sprite objects, writes
 * the edited fields back to the same records, and draws 16×16 previews of sprites. The constructor
 * and Save find the list with the same pointer lookup and walk the records in the same order. X
 * and Y are stored as 16-bit values, low byte first. Drawing either lays out four tiles in a
 * screen's sprite palette or, in other draw modes, paints a red square labelled with the type
 * number.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Gimmick
{
    /// <summary>
    /// A level's sprite list: a count byte, then one 9-byte record per sprite
    /// (type, X lo, X hi, Y lo, Y hi, group, area, initialisation, direction).
    /// </summary>
    public class MapSprites
    {
        /// <summary>
        /// ROM offset of the table of 16-bit list pointers, one per level, read at level * 2.
        /// </summary>
        private const int _spritePointers = 0x3E6A4;
        /// <summary>
        /// Bytes per record; record i starts at list address + 1 + i * 9, just after the count
        /// byte.
        /// </summary>
        private const int _recordSize = 9;

        private static string[] _spriteDirectionDescriptions = { "Left", "Right", "None" };
        private static string[] _spriteInitDescriptions = { "Init 0", "Init 1", "Init 2", "Init 3" };

        public static string[] SpriteDirectionDescriptions { get { return _spriteDirectionDescriptions; } }
        public static string[] SpriteInitDescriptions { get { return _spriteInitDescriptions; } }

        private Sprite[] _sprites;

        public int TotalLevelSprites { get { return _sprites.Length; } }
        public Sprite[] Sprites { get { return _sprites; } }

        public MapSprites(byte[] romStore, int levelLoad)
        {
            int address = SpriteListAddress(romStore, levelLoad);
            // The first byte of the list is the sprite count, so a list holds 0 to 255 sprites,
            // and a count of zero gives an empty array.
            _sprites = new Sprite[romStore[address]];
            for (int i = 0; i < _sprites.Length; i++)
            {
                int record = address + 1 + i * _recordSize;
                Sprite sprite = new Sprite();
                sprite.Type = romStore[record];
                // Low byte first: stored bytes 0x50, 0x01 give X = 0x150.
                sprite.X = romStore[record + 1] | (romStore[record + 2] << 8);
                sprite.Y = romStore[record + 3] | (romStore[record + 4] << 8);
                sprite.Group = romStore[record + 5];
                sprite.Area = romStore[record + 6];
                sprite.Initialisation = romStore[record + 7];
                sprite.Direction = romStore[record + 8];
                _sprites[i] = sprite;
            }
        }

        /// <summary>
        /// Writes the records back in place; the count does not change
        /// </summary>
        public void Save(byte[] romStore, int levelSave)
        {
            // The list address comes from the level number passed here, and the count byte at that
            // address is left as it is.
            int address = SpriteListAddress(romStore, levelSave);
            for (int i = 0; i < _sprites.Length; i++)
            {
                int record = address + 1 + i * _recordSize;
                Sprite sprite = _sprites[i];
                romStore[record] = (byte)sprite.Type;
                // The cast keeps the low byte and >> 8 takes the next one, so X = 0x345 is written
                // as 0x45, 0x03 and any bits above 0xFFFF are dropped.
                romStore[record + 1] = (byte)sprite.X;
                romStore[record + 2] = (byte)(sprite.X >> 8);
                romStore[record + 3] = (byte)sprite.Y;
                romStore[record + 4] = (byte)(sprite.Y >> 8);
                romStore[record + 5] = (byte)sprite.Group;
                romStore[record + 6] = (byte)sprite.Area;
                romStore[record + 7] = (byte)sprite.Initialisation;
                romStore[record + 8] = (byte)sprite.Direction;
            }
        }

        // read like the level header pointers in Tiles
        private static int SpriteListAddress(byte[] romStore, int level)
        {
            // ToInt32 reads four bytes, but only the low 16 bits are kept, which on a
            // little-endian machine are the two pointer bytes. Adding 0x30000 turns pointer 0xD300
            // into ROM offset 0x3D300.
            return (BitConverter.ToInt32(romStore, _spritePointers + level * 2) & 0xFFFF) + 0x30000;
        }

        /// <summary>
        /// Where to draw a sprite, and its picture when redraw is asked for
        /// </summary>
        public SpriteDrawInfo GetSpriteDrawInfo(Sprite sprite, bool redraw, Tiles tiles, Palette palette, LevelDrawMode drawMode)
        {
            // The bitmap stays null when redraw is false, so a caller can keep the picture it
            // already has and take only the new position.
            Bitmap bitmap = null;
            // A Direction of 1 means facing right and draws mirrored; 0, 255 and every other value
            // draw unmirrored.
            if (redraw)
                bitmap = DrawSprite(sprite.Type, sprite.Screen, sprite.Direction == 0x01, tiles, palette, drawMode);
            return new SpriteDrawInfo(bitmap, sprite.X, sprite.Y);
        }

        /// <summary>
        /// A sprite type's picture as screen 0 shows it, facing left
        /// </summary>
        public Bitmap GetSpriteBitmap(int spriteID, Tiles tiles, Palette palette)
        {
            // Screen 0, no mirroring and tile mode are fixed, so this picture does not follow the
            // editor's current draw mode.
            return DrawSprite(spriteID, 0, false, tiles, palette, LevelDrawMode.TilesAndPalettes);
        }

        private Bitmap DrawSprite(int type, int screen, bool flip, Tiles tiles, Palette palette, LevelDrawMode drawMode)
        {
            // A new 32-bit ARGB bitmap starts fully transparent, so any clear pixels of the drawn
            // tiles stay see-through over the map.
            Bitmap bitmap = new Bitmap(16, 16, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                if (drawMode == LevelDrawMode.TilesAndPalettes)
                {
                    // first four tiles of the type's bank, laid out like a block, in sprite sub-palette 4
                    Color[] colours = palette.GetSinglePalette(4, screen);
                    // The flip property mirrors the pixels inside each tile, and the loop below
                    // swaps the two tile columns; the sprite only appears mirrored as a whole when
                    // both happen.
                    int properties = flip ? Tiles.Flip : 0;
                    for (int i = 0; i < 4; i++)
                    {
                        // Tile i goes to column i / 2 and row i % 2: 0 top-left, 1 bottom-left, 2
                        // top-right, 3 bottom-right. Mirroring maps x 0 to 8 and x 8 to 0, so tile
                        // 2 lands on the left.
                        int x = (i / 2) * 8;
                        if (flip)
                            x = 8 - x;
                        g.DrawImage(tiles.GetTileBitmapOBJ((byte)i, type, properties, colours, -1), x, (i % 2) * 8);
                    }
                }
                else
                {
                    // In any other draw mode the sprite is drawn as a red square with its type in
                    // hex, so type 26 shows as 1A.
                    g.Clear(Color.Red);
                    using (Font font = new Font(FontFamily.GenericMonospace, 8f))
                        g.DrawString(type.ToString("X"), font, Brushes.White, new PointF(0, 0));
                }
            }
            return bitmap;
        }
    }
}
