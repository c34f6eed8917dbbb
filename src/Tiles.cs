/*
 * Reads a level's background and sprite tile graphics from a ROM image and turns tile numbers into
 * bitmaps. The constructor copies all 8192 16-byte tiles starting at 0x40000, plus the level's
 * bank tables, and Save writes the editable tables back to the same addresses. GetTileBitmapBG
 * maps a screen-relative tile number to an absolute tile through the screen's bank set or its
 * animation, renders it once per screen and palette id, and reuses that bitmap. GetTileBitmapOBJ
 * maps sprite tiles through a bank and renders them anew on every call. The public array
 * properties return the live fields, so edits made through them reach both rendering and Save.
 */
using System;
using System.Drawing;

namespace Gimmick {
	public class Tiles {
		/// <summary>
		/// One CHR bank number per sprite type, used when GetTileBitmapOBJ receives a negative
		/// bank.
		/// </summary>
		byte[]                _chrSpriteBanks  = new byte[Sprite.TotalTypes];
		byte[]                _chrSpriteSlots  = new byte[Sprite.TotalTypes];
		byte[][]              _chr             = new byte[_chrTiles][];
		/// <summary>
		/// Render cache indexed [screen, palette id, absolute tile]. An entry is valid only while
		/// the matching _cacheFlags entry is true.
		/// </summary>
		Bitmap[, ,]           _cachedTiles     = new Bitmap[Map.ScreensTotal, Palette.NESPalettes / 2, _chrTiles];
		bool[, ,]             _cacheFlags      = new bool[Map.ScreensTotal, Palette.NESPalettes / 2, _chrTiles];
		byte[]                _chrBank4Banks   = new byte[_chrBanksPerLevel];
		byte[]                _chrBank5Banks   = new byte[_chrBanksPerLevel];
		byte[]                _chrBank6Banks   = new byte[_chrBanksPerLevel];
		/// <summary>
		/// For each screen, a 0 to 7 index into the three 8-entry bank tables, taken from bits 3 to
		/// 5 of the ROM byte.
		/// </summary>
		byte[]                _chrScreenIndexes  = new byte[Map.ScreensTotal];
		/// <summary>
		/// For each screen, which of the 12 animations supplies its tiles numbered 192 and up.
		/// </summary>
		byte[]				  _chrAnimationScreenIndexes = new byte[Map.ScreensTotal];
		byte[]                _chrAnimationDelays = new byte[_chrTotalAnimations];
		byte[][]              _chrAnimationBanks = new byte[_chrTotalAnimations][];
		/// <summary>
		/// Current animation frame. It must stay 0 to 3 because it indexes each 4-entry
		/// _chrAnimationBanks row, and the setter does not check it.
		/// </summary>
		int                   _chrAnimationIndex;
		const int             _chrSize           = 0x20000; // 128kb
		/// <summary>
		/// _chrTiles × _chrTileSize = 8192 × 16 = 0x20000 bytes, which equals _chrSize.
		/// </summary>
		const int             _chrPointer        = 0x40000;
		const int             _chrTileSize       = 0x10;
		const int             _chrBankSize       = 0x400;      // 1kb
		/// <summary>
		/// 64 tiles × 16 bytes = 0x400, so bank b starts at tile b × 64, and 128 banks cover all
		/// 8192 tiles.
		/// </summary>
		const int             _chrTilesPerBank   = 0x40;       // 64 tiles per bank
		const int             _chrTiles          = 0x2000;     // 8192
		const int             _chrPPUBanks       = 8;
		const int             _chrTotalAnimations = 12;
		const int             _chrBanksPerLevel   = 8;
		const int             _chrSpriteBankPointer = 0x47BBE;
		const int             _chrSpriteSlotPointer = 0x47B3D;
		const int             _chrDelayPointer    = 0x4A1B2;
		const int             _chrBank4Pointer    = 0x4A206;
		const int             _chrBank5Pointer    = 0x4A21E;
		const int             _chrBank6Pointer    = 0x4A236;
		const int             _chrAnimationPointer = 0x4A1BE;
		const int             _chrAnimationFrames = 4;
		const int             _chrTotalBanks     = 128;
		const byte            _flip              = 0b01000000; // 64
		const byte            _mirror            = 0b10000000; // 128
		const byte            _useSingleTile     = 0b00100000; // 32
		public static int     CHRTotalBanks {
			get {
				return _chrTotalBanks;
			}
		}
		public static int     CHRAnimationFrames {
			get {
				return _chrAnimationFrames;
			}
		}
		public static int     CHRTiles {
			get {
				return _chrTiles;
			}
		}
		public static int CHRBanksPerLevel {
			get {
				return _chrBanksPerLevel;
			}
		}
		public static int CHRTotalAnimations {
			get {
				return _chrTotalAnimations;
			}
		}
		public static byte Flip {
			get {
				return _flip;
			}
		}
		public static byte Mirror {
			get {
				return _mirror;
			}
		}
		public static byte UseSingleTile {
			get {
				return _useSingleTile;
			}
		}
		public byte[]         CHRSpriteBanks {
			get {
				return _chrSpriteBanks;
			}
		}
		public byte[]         CHRSpriteSlots {
			get {
				return _chrSpriteSlots;
			}
		}
		public bool[, ,]      CacheFlags {
			get {
				return _cacheFlags;
			}
		}
		public byte[]         CHRBank4Banks {
			get {
				return _chrBank4Banks;
			}
		}
		public byte[]         CHRBank5Banks {
			get {
				return _chrBank5Banks;
			}
		}
		public byte[]         CHRBank6Banks {
			get {
				return _chrBank6Banks;
			}
		}
		public byte[]         CHRScreenIndex {
			get {
				return _chrScreenIndexes;
			}
		}
		public byte[]		  CHRAnimationScreenIndex {
			get {
				return _chrAnimationScreenIndexes;
			}
		}
		public byte[]         CHRAnimationDelays {
			get {
				return _chrAnimationDelays;
			}
		}
		public byte[][]       CHRAnimationBanks {
			get {
				return _chrAnimationBanks;
			}
		}
		public int            CHRAnimationIndex {
			get {
				return _chrAnimationIndex;
			}
			set {
				_chrAnimationIndex = value;
			}
		}
		/// <param name="romStore">The ROM byte array.</param>
		/// <param name="levelLoad">The level to load the tiles from. Starts at 0.</param>
		public Tiles(byte[] romStore, int levelLoad) {
			int i;
			// load all CHR data from the ROM file
			for(i = 0; i < _chr.Length; i++) {
				_chr[i] = new byte[_chrTileSize];
				// Tile i starts at 0x40000 + i × 16, so the ROM must hold at least 0x60000 bytes
				// or Array.Copy throws.
				Array.Copy(romStore, _chrPointer + i * _chrTileSize, _chr[i], 0, _chrTileSize);
			}
			// Reads four bytes but keeps only the low 16 bits, a little-endian pointer: bytes 34
			// 12 give 0x1234 + 0x30000 = 0x31234. The levelLoad * 2 offset steps over one 2-byte
			// pointer per level.
			int levelTileAddress = (BitConverter.ToInt32(romStore, Level.LevelHeaderPointersA + levelLoad * 2) & 0xFFFF) + 0x30000;
			int levelAnimationBanksAddress = (BitConverter.ToInt32(romStore, Level.LevelHeaderPointersB + levelLoad * 2) & 0xFFFF) + 0x30000;
			// load in screen bank data
			for(int screen = 0; screen < Map.ScreensTotal; screen++) {
				// Bits 3 to 5 hold the bank set, so a byte of 0x2D (0b00101101) gives 5.
				_chrScreenIndexes[screen] = (byte)((romStore[levelTileAddress + screen] >> 3) & 0b111);
				_chrAnimationScreenIndexes[screen] = romStore[levelAnimationBanksAddress + screen];
			}
			// Each level owns 8 consecutive entries in each of the three bank tables, starting at
			// pointer + level × 8.
			Array.Copy(romStore, _chrBank4Pointer + levelLoad * _chrBanksPerLevel, _chrBank4Banks, 0, _chrBanksPerLevel);
			Array.Copy(romStore, _chrBank5Pointer + levelLoad * _chrBanksPerLevel, _chrBank5Banks, 0, _chrBanksPerLevel);
			Array.Copy(romStore, _chrBank6Pointer + levelLoad * _chrBanksPerLevel, _chrBank6Banks, 0, _chrBanksPerLevel);
			for(i = 0; i < _chrTotalAnimations; i++) {
				_chrAnimationBanks[i] = new byte[_chrAnimationFrames];
				// The animation table is 12 rows of 4 frame bank numbers stored back to back, and
				// it is shared by all levels.
				Array.Copy(romStore, _chrAnimationPointer + i * _chrAnimationFrames, _chrAnimationBanks[i], 0, _chrAnimationFrames);
			}
			Array.Copy(romStore, _chrDelayPointer, _chrAnimationDelays, 0, _chrTotalAnimations);
			Array.Clear(_cacheFlags, 0, _cacheFlags.Length);
			Array.Copy(romStore, _chrSpriteBankPointer, _chrSpriteBanks, 0, Sprite.TotalTypes);
			Array.Copy(romStore, _chrSpriteSlotPointer, _chrSpriteSlots, 0, Sprite.TotalTypes);
		}

		public void Save(byte[] romStore, int levelSave) {
			int levelTileAddress = (BitConverter.ToInt32(romStore, Level.LevelHeaderPointersA + levelSave * 2) & 0xFFFF) + 0x30000;
			int levelAnimationBanksAddress = (BitConverter.ToInt32(romStore, Level.LevelHeaderPointersB + levelSave * 2) & 0xFFFF) + 0x30000;
			// save screen bank data
			for(int screen = 0; screen < Map.ScreensTotal; screen++) {
				// Keeps bits 0 to 2 and 6 to 7 of the ROM byte and writes the bank set into bits 3
				// to 5. Screen indexes must stay 0 to 7, since 8 shifted left by 3 is 0x40 and
				// would set bit 6.
				romStore[levelTileAddress + screen] = (byte)((romStore[levelTileAddress + screen] & 0b11000111) | (_chrScreenIndexes[screen] << 3));
				romStore[levelAnimationBanksAddress + screen] = _chrAnimationScreenIndexes[screen];
			}
			Array.Copy(_chrBank4Banks, 0, romStore, _chrBank4Pointer + levelSave * _chrBanksPerLevel, _chrBanksPerLevel);
			Array.Copy(_chrBank5Banks, 0, romStore, _chrBank5Pointer + levelSave * _chrBanksPerLevel, _chrBanksPerLevel);
			Array.Copy(_chrBank6Banks, 0, romStore, _chrBank6Pointer + levelSave * _chrBanksPerLevel, _chrBanksPerLevel);
			for(int i = 0; i < _chrTotalAnimations; i++) {
				Array.Copy(_chrAnimationBanks[i], 0, romStore, _chrAnimationPointer + i * _chrAnimationFrames, _chrAnimationFrames);
			}
			Array.Copy(_chrAnimationDelays, 0, romStore, _chrDelayPointer, _chrTotalAnimations);
		}

		/// <summary>
		/// The cache key is the palette id, not tilePalette's colors. After colors or banks change,
		/// the caller must clear CacheFlags or stale bitmaps are returned. Because the key uses the
		/// absolute tile, each animation frame gets its own entry.
		/// </summary>
		public Bitmap GetTileBitmapBG(int tile, int tilePaletteID, int screen, Color[] tilePalette) {
			// check if we are within the first 3 banks
			if(tile < 3 * _chrTilesPerBank) {
				// find asigned index for screen
				int scr = _chrScreenIndexes[screen];
				// Tiles 0 to 191 fall into three 64-tile blocks, and each block uses its own bank
				// table. For example, tile 70 on a screen with set 2, where _chrBank5Banks[2] =
				// 0x10, becomes 0x10 × 64 + 6 = 1030.
				if(tile < _chrTilesPerBank) {
					tile = _chrBank4Banks[scr] * _chrTilesPerBank + tile % _chrTilesPerBank;
				} else if(tile < 2 * _chrTilesPerBank) {
					tile = _chrBank5Banks[scr] * _chrTilesPerBank + tile % _chrTilesPerBank;
				} else {
					tile = _chrBank6Banks[scr] * _chrTilesPerBank + tile % _chrTilesPerBank;
				}
			} else {
				// find asigned index for screen
				int scr = _chrAnimationScreenIndexes[screen];
				// Only tile % 64 is kept, so every tile from 192 up lands in the single bank
				// chosen by the screen's animation and the current frame.
				tile = _chrAnimationBanks[scr][_chrAnimationIndex] * _chrTilesPerBank + tile % _chrTilesPerBank;
			}
			// check if this tile has been rendered
			if(!_cacheFlags[screen, tilePaletteID, tile]) {
				// create the tiles bitmap
				_cachedTiles[screen, tilePaletteID, tile] = General.Render2bpp(_chr[tile], tilePalette);
				// mark that this tile has been rendered
				_cacheFlags[screen, tilePaletteID, tile] = true;
			}
			// return the cached tile
			return _cachedTiles[screen, tilePaletteID, tile];
		}

		public Bitmap GetTileBitmapOBJ(byte tile, int sprite, int properties, Color[] palette, int bank) {
			// A negative bank means the sprite type's own bank from the ROM table. Only tile % 64
			// is used within the bank, and the result is not cached.
			if(bank < 0) {
				bank = _chrSpriteBanks[sprite];
			}
			int t = bank * _chrTilesPerBank + tile % _chrTilesPerBank;
			return General.Render2bpp(_chr[t], palette, true, properties);
		}
	}
}
