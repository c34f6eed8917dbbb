namespace Gimmick
{
    /// <summary>
    /// How the level's blocks or sprites are drawn
    /// </summary>
    public enum LevelDrawMode
    {
        TilesAndPalettes = 0,
        Numbers
    }
}
