using System.Drawing;

namespace Gimmick
{
    /// <summary>
    /// A sprite's picture and where it goes. The picture is null when no redraw was asked for.
    /// </summary>
    public struct SpriteDrawInfo
    {
        public Bitmap SpriteBitmap { get { return _spriteBitmap; } }
        public int X { get { return _x; } }
        public int Y { get { return _y; } }

        private Bitmap _spriteBitmap;
        private int _x;
        private int _y;

        public SpriteDrawInfo(Bitmap spriteBitmap, int x, int y)
        {
            _spriteBitmap = spriteBitmap;
            _x = x;
            _y = y;
        }
    }
}
