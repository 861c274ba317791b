/*
 * Runs a Unity map editor scene. It looks up its UI by object name at start, turns per-frame mouse
 * input into terrain and entity edits on a BoardUpdater, and writes or reads the map as a text
 * file. Every edit goes through SetTerrainAtTile or AddEntityAtTile, which change a tile and its
 * mirror under the chosen symmetry and then recompute whether the map may be saved. A left drag
 * with a multi-placeable terrain, or any right drag, keeps a rectangle from the pressed tile to
 * the hovered tile. A board snapshot taken at the press lets tiles that leave the rectangle be
 * restored. CreateNewMap resets the board and sets the size and symmetry that all mirroring relies
 * on.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MapEditorManager : MonoBehaviour
{
    private Text widthText;
    private Text heightText;
    private Text symmetryText;
    private InputField widthInputField;
    private InputField heightInputField;
    private Dropdown symmetryDropdown;
    private GameObject unitSelectorGroup;
    /// <summary>
    /// Selector button images keyed by item; SelectItem clears the old key's image and tints the
    /// new one with selectedEntityButtonColor.
    /// </summary>
    private Dictionary<SelectedItem, Image> selectedItemBackgrounds;
    private static readonly Color selectedEntityButtonColor = new Color(0xEC / 255f, 0xDA / 255f, 0x10 / 255f);
    private GameObject saveMapGroup;
    private InputField xOffsetInputField;
    private InputField yOffsetInputField;

    private Text saveMapText;

    private BoardUpdater boardUpdater;
    /// <summary>
    /// Button held during the current press: 0 for left, 1 for right, -1 for none.
    /// UpdateTerrainRectangle reads it to choose between painting and erasing.
    /// </summary>
    private int mouseButtonClicked = -1;
    /// <summary>
    /// Tile where the current drag started, or null when no drag is active; CheckMouseMoved does
    /// nothing while it is null.
    /// </summary>
    private Location selectionStartingTile;
    /// <summary>
    /// Last tile the drag rectangle was drawn to, used as the old corner when the rectangle
    /// changes.
    /// </summary>
    private Location previousHoveredTile;
    /// <summary>
    /// Board snapshot taken when a drag starts, so tiles that drop out of the rectangle can get
    /// back their terrain and entity.
    /// </summary>
    private BoardState cachedBoardState;

    private int currentMapWidth = -1; // -1 means no current map
    private int currentMapHeight = -1; // -1 means no current map
    private SelectedItem selectedItem;
    /// <summary>
    /// Stays NONE until a map is created; OnSymmetryValueChanged treats NONE as no map.
    /// </summary>
    private Symmetry symmetry = Symmetry.NONE;
    /// <summary>
    /// Set only by AfterMapStateChanged and checked by SaveMapToFile.
    /// </summary>
    private bool canSaveCurrentState;

    // Start is called before the first frame update
    void Start()
    {
        // GameObject.Find skips inactive objects, so the two groups are deactivated only after all
        // the lookups above them have run.
        widthText = GameObject.Find("WidthText").GetComponent<Text>();
        heightText = GameObject.Find("HeightText").GetComponent<Text>();
        symmetryText = GameObject.Find("SymmetryText").GetComponent<Text>();
        widthInputField = GameObject.Find("WidthInputField").GetComponent<InputField>();
        heightInputField = GameObject.Find("HeightInputField").GetComponent<InputField>();
        symmetryDropdown = GameObject.Find("SymmetryDropdown").GetComponent<Dropdown>();
        unitSelectorGroup = GameObject.Find("UnitSelectorGroup");
        selectedItemBackgrounds = new Dictionary<SelectedItem, Image>();
        selectedItemBackgrounds.Add(SelectedItem.Plains, GameObject.Find("PlainsSelectorButton").GetComponent<Image>());
        selectedItemBackgrounds.Add(SelectedItem.Mountain, GameObject.Find("MountainSelectorButton").GetComponent<Image>());
        selectedItemBackgrounds.Add(SelectedItem.Water, GameObject.Find("WaterSelectorButton").GetComponent<Image>());
        selectedItemBackgrounds.Add(SelectedItem.WoodSource, GameObject.Find("WoodSourceSelectorButton").GetComponent<Image>());
        selectedItemBackgrounds.Add(SelectedItem.IronSource, GameObject.Find("IronSourceSelectorButton").GetComponent<Image>());
        selectedItemBackgrounds.Add(SelectedItem.CrystalSource, GameObject.Find("CrystalSourceSelectorButton").GetComponent<Image>());
        selectedItemBackgrounds.Add(SelectedItem.Town, GameObject.Find("TownSelectorButton").GetComponent<Image>());
        selectedItemBackgrounds.Add(SelectedItem.Scout, GameObject.Find("ScoutSelectorButton").GetComponent<Image>());
        selectedItemBackgrounds.Add(SelectedItem.Soldier, GameObject.Find("SoldierSelectorButton").GetComponent<Image>());
        selectedItemBackgrounds.Add(SelectedItem.Archer, GameObject.Find("ArcherSelectorButton").GetComponent<Image>());
        selectedItemBackgrounds.Add(SelectedItem.Knight, GameObject.Find("KnightSelectorButton").GetComponent<Image>());
        selectedItemBackgrounds.Add(SelectedItem.Mage, GameObject.Find("MageSelectorButton").GetComponent<Image>());
        selectedItemBackgrounds.Add(SelectedItem.Tower, GameObject.Find("TowerSelectorButton").GetComponent<Image>());
        selectedItemBackgrounds.Add(SelectedItem.TeamABase, GameObject.Find("TeamABaseSelectorButton").GetComponent<Image>());
        selectedItemBackgrounds.Add(SelectedItem.TeamBBase, GameObject.Find("TeamBBaseSelectorButton").GetComponent<Image>());
        unitSelectorGroup.SetActive(false);

        saveMapGroup = GameObject.Find("SaveMapGroup");
        xOffsetInputField = GameObject.Find("xOffsetInputField").GetComponent<InputField>();
        yOffsetInputField = GameObject.Find("yOffsetInputField").GetComponent<InputField>();
        saveMapText = GameObject.Find("SaveMapText").GetComponent<Text>();
        saveMapGroup.SetActive(false);

        boardUpdater = new BoardUpdater();        
        // Highlights Mountain as the starting brush.
        SelectItem(SelectedItem.Mountain);
        EntityInfo.historicUnitCount = 0;
    }

    /// <summary>
    /// Sets the size and symmetry used by all mirroring, resets the board, shows the editing groups
    /// and puts the three labels back to black because they now match the map. Example: width 30
    /// with HORIZONTAL makes column x mirror to 29 - x.
    /// </summary>
    public void CreateNewMap(int width, int height, Symmetry _symmetry)
    {
        currentMapWidth = width;
        currentMapHeight = height;
        symmetry = _symmetry;

        boardUpdater.ResetMapEditorBoard(new Location(currentMapWidth, currentMapHeight));
        unitSelectorGroup.SetActive(true);
        saveMapGroup.SetActive(true);
        widthText.color = Color.black;
        heightText.color = Color.black;
        symmetryText.color = Color.black;
        // The unit counter restarts for each new map, and AfterMapStateChanged then refreshes the
        // save prompt for the empty board.
        EntityInfo.historicUnitCount = 0;

        AfterMapStateChanged();
    }

    public void NewMapButtonClicked()
    {
        // If either field does not parse, nothing happens; the values are not clamped here, only
        // by the change handlers.
        if (int.TryParse(widthInputField.text, out int width) &&
            int.TryParse(heightInputField.text, out int height))
        {
            CreateNewMap(width, height, (Symmetry)symmetryDropdown.value);
            // New maps get fresh random offsets; loading a file leaves the offset fields as they
            // are.
            RandomizeOffsets();
        }
    }

    /// <summary>
    /// The old item's button is cleared before selectedItem changes, then the new item's button is
    /// tinted.
    /// </summary>
    private void SelectItem(SelectedItem newSelectedItem)
    {
        selectedItemBackgrounds[this.selectedItem].color = Color.clear;
        this.selectedItem = newSelectedItem;
        selectedItemBackgrounds[this.selectedItem].color = selectedEntityButtonColor;
    }

    /// <summary>
    /// Parameterless wrappers so each selector can call SelectItem with a fixed item.
    /// </summary>
    public void SelectPlains() { SelectItem(SelectedItem.Plains); }
    public void SelectMountain() { SelectItem(SelectedItem.Mountain); }
    public void SelectWater() { SelectItem(SelectedItem.Water); }
    public void SelectWoodSource() { SelectItem(SelectedItem.WoodSource); }
    public void SelectIronSource() { SelectItem(SelectedItem.IronSource); }
    public void SelectCrystalSource() { SelectItem(SelectedItem.CrystalSource); }

    public void SelectTown() { SelectItem(SelectedItem.Town); }

    public void SelectScout() { SelectItem(SelectedItem.Scout); }
    public void SelectSoldier() { SelectItem(SelectedItem.Soldier); }
    public void SelectArcher() { SelectItem(SelectedItem.Archer); }
    public void SelectKnight() { SelectItem(SelectedItem.Knight); }
    public void SelectMage() { SelectItem(SelectedItem.Mage); }

    public void SelectTower() { SelectItem(SelectedItem.Tower); }

    public void SelectTeamABase() { SelectItem(SelectedItem.TeamABase); }
    public void SelectTeamBBase() { SelectItem(SelectedItem.TeamBBase); }

    public void SaveMapToFile()
    {
        // Saving is refused until AfterMapStateChanged has accepted the board.
        if (!canSaveCurrentState)
        {
            return;
        }

        var extensions = new[] {
            new SFB.ExtensionFilter("Text ", "txt" ),
        };
        string path = SFB.StandaloneFileBrowser.SaveFilePanel("Save File", "", "myMap", extensions);

        // Nothing is written if the dialog returns an empty path or either offset field is not an
        // integer.
        if (path != ""
            && int.TryParse(xOffsetInputField.text, out int xOffset) 
            && int.TryParse(yOffsetInputField.text, out int yOffset))
        {
            // The lines come from BoardUpdater with the chosen offset and symmetry and are joined
            // with \n, a separator OpenMapFromFile splits on.
            string[] contents = boardUpdater.GetMapEditorString(new Location(xOffset, yOffset), symmetry);
            System.IO.File.WriteAllText(path, string.Join("\n", contents));
        }
    }

    /// <summary>
    /// Reads a map file in the order written by the saver: size, offset, symmetry,
    /// mountains, then two base lists.
    /// </summary>
    public void OpenMapFromFile()
    {
        // Takes the first selected path; an empty path ends the load before anything is reset.
        string path = SFB.StandaloneFileBrowser.OpenFilePanel("Open File", "", "", false)[0];
        if (path.Equals(""))
        {
            return;
        }

        // Splitting on both \n and \r\n accepts files with either line ending.
        string[] lines = System.IO.File.ReadAllText(path).Split(new[] { "\n", "\r\n" }, System.StringSplitOptions.None);
        // readIndex is passed by ref to every ReadingUtils call, so the sections below must be
        // read in file order.
        int readIndex = 0;

        List<string> sizeInfoList = ReadingUtils.ReadNextLineAsStringList(lines, ref readIndex);
        int width = int.Parse(sizeInfoList[0]);
        int height = int.Parse(sizeInfoList[1]);

        List<string> offsetInfoList = ReadingUtils.ReadNextLineAsStringList(lines, ref readIndex);
        // The offset is parsed only to check the format; the editor does not keep it.
        int.Parse(offsetInfoList[0]);
        int.Parse(offsetInfoList[1]);

        string symmetryString = ReadingUtils.ReadNextLine(lines, ref readIndex);

        // The map is rebuilt before placement, so mountains and bases land on a fresh board with
        // the file's symmetry.
        CreateNewMap(width, height, SymmetryMethods.GetSymmetry(symmetryString));

        int mountainCount = ReadingUtils.ReadNextLineAsInt(lines, ref readIndex);
        for (int i = 0; i < mountainCount; i++)
        {
            List<string> mountainInfoList = ReadingUtils.ReadNextLineAsStringList(lines, ref readIndex);
            int x = int.Parse(mountainInfoList[0]);
            int y = int.Parse(mountainInfoList[1]);

            // Each mountain is mirrored by SetTerrainAtTile; one that lies on the symmetry axis is
            // skipped there.
            SetTerrainAtTile(new Location(x, y), TerrainType.Mountain);
        }

        int teamBaseCount = ReadingUtils.ReadNextLineAsInt(lines, ref readIndex);
        for (int i = 0; i < teamBaseCount; i++)
        {
            // Each base is placed with its mirror through AddEntityAtTile, which turns a mountain
            // under either tile into plains.
            List<string> baseInfoList = ReadingUtils.ReadNextLineAsStringList(lines, ref readIndex);
            int x = int.Parse(baseInfoList[0]);
            int y = int.Parse(baseInfoList[1]);
            // Team is always team A, team B is calculated with symmetry
            AddEntityAtTile(new Location(x, y), EntityType.Base, Team.TeamA);

        }

        int neutralBaseCount = ReadingUtils.ReadNextLineAsInt(lines, ref readIndex);
        for (int i = 0; i < neutralBaseCount; i++)
        {
            List<string> baseInfoList = ReadingUtils.ReadNextLineAsStringList(lines, ref readIndex);
            int x = int.Parse(baseInfoList[0]);
            int y = int.Parse(baseInfoList[1]);
            // Neutral bases stay neutral, and so do their mirrors.
            AddEntityAtTile(new Location(x, y), EntityType.Base, Team.Neutral);
        }
    }

    /// <summary>
    /// Normalizes the width field: text that is not an integer becomes 20, and the value is clamped
    /// to 20..50, so 70 becomes 50 and abc becomes 20.
    /// </summary>
    public void OnWidthValueChanged()
    {
        if (!int.TryParse(widthInputField.text, out int val))
        {
            val = 20;
        }

        int newVal = Mathf.Clamp(val, 20, 50);
        // The label stays black when there is no map or the field matches the current width;
        // otherwise it takes the other colour, marking a pending size change.
        if (currentMapWidth == -1 || currentMapWidth == newVal)
        {
            widthText.color = Color.black;
        }
        else
        {
            widthText.color = new Color(0.8117647f, 0.05882353f, 0f);
        }

        // Writing back the clamped value shows the width that NewMapButtonClicked will read.
        widthInputField.text = newVal.ToString();
    }

    /// <summary>
    /// Same rules as the width handler, applied to the height field and label.
    /// </summary>
    public void OnHeightValueChanged()
    {
        if (!int.TryParse(heightInputField.text, out int val))
        {
            val = 20;
        }

        int newVal = Mathf.Clamp(val, 20, 50);
        if (currentMapHeight == -1 || currentMapHeight == newVal)
        {
            heightText.color = Color.black;
        }
        else
        {
            heightText.color = new Color(0.8117647f, 0.05882353f, 0f);
        }

        heightInputField.text = newVal.ToString();
    }

    public void OnSymmetryValueChanged()
    {
        Symmetry newSymmetry = (Symmetry)symmetryDropdown.value;

        // Symmetry is NONE until a map exists, so before that the label always stays black.
        if (symmetry == Symmetry.NONE || symmetry == newSymmetry)
        {
            symmetryText.color = Color.black;
        }
        else
        {
            symmetryText.color = new Color(0.8117647f, 0.05882353f, 0f);
        }
    }

    /// <summary>
    /// Random.Next has an exclusive upper bound, so each offset falls in -999..998.
    /// </summary>
    public void RandomizeOffsets()
    {
        System.Random r = new System.Random();
        xOffsetInputField.text = r.Next(-999, 999).ToString();
        yOffsetInputField.text = r.Next(-999, 999).ToString();
    }

    /// <summary>
    /// Mirrors a tile across the map: HORIZONTAL flips x, VERTICAL flips y, and ROTATIONAL_180
    /// flips both. Example on a 20 by 10 map: (3, 2) goes to (16, 2), (3, 7) or (16, 7)
    /// respectively.
    /// </summary>
    public Location GetSymmetricLocation(Location location, Location mapSize)
    {
        switch (symmetry)
        {
            case Symmetry.HORIZONTAL:
                return new Location(mapSize.x - 1 - location.x, location.y);
            case Symmetry.VERTICAL:
                return new Location(location.x, mapSize.y - 1 - location.y);
            case Symmetry.ROTATIONAL_180:
                return new Location(mapSize.x - 1 - location.x, mapSize.y - 1 - location.y);
            // NONE lands here and returns the tile itself, which the callers' equality checks
            // treat as a tile on the axis.
            default:
                Debug.LogError("MapEditorManager.GetSymmetricLocation: shouldn't happen");
                return location;
        }
    }

    private void AfterMapStateChanged()
    {
        // Saving is enabled only when GetTeamUnitCount returns exactly 1; any other count shows
        // the smaller prompt and blocks SaveMapToFile.
        if (boardUpdater.GetTeamUnitCount() != 1)
        {
            saveMapText.fontSize = 30;
            saveMapText.text = "Posa 1 base per equip per guardar...";
            canSaveCurrentState = false;
        }
        else
        {
            saveMapText.fontSize = 80;
            saveMapText.text = "Desa el mapa!";
            canSaveCurrentState = true;
        }
    }

    /// <summary>
    /// Applies terrain to a tile and its mirror, clearing any entity on both first. A tile that is
    /// its own mirror is left alone, e.g. column 10 on a 21-wide map with HORIZONTAL symmetry,
    /// since 21 - 1 - 10 = 10.
    /// </summary>
    private void SetTerrainAtTile(Location location, TerrainType terrainType)
    {
        Location symmetricLocation = GetSymmetricLocation(location, boardUpdater.GetMapSize());
        if (location.Equals(symmetricLocation))
        {
            return;
        }

        boardUpdater.RemoveEntityInMapEditor(location);
        boardUpdater.RemoveEntityInMapEditor(symmetricLocation);

        boardUpdater.SetTerrainInMapEditor(location, terrainType);
        boardUpdater.SetTerrainInMapEditor(symmetricLocation, terrainType);

        AfterMapStateChanged();
    }

    /// <summary>
    /// Places an entity and its mirror, the mirror belonging to team.Opposite(); both get
    /// EntityInfo.historicUnitCount as their id. Self-mirrored tiles are skipped, as in
    /// SetTerrainAtTile.
    /// </summary>
    private void AddEntityAtTile(Location location, EntityType entityType, Team team)
    {
        Location symmetricLocation = GetSymmetricLocation(location, boardUpdater.GetMapSize());
        if (location.Equals(symmetricLocation))
        {
            return;
        }

        // Impassable terrain under either tile is replaced by plains so the entity stands on
        // passable ground.
        if (!boardUpdater.GetTerrain(location).IsPassable())
        {
            boardUpdater.SetTerrainInMapEditor(location, TerrainType.Plains);
        }
        if (!boardUpdater.GetTerrain(symmetricLocation).IsPassable())
        {
            boardUpdater.SetTerrainInMapEditor(symmetricLocation, TerrainType.Plains);
        }

        Team oppositeMapEditorTeam = team.Opposite();

        EntityInfo info = new EntityInfo(
            EntityInfo.historicUnitCount,
            entityType,
            team,
            location,
            0,
            EntityStatus.ALIVE
        );
        boardUpdater.AddEntityInMapEditor(info);

        EntityInfo oppositeInfo = new EntityInfo(
            EntityInfo.historicUnitCount,
            entityType,
            oppositeMapEditorTeam,
            symmetricLocation,
            0,
            EntityStatus.ALIVE
        );
        boardUpdater.AddEntityInMapEditor(oppositeInfo);

        AfterMapStateChanged();
    }

    /// <summary>
    /// Unlike the other two editors, this still acts on a self-mirrored tile, removing only once
    /// there. It does not refresh the save state; the mouse-up handlers do that.
    /// </summary>
    private void RemoveEntityAtTile(Location location)
    {
        Location symmetricLocation = GetSymmetricLocation(location, boardUpdater.GetMapSize());

        boardUpdater.RemoveEntityInMapEditor(location);
        if (!location.Equals(symmetricLocation))
        {
            boardUpdater.RemoveEntityInMapEditor(symmetricLocation);
        }
    }

    /// <summary>
    /// Redraws a drag rectangle anchored at rectStart whose far corner moved from rectOldEnd to
    /// rectNewEnd, visiting only tiles in the union of both rectangles. Newly covered tiles are
    /// painted: the left button uses the selected terrain, the right button uses plains with no
    /// entity. Tiles no longer covered get back their snapshot terrain and entity.
    /// </summary>
    private void UpdateTerrainRectangle(Location rectStart, Location rectOldEnd, Location rectNewEnd)
    {
        Debug.Log("Updating rectangle from " + rectOldEnd + " to " + rectNewEnd);
        Rectangle oldRectangle = new Rectangle(rectStart, rectOldEnd);
        Rectangle newRectangle = new Rectangle(rectStart, rectNewEnd);
        Rectangle union = Rectangle.Union(oldRectangle, newRectangle);

        for (int i = union.minLoc.x; i <= union.maxLoc.x; i++)
        {
            for (int j = union.minLoc.y; j <= union.maxLoc.y; j++)
            {
                Location location = new Location(i, j);
                Location symmetricLocation = GetSymmetricLocation(location, boardUpdater.GetMapSize());

                if (newRectangle.Contains(location) && !oldRectangle.Contains(location))
                {
                    if (mouseButtonClicked == 0)
                    {
                        SetTerrainAtTile(location, selectedItem.GetTerrain());
                    }
                    else if (mouseButtonClicked == 1)
                    {
                        SetTerrainAtTile(location, TerrainType.Plains);
                        RemoveEntityAtTile(location);
                    }
                }
                else if (
                    oldRectangle.Contains(location)
                    && !newRectangle.Contains(location)
                    && !newRectangle.Contains(symmetricLocation)
                ) {
                    // A tile is restored only when its mirror is also outside the new rectangle,
                    // because SetTerrainAtTile writes the mirror too and would overwrite a mirror
                    // still being painted. terrainMap is indexed by x, then y.
                    TerrainType originalTerrain = cachedBoardState.terrainMap[location.x][location.y];
                    SetTerrainAtTile(location, originalTerrain);

                    // SetTerrainAtTile removed any entity here, so a cached entity is added back
                    // with its team, and its mirror is rebuilt with the opposite team.
                    if (cachedBoardState.entityMap.ContainsKey(location))
                    {
                        Debug.Log("Recovering old unit at " + location);
                        EntityInfo cachedEntityInfo = cachedBoardState.entityMap[location];
                        AddEntityAtTile(location, cachedEntityInfo.GetEntityType(), cachedEntityInfo.GetTeam());
                    }
                }
            }
        }
    }

    /// <summary>
    /// The branches are exclusive, so at most one button transition is handled per frame.
    /// mouseButtonClicked is set before the off-board check, so a press outside the board still
    /// records the button.
    /// </summary>
    public void CheckMouseClicked()
    {
        if (Input.GetMouseButtonDown(0))
        {
            mouseButtonClicked = 0;
            Location mouseLocation = boardUpdater.GetMouseTile();
            if (mouseLocation == null)
            {
                return;
            }

            // Only multi-placeable terrain starts a left drag; other items are placed once at the
            // pressed tile.
            if (selectedItem.IsMultiplaceableTerrain())
            {
                Debug.Log("Started selection at " + mouseLocation);
                selectionStartingTile = new Location(mouseLocation);
                previousHoveredTile = new Location(mouseLocation);
                cachedBoardState = boardUpdater.GetBoardState();
            }

            // The pressed tile itself is painted here, since the rectangle logic only handles
            // tiles entering or leaving after the mouse moves.
            if (selectedItem.IsTerrain())
            {
                SetTerrainAtTile(mouseLocation, selectedItem.GetTerrain());
            }
            else
            {
                if (selectedItem == SelectedItem.TeamABase)
                {

                    AddEntityAtTile(mouseLocation, EntityType.Base, Team.TeamA);
                }
                else if (selectedItem == SelectedItem.TeamBBase)
                {
                    AddEntityAtTile(mouseLocation, EntityType.Base, Team.TeamB);

                }
                else
                {
                    // Non-base entities are always placed as neutral.
                    AddEntityAtTile(mouseLocation, selectedItem.GetEntity(), Team.Neutral);
                }
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            mouseButtonClicked = -1;
            // Ending a drag clears the selection and the snapshot and refreshes the save state
            // once.
            if (selectionStartingTile != null)
            {
                Debug.Log("Ended selection");
                selectionStartingTile = null;
                previousHoveredTile = null;
                cachedBoardState = null;
                AfterMapStateChanged();
            }
        }
        else if (Input.GetMouseButtonDown(1))
        {
            mouseButtonClicked = 1;
            Location mouseLocation = boardUpdater.GetMouseTile();
            if (mouseLocation == null)
            {
                return;
            }

            // A right press always starts an erase drag, whatever item is selected.
            Debug.Log("Started selection at " + mouseLocation);
            selectionStartingTile = new Location(mouseLocation);
            previousHoveredTile = new Location(mouseLocation);
            cachedBoardState = boardUpdater.GetBoardState();

            // Removing first matters on a self-mirrored tile: SetTerrainAtTile returns early
            // there, but RemoveEntityAtTile still clears the entity.
            RemoveEntityAtTile(mouseLocation);
            SetTerrainAtTile(mouseLocation, TerrainType.Plains);
        }
        else if (Input.GetMouseButtonUp(1))
        {
            mouseButtonClicked = -1;
            if (selectionStartingTile != null)
            {
                Debug.Log("Ended selection");
                selectionStartingTile = null;
                previousHoveredTile = null;
                cachedBoardState = null;
                AfterMapStateChanged();
            }
        }
    }

    public void CheckMouseMoved()
    {
        if (selectionStartingTile == null)
        {
            return;
        }

        Location mouseLocation = boardUpdater.GetMouseTile();
        if (mouseLocation == null)
        {
            return;
        }

        // The rectangle is only recomputed when the hovered tile changes, with the last hovered
        // tile as the old corner.
        if (!mouseLocation.Equals(previousHoveredTile))
        {
            UpdateTerrainRectangle(selectionStartingTile, previousHoveredTile, mouseLocation);

            previousHoveredTile = new Location(mouseLocation);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Clicks are processed first, so a drag started this frame begins with the pressed tile as
        // previousHoveredTile.
        CheckMouseClicked();
        CheckMouseMoved();
    }

    public void GoToMainMenu()
    {
        SceneLoader.LoadMainMenu();
    }
}
