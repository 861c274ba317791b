using System.Collections.Generic;

public class BoardState
{
    /// <summary>
    /// Indexed [x][y].
    /// </summary>
    public TerrainType[][] terrainMap;
    public Dictionary<Location, EntityInfo> entityMap;
}
