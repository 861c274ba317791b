/// <summary>
/// The map's mirror; the first three are the symmetry dropdown's options, and NONE means no map
/// yet.
/// </summary>
public enum Symmetry
{
    HORIZONTAL,
    VERTICAL,
    ROTATIONAL_180,
    NONE
}

public static class SymmetryMethods
{
    /// <summary>
    /// Reads back the name that the map file holds.
    /// </summary>
    public static Symmetry GetSymmetry(string symmetryString)
    {
        return (Symmetry)System.Enum.Parse(typeof(Symmetry), symmetryString);
    }
}
