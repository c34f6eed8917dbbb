using System;

namespace Gimmick
{
    /// <summary>
    /// One sprite of a level's sprite list, edited in place by the sprite property editor
    /// </summary>
    public class Sprite
    {
        public static int TotalTypes { get { return _totalTypes; } }

        private const int _totalTypes = 0xC1;
        private const int _screenPixelWidth = 256;
        private const int _screenPixelHeight = 192;

        private int _x;
        private int _y;
        private int _type;
        private int _group;
        private int _area;
        private int _initialisation;
        private int _direction;

        public int X { get { return _x; } set { _x = value; } }
        public int Y { get { return _y; } set { _y = value; } }
        public int Type { get { return _type; } set { _type = value; } }
        public int Group { get { return _group; } set { _group = value; } }
        public int Area { get { return _area; } set { _area = value; } }
        public int Initialisation { get { return _initialisation; } set { _initialisation = value; } }
        /// <summary>
        /// 0 left, 1 right, 255 none
        /// </summary>
        public int Direction { get { return _direction; } set { _direction = value; } }

        /// <summary>
        /// The screen that X, Y fall on; positions past the level's edge stay on its last screens
        /// </summary>
        public int Screen
        {
            get
            {
                int screenX = Math.Min(_x / _screenPixelWidth, Map.ScreensX - 1);
                int screenY = Math.Min(_y / _screenPixelHeight, Map.ScreensY - 1);
                return screenY + screenX * Map.ScreensY;
            }
        }
    }
}
