using System;
using System.IO;

namespace Gimmick.Tests
{
    /// <summary>
    /// Builds a ROM body with known bytes at the offsets each level part reads
    /// </summary>
    static class TestRom
    {
        public const int Body = 0x60000;

        public static byte[] Build()
        {
            byte[] rom = new byte[Body];
            // CHR tiles 1, 2 and 3 are solid colour 1, 2 and 3; tile 0 stays colour 0
            for (int r = 0; r < 8; r++)
            {
                rom[0x40000 + 1 * 16 + r] = 0xFF;
                rom[0x40000 + 2 * 16 + 8 + r] = 0xFF;
                rom[0x40000 + 3 * 16 + r] = 0xFF;
                rom[0x40000 + 3 * 16 + 8 + r] = 0xFF;
            }
            // every game palette p holds NES colours p + i
            for (int p = 0; p < 32; p++)
                for (int i = 0; i < 32; i++)
                    rom[0x3C000 + p * 32 + i] = (byte)((p + i) & 0x3F);
            for (int level = 0; level < 7; level++)
                FillLevel(rom, level);
            return rom;
        }

        /// <summary>
        /// Gives each level its own values, so a part read from the wrong level shows
        /// </summary>
        static void FillLevel(byte[] rom, int level)
        {
            int bank = level * 0x2000;
            for (int i = 0; i < 0x1800; i++)
                rom[bank + i] = (byte)((i + level * 3) % 0xF8);
            for (int b = 0; b < 0xF8; b++)
            {
                rom[bank + 0x1800 + b * 4] = 1;
                rom[bank + 0x1800 + b * 4 + 1] = 2;
                rom[bank + 0x1800 + b * 4 + 2] = 3;
                rom[bank + 0x1800 + b * 4 + 3] = 0;
                rom[bank + 0x1C00 + b] = (byte)(((b + level) & 3) * 0x55);
            }
            for (int s = 0; s < 32; s++)
            {
                rom[bank + 0x1BE0 + s] = (byte)((((s + level) & 3) << 6) | 0x15);
                rom[bank + 0x1F00 + s] = (byte)((s + level) & 7);
            }
            for (int l = 0; l < 8; l++)
                rom[bank + 0x1F20 + l] = (byte)(level * 4 + l);
            rom[bank + 0x1F28] = (byte)(0x40 + level);
            for (int c = 0; c < 4; c++)
                PutWords(rom, bank + 0x1F30 + c * 4, 0x100 * c + 0x20 + level, 0x40 * c + 0x10);
            // one sprite list a level, type level + 5 at a place of its own
            int list = 0xD000 + level * 0x100;
            PutWords(rom, 0x3E6A4 + level * 2, list);
            rom[0x30000 + list] = 2;
            SetSprite(rom, level, 0, level + 5, 0x30 + level * 0x10, 0x50, 0);
            SetSprite(rom, level, 1, 0x10, 0x260, 0x1A0, 1);
        }

        static void SetSprite(byte[] rom, int level, int index, int type, int x, int y, int direction)
        {
            int record = 0x30000 + 0xD000 + level * 0x100 + 1 + index * 9;
            rom[record] = (byte)type;
            PutWords(rom, record + 1, x, y);
            rom[record + 5] = (byte)(0x20 + index);
            rom[record + 6] = (byte)index;
            rom[record + 7] = (byte)(index + 1);
            rom[record + 8] = (byte)direction;
        }

        public static void PutWords(byte[] rom, int address, params int[] words)
        {
            foreach (int word in words)
            {
                rom[address++] = (byte)word;
                rom[address++] = (byte)(word >> 8);
            }
        }

        /// <summary>
        /// Writes the body behind an iNES header to a new file
        /// </summary>
        public static string WriteFile(byte[] body)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".nes");
            byte[] file = new byte[16 + body.Length];
            new byte[] { 0x4E, 0x45, 0x53, 0x1A, 0x10, 0x10, 0x41, 0x00 }.CopyTo(file, 0);
            body.CopyTo(file, 16);
            File.WriteAllBytes(path, file);
            return path;
        }
    }
}
