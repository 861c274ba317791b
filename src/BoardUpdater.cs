using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The map editor's board: terrain and entities of a map of a given size.
/// </summary>
public class BoardUpdater
{
    private Location mapSize = new Location(0, 0);
    private BoardState boardState;

    /// <summary>
    /// All plains and no entities.
    /// </summary>
    public void ResetMapEditorBoard(Location size)
    {
        mapSize = new Location(size);
        boardState = new BoardState
        {
            terrainMap = new TerrainType[size.x][],
            entityMap = new Dictionary<Location, EntityInfo>()
        };
        for (int x = 0; x < size.x; x++)
        {
            boardState.terrainMap[x] = new TerrainType[size.y];
        }
    }

    public Location GetMapSize()
    {
        return mapSize;
    }

    public TerrainType GetTerrain(Location location)
    {
        return boardState.terrainMap[location.x][location.y];
    }

    public void SetTerrainInMapEditor(Location location, TerrainType terrainType)
    {
        boardState.terrainMap[location.x][location.y] = terrainType;
    }

    /// <summary>
    /// Replaces what stood on the entity's tile, and counts the entity in historicUnitCount.
    /// </summary>
    public void AddEntityInMapEditor(EntityInfo entityInfo)
    {
        boardState.entityMap[entityInfo.GetLocation()] = entityInfo;
        EntityInfo.historicUnitCount++;
    }

    public void RemoveEntityInMapEditor(Location location)
    {
        boardState.entityMap.Remove(location);
    }

    /// <summary>
    /// Team A's entities: one for each team base pair.
    /// </summary>
    public int GetTeamUnitCount()
    {
        return boardState.entityMap.Values.Count(entityInfo => entityInfo.GetTeam() == Team.TeamA);
    }

    /// <summary>
    /// A copy, which stays as it is while the board changes.
    /// </summary>
    public BoardState GetBoardState()
    {
        return new BoardState
        {
            terrainMap = boardState.terrainMap.Select(column => (TerrainType[])column.Clone()).ToArray(),
            entityMap = new Dictionary<Location, EntityInfo>(boardState.entityMap)
        };
    }

    /// <summary>
    /// The tile under the mouse, or null off the board.
    /// </summary>
    public Location GetMouseTile()
    {
        Vector3 worldPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Location tile = new Location((int)System.Math.Floor(worldPoint.x), (int)System.Math.Floor(worldPoint.y));
        if (tile.x < 0 || tile.y < 0 || tile.x >= mapSize.x || tile.y >= mapSize.y)
        {
            return null;
        }
        return tile;
    }

    /// <summary>
    /// The map file's lines: size, offset, symmetry, then the mountains, team A's bases and the
    /// neutral bases, each list a count and one "x y" line for one tile of each mirrored pair.
    /// </summary>
    public string[] GetMapEditorString(Location offset, Symmetry symmetry)
    {
        List<string> mountains = new List<string>();
        List<string> teamBases = new List<string>();
        List<string> neutralBases = new List<string>();
        for (int x = 0; x < mapSize.x; x++)
        {
            for (int y = 0; y < mapSize.y; y++)
            {
                // The pair's first tile in x, then y order is the one written.
                int mirrorX = symmetry == Symmetry.VERTICAL ? x : mapSize.x - 1 - x;
                int mirrorY = symmetry == Symmetry.HORIZONTAL ? y : mapSize.y - 1 - y;
                bool isFirstOfPair = x < mirrorX || (x == mirrorX && y < mirrorY);
                string line = x + " " + y;

                if (boardState.terrainMap[x][y] == TerrainType.Mountain && isFirstOfPair)
                {
                    mountains.Add(line);
                }
                if (boardState.entityMap.TryGetValue(new Location(x, y), out EntityInfo entityInfo)
                    && entityInfo.GetEntityType() == EntityType.Base)
                {
                    if (entityInfo.GetTeam() == Team.TeamA)
                    {
                        teamBases.Add(line);
                    }
                    else if (entityInfo.GetTeam() == Team.Neutral && isFirstOfPair)
                    {
                        neutralBases.Add(line);
                    }
                }
            }
        }

        List<string> lines = new List<string> { mapSize.x + " " + mapSize.y, offset.x + " " + offset.y, symmetry.ToString() };
        foreach (List<string> list in new[] { mountains, teamBases, neutralBases })
        {
            lines.Add(list.Count.ToString());
            lines.AddRange(list);
        }
        return lines.ToArray();
    }
}
