/*
 * Builds a ROM with TestRom.Build and checks that Level reads each part from the chosen level's
 * bank and from the shared regions. It also checks that blocks, sprites and checkpoints are drawn
 * with the right palettes, that edits are written back to exactly the expected bytes, and that
 * parts can be imported from another level. Expected offsets are derived inline from the same
 * layout the loaders use: bank = level * 0x2000, screens numbered down each column, and 9-byte
 * sprite records after a count byte. Several expected values assume the built ROM stores index
 * plus level number, masked to each field's range.
 */
using System.Drawing;
using System.Drawing.Imaging;
using Xunit;

namespace Gimmick.Tests
{
    public class LevelTests
    {
        /// <summary>
        /// NESColors reads a static table, so any loaded Palette gives the same colours.
        /// </summary>
        static Color NES(int index)
        {
            return new Palette(TestRom.Build(), 0).NESColors[index];
        }

        [Fact]
        public void LoadReadsEveryPartAtItsLevelsOffsets()
        {
            byte[] rom = TestRom.Build();
            // Level 2's bank begins at 2 * 0x2000 = 0x4000.
            Level level = new Level(rom, 2);

            // block at x 17, y 3: screen 4, column 1, row 3
            Assert.Equal(rom[0x4000 + 4 * 0xC0 + 1 * 12 + 3], level.LoadedMap.GetBlock(17, 3));
            Assert.Equal(new byte[] { 1, 2, 3, 0 }, level.LoadedMap.GetTileArray(7));
            // GetAttribute keeps the low two bits, so the expected value is masked with 3 as well.
            Assert.Equal((5 + 2) & 3, level.LoadedMap.GetAttribute(5));
            Assert.Equal(new byte[] { 8, 9, 10, 11, 12, 13, 14, 15 }, level.LoadedPalette.LevelIndexes);
            // Screen indexes are reduced to the 8 slots on load, hence the & 7.
            Assert.Equal((5 + 2) & 7, level.LoadedPalette.ScreenIndexes[5]);
            Assert.Equal(new Point(0x122, 0x50), level.LoadedCheckpoints.Positions[1]);
            Assert.Equal((3 + 2) & 3, level.LoadedScrolling.ScreenScroll[3]);

            Assert.Equal(2, level.LoadedSprites.TotalLevelSprites);
            Sprite sprite = level.LoadedSprites.Sprites[0];
            Assert.Equal(new[] { 7, 0x50, 0x50, 0x20, 0, 1, 0 },
                new[] { sprite.Type, sprite.X, sprite.Y, sprite.Group, sprite.Area, sprite.Initialisation, sprite.Direction });
            // X 0x50, Y 0x50 lies inside the first 256 × 192 pixel screen, so the sprite is on
            // screen 0.
            Assert.Equal(0, sprite.Screen);
            Assert.Equal(1, level.LoadedSprites.Sprites[1].Direction);
            // Screen 10 = screenY 2 + screenX 2 * 4, so sprite 1 lies in the third screen both
            // across and down.
            Assert.Equal(10, level.LoadedSprites.Sprites[1].Screen);
        }

        [Fact]
        public void BlockBitmapShowsItsTilesInTheScreensPalette()
        {
            Level level = new Level(TestRom.Build(), 1);
            // x 20, y 14: screen 1 + 1 * 4 = 5, level slot (5 + 1) & 7 = 6, game palette 4 + 6 = 10
            byte block = level.LoadedMap.GetBlock(20, 14);
            // The block's palette in level 1 is (block + 1) & 3; the expected value assumes colour
            // j of game palette 10 is NES colour 10 + j.
            int first = ((block + 1) & 3) * 4 + 10;
            // The sample points (2,2), (2,12), (12,2) and (12,12) fall in the four 8×8 quarters of
            // the 16×16 block: top-left, bottom-left, top-right and bottom-right.
            Bitmap bitmap = level.GetBlockBitmap(20, 14);

            Assert.Equal(NES(first + 1).ToArgb(), bitmap.GetPixel(2, 2).ToArgb());
            Assert.Equal(NES(first + 2).ToArgb(), bitmap.GetPixel(2, 12).ToArgb());
            Assert.Equal(NES(first + 3).ToArgb(), bitmap.GetPixel(12, 2).ToArgb());
            Assert.Equal(NES(first).ToArgb(), bitmap.GetPixel(12, 12).ToArgb());
        }

        [Fact]
        public void NumberModeDrawsTheBlockNumberInsteadOfTiles()
        {
            Level level = new Level(TestRom.Build(), 0);
            level.SetBlockDrawMode(LevelDrawMode.Numbers);
            Bitmap bitmap = level.GetBlockBitmap(0, 0);

            // Pixel (15, 15), the block's far corner, is expected to be green in number mode;
            // after switching back, the same block must be drawn from tiles.
            Assert.Equal(Color.Green.ToArgb(), bitmap.GetPixel(15, 15).ToArgb());
            level.SetBlockDrawMode(LevelDrawMode.TilesAndPalettes);
            Assert.NotEqual(Color.Green.ToArgb(), level.GetBlockBitmap(0, 0).GetPixel(15, 15).ToArgb());
        }

        [Fact]
        public void SpritesAndCheckpointsArePaintedAtTheirPositions()
        {
            Level level = new Level(TestRom.Build(), 0);
            // 2048 × 768 covers the whole level: 8 screens of 256 pixels across and 4 screens of
            // 192 down.
            Bitmap surface = new Bitmap(2048, 768, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(surface))
            {
                level.DrawLevelSprites(g);
                level.DrawLevelCheckpoints(g);
            }
            // sprite sub-palette 4 of screen 0: slot 0, game palette 0, colours 16-19; tile 0 is clear
            Assert.Equal(0, surface.GetPixel(0x30 + 2, 0x50 + 2).A);
            // Tile k is expected in sprite colour k: tile 1 at the bottom-left gives colour 1 (NES
            // 17), and tile 2 at the top-right gives colour 2 (NES 18).
            Assert.Equal(NES(17).ToArgb(), surface.GetPixel(0x30 + 2, 0x50 + 12).ToArgb());
            Assert.Equal(NES(18).ToArgb(), surface.GetPixel(0x30 + 12, 0x50 + 2).ToArgb());
            // sprite 1 faces right: its columns swap, so tile 2 is on the left
            Assert.Equal(level.LoadedPalette.GetSinglePalette(4, 10)[2].ToArgb(), surface.GetPixel(0x260 + 2, 0x1A0 + 2).ToArgb());
            // With the columns swapped, the right column holds tile 0, which is clear.
            Assert.Equal(0, surface.GetPixel(0x260 + 12, 0x1A0 + 2).A);
            // Samples the far corner of the checkpoint marker drawn at 0x320, 0xD0.
            Assert.Equal(Color.Purple.ToArgb(), surface.GetPixel(0x320 + 15, 0xD0 + 15).ToArgb());
        }

        [Fact]
        public void SaveWritesTheEditsAndLeavesEveryOtherByte()
        {
            byte[] rom = TestRom.Build();
            // The copy taken before loading lets the loop compare each byte with its old value.
            byte[] before = (byte[])rom.Clone();
            Level level = new Level(rom, 3);
            level.LoadedMap.SetBlock(16, 0, 0x77);
            level.LoadedMap.SetAttribute(9, 2);
            level.LoadedPalette.GlobalPalettes[5][6] = 0x3D;
            level.LoadedPalette.ScreenIndexes[2] = 6;
            level.LoadedScrolling.ScreenScroll[1] = 3;
            Sprite sprite = level.LoadedSprites.Sprites[1];
            sprite.X = 0x345;
            sprite.Direction = 0xFF;
            level.SaveChanges(rom);

            int bank = 3 * 0x2000;
            // Level 3's sprite list is at 0x3D300; skipping the count byte and record 0 reaches
            // record 1.
            int record = 0x3D300 + 1 + 9;
            // Block (16, 0) is screen 4, so it sits at bank + 4 * 0xC0. Attribute 2 is spread as 2
            // * 0x55 = 0xAA. Game palette 5 is in the shared region rather than the bank, and X
            // 0x345 splits into 0x45 and 0x03.
            var expected = new System.Collections.Generic.Dictionary<int, byte>
            {
                { bank + 4 * 0xC0, 0x77 },
                { bank + 0x1C00 + 9, 0xAA },
                { 0x3C000 + 5 * 32 + 6, 0x3D },
                { bank + 0x1F00 + 2, 6 },
                { bank + 0x1BE0 + 1, 0xD5 },
                { record + 1, 0x45 },
                { record + 2, 0x03 },
                { record + 8, 0xFF },
            };
            // Each byte not listed must be unchanged, so the loop also checks that saving the
            // untouched parts rewrites them exactly as they were loaded.
            for (int i = 0; i < rom.Length; i++)
                Assert.True(expected.ContainsKey(i) ? rom[i] == expected[i] : rom[i] == before[i], "byte " + i.ToString("X"));
        }

        [Fact]
        public void ImportTakesTheTickedPartsAndSavesThemIntoThisLevel()
        {
            byte[] rom = TestRom.Build();
            Level level = new Level(rom, 1);
            // The asserts below expect the map, the palette slot indexes and the checkpoints to
            // come from level 4, and scrolling and music to stay level 1's own.
            level.MapSourceImport(rom, 4, false, true, true, false, false, true, false);
            level.SaveChanges(rom);
            Level other = new Level(rom, 4);
            Level saved = new Level(rom, 1);

            Assert.Equal(other.LoadedMap.GetBlock(40, 20), saved.LoadedMap.GetBlock(40, 20));
            // The block at (40, 20) must differ between levels 1 and 4 in a fresh ROM, or the
            // equality above would pass without any import.
            Assert.NotEqual(other.LoadedMap.GetBlock(40, 20), new Level(TestRom.Build(), 1).LoadedMap.GetBlock(40, 20));
            Assert.Equal(other.LoadedPalette.LevelIndexes, saved.LoadedPalette.LevelIndexes);
            Assert.Equal(other.LoadedCheckpoints.Positions, saved.LoadedCheckpoints.Positions);
            // unticked parts stay this level's own
            Assert.Equal((3 + 1) & 3, saved.LoadedScrolling.ScreenScroll[3]);
            // Level 1's music byte at 0x2000 + 0x1F28 keeps its value from the built ROM.
            Assert.Equal(0x41, rom[0x2000 + 0x1F28]);
            // The import keeps the level number, so SaveChanges wrote into level 1's bank.
            Assert.Equal(1, saved.LevelID);
        }
    }
}
