using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-ins keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds the scene stand-in afresh and drives MapEditorManager as the engine and the
/// user do; the board is read back from the file that SaveMapToFile writes.
/// </summary>
public class MapEditorTests
{
    /// <summary>
    /// The colour the selected palette button is expected to show, given as bytes scaled to 0..1.
    /// </summary>
    private static readonly Color highlight = new Color(0xEC / 255f, 0xDA / 255f, 0x10 / 255f);
    /// <summary>
    /// The colour a size or symmetry label is expected to take while its value differs from the
    /// current map.
    /// </summary>
    private static readonly Color red = new Color(0.8117647f, 0.05882353f, 0f);
    /// <summary>
    /// xUnit makes a new instance for each test, so this initializer rebuilds the scene before
    /// every test.
    /// </summary>
    private readonly MapEditorManager editor = SceneStandIn.Build();

    private static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    /// <summary>
    /// Width and height are strings, so text that is not a number can be tried; symmetry is a
    /// dropdown index in Symmetry's order, with 0 for HORIZONTAL.
    /// </summary>
    private void NewMap(string width, string height, int symmetry)
    {
        Find<InputField>("WidthInputField").text = width;
        Find<InputField>("HeightInputField").text = height;
        Find<Dropdown>("SymmetryDropdown").value = symmetry;
        editor.NewMapButtonClicked();
    }

    /// <summary>
    /// A 20 x 20 map of the symmetry with a team base pair at 0,0, and mountains selected.
    /// </summary>
    private void NewMapWithBases(int symmetry = 0)
    {
        // The team A base goes at 0,0; selecting mountains afterwards means later left clicks
        // paint mountains.
        NewMap("20", "20", symmetry);
        editor.SelectTeamABase();
        Click(0, 0, 0);
        editor.SelectMountain();
    }

    private static void Click(int button, int x, int y)
    {
        // The press comes in one frame and the release in the next, at the tile's centre:
        // GetMouseTile floors 3.5,4.5 to tile 3,4.
        SceneStandIn.Frame(button, -1, x + 0.5f, y + 0.5f);
        SceneStandIn.Frame(-1, button, x + 0.5f, y + 0.5f);
    }

    /// <summary>
    /// The saved file's lines, or null when nothing was written.
    /// </summary>
    private string[] Save(string answer = null)
    {
        // A fresh name for each call, so a file left by an earlier save cannot be mistaken for
        // this one.
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
        // The file panel reads this line; an empty answer cancels the save.
        Console.SetIn(new StringReader((answer ?? path) + "\n"));
        editor.SaveMapToFile();
        return File.Exists(path) ? File.ReadAllText(path).Split('\n') : null;
    }

    /// <summary>
    /// The saved file from the symmetry line on, joined with " | ".
    /// </summary>
    private string Board()
    {
        // Skips the size and offset lines, since the tests do not fix the offset's value.
        return string.Join(" | ", Save()[2..]);
    }

    [Fact]
    public void NewMapIsOfTheFieldsSizeWithOffsetsRolled()
    {
        // Width "abc" makes no map, so the unit selector stays hidden.
        NewMap("abc", "30", 1);
        Assert.False(GameObject.Find("UnitSelectorGroup").activeSelf);

        NewMap("25", "30", 1);
        Assert.True(GameObject.Find("UnitSelectorGroup").activeSelf);
        Assert.True(GameObject.Find("SaveMapGroup").activeSelf);
        Assert.Equal("Posa 1 base per equip per guardar...", Find<Text>("SaveMapText").text);
        string xOffset = Find<InputField>("xOffsetInputField").text;
        string yOffset = Find<InputField>("yOffsetInputField").text;
        Assert.InRange(int.Parse(xOffset), -999, 998);
        Assert.InRange(int.Parse(yOffset), -999, 998);

        editor.SelectTeamABase();
        Click(0, 3, 4);
        Assert.Equal("Desa el mapa!", Find<Text>("SaveMapText").text);
        // One base line for each team base pair: 3,4 stands for itself and its mirror.
        Assert.Equal(new[] { "25 30", xOffset + " " + yOffset, "VERTICAL", "0", "1", "3 4", "0" }, Save());
    }

    [Fact]
    public void SizeFieldsClampAndTurnRedOnlyWhenTheMapWouldChange()
    {
        InputField width = Find<InputField>("WidthInputField");
        InputField height = Find<InputField>("HeightInputField");
        // Each entry pairs typed text with the value expected after the handler: 7 rises to 20, 80
        // falls to 50, and "abc" becomes 20; with no map yet, the label stays black.
        foreach (string[] entry in new[] { new[] { "7", "20" }, new[] { "80", "50" }, new[] { "abc", "20" } })
        {
            width.text = entry[0];
            editor.OnWidthValueChanged();
            Assert.Equal(entry[1], width.text);
            Assert.Equal(Color.black, Find<Text>("WidthText").color);
        }

        NewMap("20", "20", 0);
        width.text = "30";
        editor.OnWidthValueChanged();
        Assert.Equal(red, Find<Text>("WidthText").color);
        height.text = "30";
        editor.OnHeightValueChanged();
        Assert.Equal(red, Find<Text>("HeightText").color);
        height.text = "20";
        editor.OnHeightValueChanged();
        Assert.Equal(Color.black, Find<Text>("HeightText").color);

        Find<Dropdown>("SymmetryDropdown").value = 2;
        editor.OnSymmetryValueChanged();
        Assert.Equal(red, Find<Text>("SymmetryText").color);
        Find<Dropdown>("SymmetryDropdown").value = 0;
        editor.OnSymmetryValueChanged();
        Assert.Equal(Color.black, Find<Text>("SymmetryText").color);
    }

    [Fact]
    public void EachPaletteButtonHighlightsItsItem()
    {
        Assert.Equal(highlight, Find<Image>("MountainSelectorButton").color);
        SelectedItem previous = SelectedItem.Mountain;
        foreach (SelectedItem item in Enum.GetValues(typeof(SelectedItem)))
        {
            // Relies on MapEditorManager having a public method named Select plus each item's
            // name.
            typeof(MapEditorManager).GetMethod("Select" + item).Invoke(editor, null);
            Assert.Equal(item == previous ? highlight : Color.clear, Find<Image>(previous + "SelectorButton").color);
            Assert.Equal(highlight, Find<Image>(item + "SelectorButton").color);
            previous = item;
        }
    }

    [Fact]
    public void LeftClickPaintsTheTileAndItsMirror()
    {
        NewMapWithBases();
        // Tile 14,5 mirrors to 5,5 (19 - 14 = 5), and 5,5 is the one written; the right click on
        // 5,5 then clears the pair.
        Click(0, 14, 5);
        Assert.Equal("HORIZONTAL | 1 | 5 5 | 1 | 0 0 | 0", Board());
        Click(1, 5, 5);
        Assert.Equal("HORIZONTAL | 0 | 1 | 0 0 | 0", Board());
    }

    [Fact]
    public void DragPaintsTheRectangleAndRestoresWhatItLeaves()
    {
        NewMapWithBases();
        Click(0, 4, 3);
        editor.SelectTown();
        Click(0, 4, 2);
        editor.SelectMountain();

        // A left drag from 2,2 to 4,3 covers a 3 x 2 rectangle of 6 tiles, and the town at 4,2 is
        // painted over.
        SceneStandIn.Frame(0, -1, 2.5f, 2.5f);
        SceneStandIn.Frame(-1, -1, 4.5f, 3.5f);
        Assert.Equal("HORIZONTAL | 6 | 2 2 | 2 3 | 3 2 | 3 3 | 4 2 | 4 3 | 1 | 0 0 | 0", Board());
        // Shrinking to 2,2 to 3,2 gives back what the tiles that were left held: the earlier
        // mountain at 4,3 and the town at 4,2.
        SceneStandIn.Frame(-1, -1, 3.5f, 2.5f);
        SceneStandIn.Frame(-1, 0, 3.5f, 2.5f);
        Assert.Equal("HORIZONTAL | 3 | 2 2 | 3 2 | 4 3 | 1 | 0 0 | 1 | 4 2", Board());

        // A right drag over the same rectangle clears everything inside it, but the base at 0,0
        // lies outside and stays.
        SceneStandIn.Frame(1, -1, 2.5f, 2.5f);
        SceneStandIn.Frame(-1, -1, 4.5f, 3.5f);
        SceneStandIn.Frame(-1, 1, 4.5f, 3.5f);
        Assert.Equal("HORIZONTAL | 0 | 1 | 0 0 | 0", Board());
        // 19,0 mirrors 0,0, so removing it leaves the teams without a base pair and saving is
        // blocked again.
        Click(1, 19, 0);
        Assert.Equal("Posa 1 base per equip per guardar...", Find<Text>("SaveMapText").text);
        Assert.Null(Save());
    }

    [Fact]
    public void SelfMirroredTilesStayAndEntitiesClearMountains()
    {
        // With width 21, column 10 mirrors itself (20 - 10 = 10), so the base at 10,4 has no
        // partner and saving stays blocked.
        NewMap("21", "20", 0);
        editor.SelectTeamABase();
        Click(0, 10, 4);
        Assert.Equal("Posa 1 base per equip per guardar...", Find<Text>("SaveMapText").text);
        Click(0, 3, 4);
        editor.SelectMountain();
        Click(0, 10, 5);
        Click(0, 5, 5);
        editor.SelectTown();
        Click(0, 5, 5);
        // The expected file holds neither the base at 10,4 nor the mountain at 10,5, and the town
        // replaces the mountain at 5,5.
        Assert.Equal("HORIZONTAL | 0 | 1 | 3 4 | 1 | 5 5", Board());
    }

    [Fact]
    public void SaveWritesNothingWhenBlockedCancelledOrOffsetIsNotAnInteger()
    {
        NewMap("20", "20", 0);
        Assert.Null(Save());
        NewMapWithBases();
        // The empty answer cancels the save.
        Assert.Null(Save(""));
        Find<InputField>("xOffsetInputField").text = "x";
        // An offset that is not an integer blocks the save even though the bases are placed.
        Assert.Null(Save());
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    public void OpenRebuildsTheSavedBoard(int symmetry)
    {
        NewMapWithBases(symmetry);
        Click(0, 5, 6);
        editor.SelectTown();
        Click(0, 2, 3);
        string[] saved = Save();
        // 5,6 comes first in its pair under each symmetry: its mirrors are 14,6 for HORIZONTAL,
        // 5,13 for VERTICAL and 14,13 for ROTATIONAL_180.
        Assert.Equal(new[] { "1", "5 6" }, saved[3..5]);

        string path = Path.GetTempFileName();
        // The reopened file is joined with \r\n line ends.
        File.WriteAllText(path, string.Join("\r\n", saved));
        // A different 30 x 30 map is made first, so a matching board can only come from the opened
        // file.
        NewMap("30", "30", 0);
        Console.SetIn(new StringReader(path + "\n"));
        editor.OpenMapFromFile();
        Assert.Equal("Desa el mapa!", Find<Text>("SaveMapText").text);
        Assert.Equal(saved[2..], Save()[2..]);

        // An empty answer cancels the open, and the board loaded from the file stays.
        Console.SetIn(new StringReader("\n"));
        editor.OpenMapFromFile();
        Assert.Equal(saved[2..], Save()[2..]);
    }

    [Fact]
    public void GoToMainMenuLoadsTheMainMenuScene()
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        editor.GoToMainMenu();
        Console.SetOut(console);
        Assert.Contains("Loading scene MainMenu", output.ToString());
    }

    [Fact]
    public void MarketPanelShowsTheRatios()
    {
        MarketManager marketManager = new MarketManager();
        // A new market panel shows the default ratios: 1 / 1 gives 1.00:1.
        Assert.Equal("1.00:1", Find<Text>("IronToCrystalText").text);
        marketManager.UpdateInfo(new MarketInfo { woodToIron = 2.5f, woodToCrystal = 4f });
        Assert.Equal("2.50:1", Find<Text>("WoodToIronText").text);
        Assert.Equal("4.00:1", Find<Text>("WoodToCrystalText").text);
        // 4 / 2.5 = 1.6, shown with two decimals.
        Assert.Equal("1.60:1", Find<Text>("IronToCrystalText").text);
    }

    [Fact]
    public void MenuBarCountsGamesAndTogglesVisuals()
    {
        MenuBarManager menuBarManager = new MenuBarManager();
        menuBarManager.UpdateReplay(3, 10);
        Assert.Equal("Joc 3/10", Find<Text>("GameNumberText").text);
        // The sprite starts as debug_off and flips with each toggle, and the button is white only
        // while it is on; three rounds check the way back as well.
        foreach (string state in new[] { "debug_off", "debug_on", "debug_off" })
        {
            Assert.Equal(state, Find<Image>("ToggleVisiblesImage").overrideSprite.name);
            Assert.Equal(state == "debug_on" ? Color.white : Color.black, Find<Image>("ToggleVisiblesButton").color);
            menuBarManager.ToggleVisuals();
        }
    }

    [Fact]
    public void ObstaclePanelShowsHealthUntilTheNextReplay()
    {
        ObstacleDetailsUpdater obstacleDetailsUpdater = new ObstacleDetailsUpdater();
        obstacleDetailsUpdater.UpdateInfo(new ObstacleInfo(new Location(3, 4), 7, 10));
        obstacleDetailsUpdater.SetVisible(true);
        Assert.Equal("7/10", Find<Text>("ObstacleDetailsHealthText").text);
        Assert.True(GameObject.Find("ObstacleDetails").activeSelf);
        // A new replay hides the panel that UpdateInfo and SetVisible showed.
        obstacleDetailsUpdater.UpdateReplay(new Location(0, 0));
        Assert.False(GameObject.Find("ObstacleDetails").activeSelf);
    }
}
