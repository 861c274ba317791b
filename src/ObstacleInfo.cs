/// <summary>
/// One obstacle's tile, current health and starting health, each set once by the constructor and
/// read back through its getter; the replay panel test shows them as 7/10.
/// </summary>
public class ObstacleInfo
{
    private readonly Location location;
    private readonly int health;
    private readonly int initialHealth;

    public ObstacleInfo(Location location, int health, int initialHealth)
    {
        this.location = location;
        this.health = health;
        this.initialHealth = initialHealth;
    }

    public Location GetLocation()
    {
        return location;
    }

    public int GetHealth()
    {
        return health;
    }

    public int GetInitialHealth()
    {
        return initialHealth;
    }
}
