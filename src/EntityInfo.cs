public enum EntityType
{
    Base,
    Scout,
    Soldier,
    Archer,
    Knight,
    Mage,
    Tower
}

public enum Team
{
    TeamA,
    TeamB,
    Neutral
}

public static class TeamMethods
{
    /// <summary>
    /// Swaps team A and team B; neutral stays neutral.
    /// </summary>
    public static Team Opposite(this Team team)
    {
        switch (team)
        {
            case Team.TeamA:
                return Team.TeamB;
            case Team.TeamB:
                return Team.TeamA;
            default:
                return team;
        }
    }
}

public enum EntityStatus
{
    ALIVE
}

public class EntityInfo
{
    /// <summary>
    /// Entities made so far, counted by the board as they are added.
    /// </summary>
    public static int historicUnitCount;

    private readonly EntityType entityType;
    private readonly Team team;
    private readonly Location location;

    /// <summary>
    /// The map editor keeps the type, team and location alone; it passes 0 as the value.
    /// </summary>
    public EntityInfo(int id, EntityType entityType, Team team, Location location, int value, EntityStatus status)
    {
        this.entityType = entityType;
        this.team = team;
        this.location = location;
    }

    public EntityType GetEntityType()
    {
        return entityType;
    }

    public Team GetTeam()
    {
        return team;
    }

    public Location GetLocation()
    {
        return location;
    }
}
