/// <summary>
/// Copies of each tile kind by group (see MapGenerator.GetTileType): suits, winds and dragons have
/// four of a kind, flowers and seasons one, 144 tiles in all.
/// </summary>
public static class GameData
{
	public static readonly int[] TilesCount = {4, 4, 1, 4, 4, 1, 4};
}
