public enum TerrainType
{
    Plains,
    Mountain,
    Water,
    WoodSource,
    IronSource,
    CrystalSource
}

public static class TerrainTypeMethods
{
    /// <summary>
    /// Entities stand on plains alone.
    /// </summary>
    public static bool IsPassable(this TerrainType terrainType)
    {
        return terrainType == TerrainType.Plains;
    }
}
