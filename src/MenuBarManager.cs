/*
 * Keeps a visuals toggle button and a game counter label in the menu bar, found by name when
 * constructed. areVisualsEnabled changes only through EnableVisuals and DisableVisuals, which also
 * swap the button's sprite and background, so ToggleVisuals keeps all three in step.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuBarManager
{
    private Image toggleVisiblesBackground;
    private Image toggleVisiblesImage;
    private Text gameNumberText;
    private bool areVisualsEnabled;

    public MenuBarManager()
    {
        toggleVisiblesBackground = GameObject.Find("ToggleVisiblesButton").GetComponent<Image>();
        toggleVisiblesImage = GameObject.Find("ToggleVisiblesImage").GetComponent<Image>();
        gameNumberText = GameObject.Find("GameNumberText").GetComponent<Text>();
        areVisualsEnabled = true;
    }

    public void UpdateReplay(int currentGame, int totalGameCount)
    {
        // Each new replay starts with visuals off; the label reads Joc 3/10 for game 3 of 10.
        DisableVisuals();
        gameNumberText.text = "Joc " + currentGame + "/" + totalGameCount;
    }

    public void EnableVisuals()
    {
        areVisualsEnabled = true;
        // The sprite is loaded from Resources on every call.
        toggleVisiblesImage.overrideSprite = Resources.Load<Sprite>("Textures/MenuBar/debug_on");
        toggleVisiblesBackground.color = Color.white;
    }

    public void DisableVisuals()
    {
        areVisualsEnabled = false;
        toggleVisiblesImage.overrideSprite = Resources.Load<Sprite>("Textures/MenuBar/debug_off");
        toggleVisiblesBackground.color = Color.black;
    }

    public void ToggleVisuals()
    {
        if (areVisualsEnabled)
        {
            DisableVisuals();
        }
        else
        {
            EnableVisuals();
        }
    }
}
