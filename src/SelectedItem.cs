/// <summary>
/// The map editor's palette items, in the order of its buttons.
/// </summary>
public enum SelectedItem
{
    Plains,
    Mountain,
    Water,
    WoodSource,
    IronSource,
    CrystalSource,
    Town,
    Scout,
    Soldier,
    Archer,
    Knight,
    Mage,
    Tower,
    TeamABase,
    TeamBBase
}

public static class SelectedItemMethods
{
    public static bool IsTerrain(this SelectedItem item)
    {
        return item <= SelectedItem.CrystalSource;
    }

    /// <summary>
    /// Plains, mountains and water can be painted with a drag; a source is placed one click at a
    /// time.
    /// </summary>
    public static bool IsMultiplaceableTerrain(this SelectedItem item)
    {
        return item <= SelectedItem.Water;
    }

    public static TerrainType GetTerrain(this SelectedItem item)
    {
        return (TerrainType)System.Enum.Parse(typeof(TerrainType), item.ToString());
    }

    /// <summary>
    /// A town is a neutral base.
    /// </summary>
    public static EntityType GetEntity(this SelectedItem item)
    {
        if (item == SelectedItem.Town)
        {
            return EntityType.Base;
        }
        return (EntityType)System.Enum.Parse(typeof(EntityType), item.ToString());
    }
}
