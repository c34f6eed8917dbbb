/*
 * Loads the 32 game palettes shared by all levels from one fixed region, plus the level's slot
 * table and screen table from its bank, and turns NES colour indexes into Colors for drawing. A
 * colour lookup for a screen runs from the screen index to a level slot, then to a game palette,
 * then to a 4-byte sub-palette, and finally to the 64-entry NES colour table. Both index tables
 * are reduced modulo their table sizes on load, so each lookup stays in range. Save writes every
 * game palette back along with the level's tables, so an edit to a game palette reaches every
 * level.
 */
using System;
using System.Drawing;

namespace Gimmick
{
    /// <summary>
    /// The game's palettes shared by all levels, and which of them each level and screen uses.
    /// A screen picks one of the level's 8 slots, and a slot picks one of the 32 game palettes.
    /// </summary>
    public class Palette
    {
        public static int NESPalettes { get { return _nesPalettes; } }
        public static int PalettesPerLevel { get { return _palettesPerLevel; } }
        public static int TotalPalettes { get { return _totalPalettes; } }

        private const int _nesPalettes = 8; // 4 background, 4 sprite
        private const int _coloursPerPalette = 4;
        private const int _palettesPerLevel = 8;
        private const int _totalPalettes = 32;
        /// <summary>
        /// The 32 game palettes are 32 bytes each (8 sub-palettes × 4 colours), so palette p is at
        /// 0x3C000 + p * 32, outside every level bank.
        /// </summary>
        private const int _globalPalettesPointer = 0x3C000;
        // offsets inside the level's 8kb bank
        private const int _screenIndexesPointer = 0x1F00;
        /// <summary>
        /// The 8 slot bytes follow the 32 screen bytes at 0x1F00, so the two tables sit back to
        /// back.
        /// </summary>
        private const int _levelIndexesPointer = 0x1F20;

        // the NES's own 64 colours
        private static Color[] _nesColors = ToColors(new int[] {
            0x7C7C7C, 0x0000FC, 0x0000BC, 0x4428BC, 0x940084, 0xA80020, 0xA81000, 0x881400,
            0x503000, 0x007800, 0x006800, 0x005800, 0x004058, 0x000000, 0x000000, 0x000000,
            0xBCBCBC, 0x0078F8, 0x0058F8, 0x6844FC, 0xD800CC, 0xE40058, 0xF83800, 0xE45C10,
            0xAC7C00, 0x00B800, 0x00A800, 0x00A844, 0x008888, 0x000000, 0x000000, 0x000000,
            0xF8F8F8, 0x3CBCFC, 0x6888FC, 0x9878F8, 0xF878F8, 0xF85898, 0xF87858, 0xFCA044,
            0xF8B800, 0xB8F818, 0x58D854, 0x58F898, 0x00E8D8, 0x787878, 0x000000, 0x000000,
            0xFCFCFC, 0xA4E4FC, 0xB8B8F8, 0xD8B8F8, 0xF8B8F8, 0xF8A4C0, 0xF0D0B0, 0xFCE0A8,
            0xF8D878, 0xD8F878, 0xB8F8B8, 0xB8F8D8, 0x00FCFC, 0xF8D8F8, 0x000000, 0x000000 });

        private byte[][] _globalPalettes = new byte[_totalPalettes][];
        private byte[] _levelIndexes = new byte[_palettesPerLevel];
        /// <summary>
        /// One entry per screen, in the map's screen order, with screens numbered down each column.
        /// </summary>
        private byte[] _screenIndexes = new byte[Map.ScreensTotal];

        public Color[] NESColors { get { return _nesColors; } }
        public byte[][] GlobalPalettes { get { return _globalPalettes; } }
        public byte[] LevelIndexes { get { return _levelIndexes; } }
        public byte[] ScreenIndexes { get { return _screenIndexes; } }

        public Palette(byte[] romStore, int levelLoad)
        {
            int paletteSize = _nesPalettes * _coloursPerPalette;
            for (int p = 0; p < _totalPalettes; p++)
            {
                _globalPalettes[p] = new byte[paletteSize];
                Array.Copy(romStore, _globalPalettesPointer + p * paletteSize, _globalPalettes[p], 0, paletteSize);
            }
            // keep the indexes inside the tables they pick from
            int bank = levelLoad * Level.LevelBankSize;
            // A stored slot byte of 40 reads as 40 % 32 = 8, and a screen byte of 13 reads as 5,
            // so a byte outside its range is saved back in its reduced form.
            for (int l = 0; l < _palettesPerLevel; l++)
                _levelIndexes[l] = (byte)(romStore[bank + _levelIndexesPointer + l] % _totalPalettes);
            for (int s = 0; s < Map.ScreensTotal; s++)
                _screenIndexes[s] = (byte)(romStore[bank + _screenIndexesPointer + s] % _palettesPerLevel);
        }

        public void Save(byte[] romStore, int levelSave)
        {
            int paletteSize = _nesPalettes * _coloursPerPalette;
            // All 32 game palettes are written whatever the level, because every level reads them
            // from the same region.
            for (int p = 0; p < _totalPalettes; p++)
                Array.Copy(_globalPalettes[p], 0, romStore, _globalPalettesPointer + p * paletteSize, paletteSize);
            int bank = levelSave * Level.LevelBankSize;
            Array.Copy(_levelIndexes, 0, romStore, bank + _levelIndexesPointer, _palettesPerLevel);
            Array.Copy(_screenIndexes, 0, romStore, bank + _screenIndexesPointer, Map.ScreensTotal);
        }

        /// <summary>
        /// The 4 colours of one sub-palette (0-3 background, 4-7 sprites) as a screen shows them
        /// </summary>
        public Color[] GetSinglePalette(int paletteID, int screen)
        {
            // Example: if screen 5 uses slot 6 and that slot holds game palette 10, palette 10 is
            // read, and sub-palette 4 then takes its bytes 16 to 19.
            byte[] gamePalette = _globalPalettes[_levelIndexes[_screenIndexes[screen]]];
            return ToColors(gamePalette, paletteID * _coloursPerPalette, _coloursPerPalette);
        }

        /// <summary>
        /// All 32 colours of a game palette
        /// </summary>
        public Color[] GetGamePaletteColorArray(int palette)
        {
            // The palette's own length gives all 32 entries; palette must be 0 to 31.
            return ToColors(_globalPalettes[palette], 0, _globalPalettes[palette].Length);
        }

        private static Color[] ToColors(byte[] nesIndexes, int start, int count)
        {
            Color[] colours = new Color[count];
            // Masking with 0x3F keeps the low six bits, so any byte value from 0 to 255 lands
            // inside the 64-entry table.
            for (int i = 0; i < count; i++)
                colours[i] = _nesColors[nesIndexes[start + i] & 0x3F];
            return colours;
        }

        private static Color[] ToColors(int[] rgb)
        {
            Color[] colours = new Color[rgb.Length];
            // Color.FromArgb(int) takes the top byte as alpha, which is 0 for these 0xRRGGBB
            // values, so alpha is set to 255 to make the colours opaque.
            for (int i = 0; i < rgb.Length; i++)
                colours[i] = Color.FromArgb(255, Color.FromArgb(rgb[i]));
            return colours;
        }
    }
}
