using System.Drawing;
using System.Drawing.Imaging;
using System.Text;

namespace Gimmick
{
    /// <summary>
    /// Helpers shared by the ROM and drawing code.
    /// </summary>
    public static class General
    {
        /// <summary>
        /// Index of the first match of text in data at or after start, -1 if there is none
        /// </summary>
        public static int StringSearch(string text, byte[] data, int start)
        {
            byte[] find = Encoding.ASCII.GetBytes(text);
            for (int i = start; i <= data.Length - find.Length; i++)
            {
                int j = 0;
                while (j < find.Length && data[i + j] == find[j])
                    j++;
                if (j == find.Length)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Draws an 8x8 NES 2bpp tile with every colour opaque
        /// </summary>
        public static Bitmap Render2bpp(byte[] tile, Color[] palette)
        {
            return Render2bpp(tile, palette, false, 0);
        }

        /// <summary>
        /// Draws an 8x8 NES 2bpp tile: bytes 0-7 low plane, 8-15 high plane, bit 7 the left pixel
        /// </summary>
        /// <param name="transparent">Colour 0 is left clear</param>
        /// <param name="properties">Tiles.Flip mirrors left-right, Tiles.Mirror upside down</param>
        public static Bitmap Render2bpp(byte[] tile, Color[] palette, bool transparent, int properties)
        {
            Bitmap bitmap = new Bitmap(8, 8, PixelFormat.Format32bppArgb);
            for (int y = 0; y < 8; y++)
            {
                for (int x = 0; x < 8; x++)
                {
                    int bit = 7 - x;
                    int colour = ((tile[y] >> bit) & 1) | (((tile[y + 8] >> bit) & 1) << 1);
                    if (transparent && colour == 0)
                        continue;
                    // flip and mirror move the pixel, not the bit read
                    int drawX = (properties & Tiles.Flip) != 0 ? 7 - x : x;
                    int drawY = (properties & Tiles.Mirror) != 0 ? 7 - y : y;
                    bitmap.SetPixel(drawX, drawY, palette[colour]);
                }
            }
            return bitmap;
        }
    }
}
