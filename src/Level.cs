using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Gimmick
{
    /// <summary>
    /// Holds one level's data parts read from the ROM image, plus bitmap caches for its blocks and
    /// sprites. A cache flag that is false means the matching bitmap is redrawn on its next fetch.
    /// </summary>
    public class Level
    {
        public static int TotalLevels { get { return _totalLevels; } }
        
        /// <summary>
        /// LevelPropertyPointers holds one entry per level, so its length must match this count.
        /// </summary>
        private const int _totalLevels = 7;
        
        #region level header memory locations for Appendix: A, B (see wiki)

        public static int LevelHeaderPointersA { get { return _levelHeaderPointersA; } }
        public static int LevelHeaderPointersB { get { return _levelHeaderPointersB; } }

        private const int _levelHeaderPointersA = 0x3E784;
        private const int _levelHeaderPointersB = 0x3E696;
        #endregion

        #region level property header pointers (see wiki)

        private static int[] _levelPropertyPointers = { 0x1BE0, 0x3BE0, 0x5BE0, 0x7BE0, 0x9BE0, 0xBBE0, 0xDBE0 };
        public static int[] LevelPropertyPointers { get { return _levelPropertyPointers; } }

        // each level's data fills its own 8kb bank, level 0 first
        public static int LevelBankSize { get { return _levelBankSize; } }
        private const int _levelBankSize = 0x2000;

        #endregion

        public int LevelID { get { return _levelID; } }
        public bool[,] BlockCacheFlags { get { return _blockCacheFlags; } }

        /// <summary>
        /// Indexed [block, screen] because a block's palette is chosen per screen, so one block can
        /// look different on each screen. Clearing a flag forces a redraw but keeps the bitmap for
        /// reuse.
        /// </summary>
        private bool[,] _blockCacheFlags = new bool[Map.TotalBlocks, Map.ScreensTotal];
        private Bitmap[,] _blockCachedBitmaps = new Bitmap[Map.TotalBlocks, Map.ScreensTotal];
        /// <summary>
        /// The direction index is 1 only when Direction is 0x01. Every other direction value, 0 and
        /// 255 included, shares index 0.
        /// </summary>
        private bool[,,] _spriteCacheFlags = new bool[Map.ScreensTotal, Sprite.TotalTypes, 2]; // [screen,sprite,direction]
        private Bitmap[,,] _spriteCacheBitmaps = new Bitmap[Map.ScreensTotal, Sprite.TotalTypes, 2]; // [screen,sprite,direction]

        /// <summary>
        /// Fixed at construction and used by SaveChanges. A level therefore always saves to its own
        /// slot, even after MapSourceImport has brought in parts of another level.
        /// </summary>
        private readonly int _levelID;
        /// <summary>
        /// Both modes start at the enum's default value. The setters below clear the matching cache
        /// only when the mode actually changes.
        /// </summary>
        private LevelDrawMode _blockDrawMode;
        private LevelDrawMode _spriteDrawMode;

        // level data loaded
        private Map _loadedMap;
        private MapSprites _loadedSprites;
        private Tiles _loadedTiles;
        private Palette _loadedPalette;
        private Checkpoints _loadedCheckpoints;
        private Music _loadedMusic;
        private Scrolling _loadedScrolling;
        private BlockProperties _loadedProperties;
        public Map LoadedMap { get { return _loadedMap; } }
        public MapSprites LoadedSprites { get { return _loadedSprites; } }
        public Tiles LoadedTiles { get { return _loadedTiles; } }
        public Palette LoadedPalette { get { return _loadedPalette; } }
        public Checkpoints LoadedCheckpoints { get { return _loadedCheckpoints; } }
        public Music LoadedMusic { get { return _loadedMusic; } }
        public Scrolling LoadedScrolling { get { return _loadedScrolling; } }
        public BlockProperties LoadedProperties { get { return _loadedProperties; } }

        /// <summary>
        /// Load the data into tile,pallette, level and block
        /// </summary>
        public Level(byte[] romStore, int levelLoad)
        {
            // save the level that has loaded
            _levelID = levelLoad;

            // load all data elements of this level
            _loadedMap = new Map(romStore, levelLoad);
            _loadedSprites = new MapSprites(romStore, levelLoad);
            _loadedTiles = new Tiles(romStore, levelLoad);
            _loadedPalette = new Palette(romStore, levelLoad);
            _loadedCheckpoints = new Checkpoints(romStore, levelLoad);
            _loadedMusic = new Music(romStore, levelLoad);
            _loadedScrolling = new Scrolling(romStore, levelLoad);
            _loadedProperties = new BlockProperties(romStore, levelLoad);

            // do a forced redraw on all tiles
            Array.Clear(_blockCacheFlags, 0, _blockCacheFlags.Length);
        }

        /// <summary>
        /// Save all the ROM data back to memory
        /// </summary>
        public void SaveChanges(byte[] romStore)
        {
            // save each element
            _loadedMap.Save(romStore, _levelID);
            // Each part writes into the caller's buffer in place, at the offsets for this level.
            _loadedPalette.Save(romStore, _levelID);
            _loadedTiles.Save(romStore, _levelID);
            _loadedCheckpoints.Save(romStore, _levelID);
            _loadedMusic.Save(romStore, _levelID);
            _loadedScrolling.Save(romStore, _levelID);
            _loadedSprites.Save(romStore, _levelID);
            _loadedProperties.Save(romStore, _levelID);
        }

        #region Block drawing

        /// <summary>
        /// Get the block graphics to draw from set X and Y block coordinates
        /// </summary>
        /// <param name="x">X position (expressed in 16x16 blocks, caluclate from pixels)</param>
        /// <param name="y">Y position (expressed in 16x16 blocks, caluclate from pixels)</param>
        public Bitmap GetBlockBitmap(int x, int y)
        {
            // fetch the block held at this position
            byte blockDraw = _loadedMap.GetBlock(x, y);
            // Integer division turns block coordinates into the screen column and row that hold
            // them, which picks the per-screen palette.
            return GetBlockBitmap(x / Map.ScreenWidth, y / Map.ScreenHeight, blockDraw);
        }

        /// <summary>
        /// Get the block graphics to draw from specific screen and block locations
        /// </summary>
        /// <param name="screenX">Which X screen block the draw routine is looking at (Map.ScreensX)</param>
        /// <param name="screenY">Which Y screen block the draw routine is looking at (Map.ScreensY)</param>
        /// <param name="block">Which block to draw</param>
        /// <returns></returns>
        public Bitmap GetBlockBitmap(int screenX, int screenY, byte block)
        {
            // handle actually drawing the blocks
            if (_blockDrawMode == LevelDrawMode.TilesAndPalettes)
            {
                // Screens are numbered column by column. For example, if Map.ScreensY were 4, then
                // screenX 2 and screenY 1 give 1 + 2 * 4 = 9.
                int screen = screenY + (screenX * Map.ScreensY);
                byte[] tilesFrom = _loadedMap.GetTileArray(block);
                int attributeFrom = _loadedMap.GetAttribute(block);
                Color[] paletteColours = _loadedPalette.GetSinglePalette(attributeFrom, screen);

                // have to redraw block if our cache has flagged it as dirty
                if (!_blockCacheFlags[block, screen])
                {
                    // The bitmap is allocated once per slot and then painted over on later
                    // redraws.
                    if (_blockCachedBitmaps[block, screen] == null)
                        _blockCachedBitmaps[block, screen] = new Bitmap(16, 16, PixelFormat.Format32bppPArgb);

                    // if the cache needs redraw, then each bit goes to each block.. 
                    using (Graphics gDrawBlocks = Graphics.FromImage(_blockCachedBitmaps[block, screen]))
                    {
                        // The tile array is ordered down each column: 0 is top-left, 1
                        // bottom-left, 2 top-right and 3 bottom-right.
                        gDrawBlocks.DrawImage(_loadedTiles.GetTileBitmapBG(tilesFrom[0], attributeFrom, screen, paletteColours), 0, 0);
                        gDrawBlocks.DrawImage(_loadedTiles.GetTileBitmapBG(tilesFrom[2], attributeFrom, screen, paletteColours), 8, 0);
                        gDrawBlocks.DrawImage(_loadedTiles.GetTileBitmapBG(tilesFrom[1], attributeFrom, screen, paletteColours), 0, 8);
                        gDrawBlocks.DrawImage(_loadedTiles.GetTileBitmapBG(tilesFrom[3], attributeFrom, screen, paletteColours), 8, 8);
                    }

                    _blockCacheFlags[block, screen] = true;
                }

                return _blockCachedBitmaps[block, screen];
            }
            else
            {
                // draw just the block values, no tiles, no palettes - useful for debugging blocks or looking at values etc.
                // the block values are cached heavily to show the start block index only, not animations

                // but, we still want to cache first. so check cache...
                if (!_blockCacheFlags[block, 0])
                {
                    // The number mode uses only screen column 0 of the shared cache, because the
                    // label does not depend on the screen. This sharing is why a mode change must
                    // clear the flags. The bitmap is painted over, as in the tile mode.
                    if (_blockCachedBitmaps[block, 0] == null)
                        _blockCachedBitmaps[block, 0] = new Bitmap(16, 16, PixelFormat.Format32bppPArgb);
                    using (Graphics gDrawNumbers = Graphics.FromImage(_blockCachedBitmaps[block, 0]))
                    using (Font font = new Font(FontFamily.GenericMonospace, 8f))
                    {
                        gDrawNumbers.Clear(Color.Green);
                        gDrawNumbers.DrawString(block.ToString("X"), font, Brushes.White, new PointF(0, 0));
                    }

                    _blockCacheFlags[block, 0] = true;
                }

                return _blockCachedBitmaps[block, 0];
            }
        }

        #endregion

        /// <summary>
        /// Draws the loaded sprites onto the main surface
        /// </summary>
        public void DrawLevelSprites(Graphics g)
        {
            // Sprites with the same screen, type and direction share one cached bitmap. Only the
            // draw position comes from each sprite.
            for (int spriteCounter = 0; spriteCounter < _loadedSprites.TotalLevelSprites; spriteCounter++)
            {
                // grab the sprite into memory
                Sprite thisSprite = _loadedSprites.Sprites[spriteCounter];

                // also plot the sprite along the screen
                int sDir = 0;
                if (thisSprite.Direction == 0x01) sDir = 1;

                // check the cache
                bool cache = _spriteCacheFlags[thisSprite.Screen, thisSprite.Type, sDir];

                // check if sprite is needed to be redrawn
                SpriteDrawInfo toDraw = _loadedSprites.GetSpriteDrawInfo(thisSprite, !cache, _loadedTiles, _loadedPalette, _spriteDrawMode);

                // cache it
                if (!cache)
                {
                    _spriteCacheBitmaps[thisSprite.Screen, thisSprite.Type, sDir] = toDraw.SpriteBitmap;
                    _spriteCacheFlags[thisSprite.Screen, thisSprite.Type, sDir] = true;
                }

                g.DrawImage(_spriteCacheBitmaps[thisSprite.Screen, thisSprite.Type, sDir], toDraw.X, toDraw.Y);
            }
        }

        /// <summary>
        /// For the draw mode to be set to APPEND TILES
        /// </summary>
        public Bitmap GetSpriteBitmap(int spriteID)
        {
            // check the cache
            if (!_spriteCacheFlags[0, spriteID, 0])
            {
                // caching
                _spriteCacheBitmaps[0, spriteID, 0] = _loadedSprites.GetSpriteBitmap(spriteID, _loadedTiles, _loadedPalette);

                // Uses the screen 0, direction 0 slot of the same cache that DrawLevelSprites
                // fills.
                _spriteCacheFlags[0, spriteID, 0] = true;
            }

            return _spriteCacheBitmaps[0, spriteID, 0];
        }

        /// <summary>
        /// Draws the loaded checkpoints onto the main surface
        /// </summary>
        public void DrawLevelCheckpoints(Graphics g)
        {
            // Exactly CheckpointsPerLevel entries are drawn, each as a 16x16 purple square
            // labelled with its index. Positions must hold at least that many.
            for (int i = 0; i < Checkpoints.CheckpointsPerLevel; i++)
            {
                g.FillRectangle(Brushes.Purple, _loadedCheckpoints.Positions[i].X, _loadedCheckpoints.Positions[i].Y, 16, 16);
                using (Font font = new Font(FontFamily.GenericMonospace, 8f))
                    g.DrawString(i.ToString(), font, Brushes.White, _loadedCheckpoints.Positions[i]);
            }
        }

        #region Block cache flags

        /// <summary>
        /// Extended flush. Sets the draw mode and does a forced flush on the cache
        /// </summary>
        /// <param name="modeNew">Which draw mode to change to</param>
        public void SetBlockDrawMode(LevelDrawMode modeNew)
        {
            // check state
            if (modeNew != _blockDrawMode)
                // flush the cache
                Array.Clear(_blockCacheFlags, 0, _blockCacheFlags.Length);

            // redraw forcibly
            _blockDrawMode = modeNew;
        }

        /// <summary>
        /// Extended flush. Sets the draw mode and does a forced flush on the cache
        /// </summary>
        /// <param name="modeNew">Which draw mode to change to</param>
        public void SetSpriteDrawMode(LevelDrawMode modeNew)
        {
            // check state
            if (modeNew != _spriteDrawMode)
                // flush the cache
                Array.Clear(_spriteCacheFlags, 0, _spriteCacheFlags.Length);

            // redraw forcibly
            _spriteDrawMode = modeNew;
        }

        /// <summary>
        /// Forces a redraw of the level, clearing the cache. Should only be called when allowing the 
        /// animating CHR tiles to redraw.
        /// Note: this method breaks compilance with the NES CHR animating quirk, which actually uses the same animating CHR
        /// banks for all levels.
        /// </summary>
        public void AdvanceAnimatingBank()
        {
            // clear the cache
            ClearAnimatedCacheBlocks();

            // advance the bank index 0 -> 3 loop
            _loadedTiles.CHRAnimationIndex = (_loadedTiles.CHRAnimationIndex + 1) & 3;
        }

        /// <summary>
        /// Clears the block cache for blocks that are using tiles 0xC0-0xFF (the animated CHR tiles)
        /// </summary>
        private void ClearAnimatedCacheBlocks()
        {
            // search blocks where there are animated tiles present and clear the cache flags
            for (int i = 0; i < Map.TotalBlocks; i++)
            {
                // A block counts as animated if any of its four tiles is 0xC0 or above.
                byte[] tilesFrom = _loadedMap.GetTileArray(i);
                foreach (byte tileCompare in tilesFrom)
                {
                    if (tileCompare >= 0xC0) // 0xC0 = 192 (CHR animated bank start)
                    {
                        // Every screen's copy is cleared, because the animated bank changes on all
                        // of them at once.
                        for (int j = 0; j < Map.ScreensTotal; j++)
                            _blockCacheFlags[i, j] = false;
                        // The block is already cleared on all screens, so its remaining tiles need
                        // not be checked.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Updates the cache flag from any palette modification on a given screen
        /// </summary>
        /// <param name="screen">Given screen</param>
        public void UpdateFromPalettes(int screen)
        {
            // tell the block cache to redraw selected screen
            for (int i = 0; i < Map.TotalBlocks; i++)
                _blockCacheFlags[i, screen] = false;

            // tell the tile cache to redraw selected screen. remember it's the palette group, the index is in 0x10's that is needed
            for (int i = 0; i < Palette.NESPalettes / 2; i++)
                for (int j = 0; j < Tiles.CHRTiles; j++)
                    _loadedTiles.CacheFlags[screen, i, j] = false;

            // tell the sprite cache to update all sprites on all screens - probably best to keep it simple..
            Array.Clear(_spriteCacheFlags, 0, _spriteCacheFlags.Length); // proper dirty redraw
        }

        /// <summary>
        /// Updates the cache flag from any palette modification on all screens
        /// </summary>
        public void UpdateFromPalettes()
        {
            // A palette change affects blocks, tiles and sprites alike, so all three caches are
            // cleared.
            Array.Clear(_blockCacheFlags, 0, _blockCacheFlags.Length);
            Array.Clear(_loadedTiles.CacheFlags, 0, _loadedTiles.CacheFlags.Length);
            Array.Clear(_spriteCacheFlags, 0, _spriteCacheFlags.Length); // proper dirty redraw
        }

        /// <summary>
        /// Updates the cache flags from all screens
        /// </summary>
        public void UpdateFromTiles()
        {
            // Only the block and tile caches are cleared; the sprite cache flags are left as they
            // are.
            Array.Clear(_blockCacheFlags, 0, _blockCacheFlags.Length);
            Array.Clear(_loadedTiles.CacheFlags, 0, _loadedTiles.CacheFlags.Length);
        }

        /// <summary>
        /// Updates the cache flags from "a" screen
        /// </summary>
        public void UpdateFromTiles(int screen)
        {
            // update blocks
            for (int i = 0; i < Map.TotalBlocks; i++)
                _blockCacheFlags[i, screen] = false;

            // update tiles
            Array.Clear(_loadedTiles.CacheFlags, 0, _loadedTiles.CacheFlags.Length);
        }

        /// <summary>
        /// Forces a redraw of the selected block on every screen
        /// </summary>
        /// <param name="block">The block to force redraw</param>
        public void ClearBlockCacheAllScreens(int block)
        {
            // Used after a block's definition changes. Each screen holds its own cached copy, so
            // all of them must go.
            for (int i = 0; i < Map.ScreensTotal; i++)
                _blockCacheFlags[block, i] = false;
        }

        #endregion

        /// <summary>
        /// Loads another level from it's level number and remaps/overlays the selected part of it on top of this level
        /// </summary>
        public bool MapSourceImport(byte[] romStore, int levelLoad, bool tileSettings, bool palettes, bool map, bool blockBehaviour, bool scrollData, bool checkpoints, bool music)
        {
            // load another level in the background
            Level levelLoadAlt = new Level(romStore, levelLoad);

            // remap the source as required
            if (tileSettings) _loadedTiles = levelLoadAlt._loadedTiles;
            // The chosen parts are referenced from the temporary level, not copied, and the rest
            // of it is dropped. Sprites are never imported. The cache flush below must come after
            // the swaps, or bitmaps drawn from the old parts would stay in use.
            if (palettes) _loadedPalette = levelLoadAlt._loadedPalette;
            if (map) _loadedMap = levelLoadAlt._loadedMap;
            if (blockBehaviour) _loadedProperties = levelLoadAlt._loadedProperties;
            if (scrollData) _loadedScrolling = levelLoadAlt._loadedScrolling;
            if (checkpoints) _loadedCheckpoints = levelLoadAlt._loadedCheckpoints;
            if (music) _loadedMusic = levelLoadAlt._loadedMusic;

            // force cached blocks & palettes to redraw all over
            UpdateFromPalettes();

            // Every path shown returns true.
            return true;
        }
    }
}
