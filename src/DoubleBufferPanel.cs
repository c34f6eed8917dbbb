/*
 * Panel that paints only during WM_PAINT, through a back buffer, skipping the separate background
 * erase to cut flicker.
 */
using System.Windows.Forms;

namespace Gimmick
{
    public class DoubleBufferPanel : System.Windows.Forms.Panel
    {
        public DoubleBufferPanel()
        {
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            UpdateStyles();
        }
    }
}
