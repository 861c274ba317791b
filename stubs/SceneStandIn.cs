// Stand-in for the map editor scene and the replay panels' objects, which are engine files: one
// GameObject for each name that the scripts look up, with the component that they get. It also
// runs a frame, as the engine does.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class SceneStandIn
{
    private static MapEditorManager mapEditorManager;

    /// <summary>
    /// Drops the objects of the scene before, builds the scene's and starts MapEditorManager.
    /// </summary>
    public static MapEditorManager Build()
    {
        GameObject.sceneObjects.Clear();
        Add<Text>("WidthText", "HeightText", "SymmetryText", "SaveMapText",
            "WoodToIronText", "WoodToCrystalText", "IronToCrystalText", "GameNumberText", "ObstacleDetailsHealthText");
        Add<InputField>("WidthInputField", "HeightInputField", "xOffsetInputField", "yOffsetInputField");
        Add<Dropdown>("SymmetryDropdown");
        Add<Image>("ToggleVisiblesButton", "ToggleVisiblesImage");
        foreach (SelectedItem item in Enum.GetValues(typeof(SelectedItem)))
        {
            Add<Image>(item + "SelectorButton");
        }
        new GameObject("UnitSelectorGroup");
        new GameObject("SaveMapGroup");
        new GameObject("ObstacleDetails");

        mapEditorManager = new GameObject("MapEditorManager").AddComponent<MapEditorManager>();
        mapEditorManager.SendMessage("Start");
        return mapEditorManager;
    }

    /// <summary>
    /// Puts the mouse at screen point x,y, presses button down and releases button up (-1 for
    /// none) in this frame, and runs Update.
    /// </summary>
    public static void Frame(int down, int up, float x, float y)
    {
        Input.mousePosition = new Vector3(x, y, 0f);
        Input.buttonDown = down;
        Input.buttonUp = up;
        mapEditorManager.SendMessage("Update");
        Input.buttonDown = -1;
        Input.buttonUp = -1;
    }

    private static void Add<T>(params string[] names) where T : Component, new()
    {
        foreach (string name in names)
        {
            new GameObject(name).AddComponent<T>();
        }
    }
}
