/*
 * Reads and writes a two-bit scroll mode per screen, held in the top bits of each screen's level
 * property byte, e.g. 0x85 reads as 2.
 */
namespace Gimmick
{
	public class Scrolling
	{
		private byte[]		_screenScroll = new byte[Map.ScreensTotal];
		public byte[]		ScreenScroll		{ get { return _screenScroll; } }


		public Scrolling(byte[] romStore, int levelLoad)
		{
			for (int s = 0; s < Map.ScreensTotal; s++) {
				_screenScroll[s] = (byte)(romStore[Level.LevelPropertyPointers[levelLoad] + s] >> 6);
			}
		}

		public void Save(byte[] romStore, int levelSave)
		{
			for (int s = 0; s < Map.ScreensTotal; s++) {
				// Clearing bits 6 and 7 keeps the low six bits, so saving mode 1 over 0x85 gives
				// 0x45.
				romStore[Level.LevelPropertyPointers[levelSave] + s] &= 0x3F;
				romStore[Level.LevelPropertyPointers[levelSave] + s] |= (byte)(_screenScroll[s] << 6);
			}
		}


#region Descriptions
		private static string[] _scrollDescriptions = { "Scroll free", "Screen block on right", "Screen block on left", "Screen block left and right" };

		public static string[] ScrollDescriptions		{ get { return _scrollDescriptions; } }
#endregion//Descriptions

	}
}
