// Plays Unity's part for the map editor and the replay panels: builds the scene stand-in, then
// turns each line of standard input into what the engine would hand the scripts (see README.md).
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // Build runs first: it empties the scene list and creates each named object, so the
        // GameObject.Find call below has objects to find.
        MapEditorManager mapEditorManager = SceneStandIn.Build();
        MarketManager marketManager = new MarketManager();
        MenuBarManager menuBarManager = new MenuBarManager();
        ObstacleDetailsUpdater obstacleDetailsUpdater = new ObstacleDetailsUpdater();
        // CallButton tries the scripts in this order and calls only the first one that has the
        // method.
        object[] scripts = { mapEditorManager, marketManager, menuBarManager, obstacleDetailsUpdater };

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ');
            // These parse only when a case calls them. Ratio ignores the machine's culture, so
            // "2.5" reads as two and a half.
            int Number(int index) => int.Parse(words[index]);
            float Ratio(int index) => float.Parse(words[index], CultureInfo.InvariantCulture);

            // A line such as WidthInputField=25 only sets the value; the change handler needs its
            // own line, such as OnWidthValueChanged. Splitting into two parts keeps any later '='
            // in the value.
            if (line.Contains("="))
            {
                string[] nameAndValue = line.Split(new[] { '=' }, 2);
                GameObject field = GameObject.Find(nameAndValue[0]);
                // An object without an InputField is taken to be a dropdown, e.g.
                // SymmetryDropdown=1 selects option 1.
                if (field.GetComponent<InputField>() != null)
                {
                    field.GetComponent<InputField>().text = nameAndValue[1];
                }
                else
                {
                    field.GetComponent<Dropdown>().value = int.Parse(nameAndValue[1]);
                }
                continue;
            }

            switch (words[0])
            {
                // "down 0 3.5 4.5" presses the left button over tile 3,4 and runs one Update; the
                // camera maps screen to world one to one.
                case "down":
                    SceneStandIn.Frame(Number(1), -1, Ratio(2), Ratio(3));
                    break;
                case "up":
                    SceneStandIn.Frame(-1, Number(1), Ratio(2), Ratio(3));
                    break;
                case "move":
                    SceneStandIn.Frame(-1, -1, Ratio(1), Ratio(2));
                    break;
                case "market":
                    marketManager.UpdateInfo(new MarketInfo { woodToIron = Ratio(1), woodToCrystal = Ratio(2) });
                    break;
                case "game":
                    marketManager.UpdateReplay();
                    // "game 3 10" hands each replay panel the new game, and the menu bar gets the
                    // number and the count.
                    menuBarManager.UpdateReplay(Number(1), Number(2));
                    obstacleDetailsUpdater.UpdateReplay(new Location(0, 0));
                    break;
                case "obstacle":
                    // "obstacle x y health initial" fills the obstacle panel and then shows it.
                    obstacleDetailsUpdater.UpdateInfo(new ObstacleInfo(new Location(Number(1), Number(2)), Number(3), Number(4)));
                    obstacleDetailsUpdater.SetVisible(true);
                    break;
                default:
                    // Any other first word names a button, e.g. NewMapButtonClicked or
                    // SelectMountain.
                    CallButton(scripts, words[0]);
                    break;
            }
        }
    }

    /// <summary>
    /// Calls the public method of that name, without arguments, as a button's OnClick does.
    /// </summary>
    private static void CallButton(object[] scripts, string methodName)
    {
        foreach (object script in scripts)
        {
            // This overload finds public methods that take no parameters, so a handler that takes
            // arguments cannot be reached from here.
            MethodInfo method = script.GetType().GetMethod(methodName, Type.EmptyTypes);
            if (method != null)
            {
                method.Invoke(script, null);
                return;
            }
        }
        // Printed only when no script has such a method; the loop then reads the next line.
        Console.WriteLine("No such button: " + methodName);
    }
}
