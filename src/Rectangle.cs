/// <summary>
/// The tiles between two corners given in any order, edges included.
/// </summary>
public class Rectangle
{
    public Location minLoc;
    public Location maxLoc;

    public Rectangle(Location corner, Location oppositeCorner)
    {
        minLoc = new Location(System.Math.Min(corner.x, oppositeCorner.x), System.Math.Min(corner.y, oppositeCorner.y));
        maxLoc = new Location(System.Math.Max(corner.x, oppositeCorner.x), System.Math.Max(corner.y, oppositeCorner.y));
    }

    /// <summary>
    /// The smallest rectangle that holds both.
    /// </summary>
    public static Rectangle Union(Rectangle first, Rectangle second)
    {
        return new Rectangle(new Rectangle(first.minLoc, second.minLoc).minLoc, new Rectangle(first.maxLoc, second.maxLoc).maxLoc);
    }

    public bool Contains(Location location)
    {
        return location.x >= minLoc.x && location.x <= maxLoc.x && location.y >= minLoc.y && location.y <= maxLoc.y;
    }
}
