/// <summary>
/// A tile on the board; compared by value, so it can key a dictionary.
/// </summary>
public class Location
{
    public int x;
    public int y;

    public Location(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    public Location(Location other) : this(other.x, other.y)
    {
    }

    public override bool Equals(object obj)
    {
        return obj is Location other && other.x == x && other.y == y;
    }

    public override int GetHashCode()
    {
        return System.HashCode.Combine(x, y);
    }

    public override string ToString()
    {
        return "(" + x + ", " + y + ")";
    }
}
