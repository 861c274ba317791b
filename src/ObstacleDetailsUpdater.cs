/*
 * Controls the obstacle details panel and its health label, found by name when constructed; the
 * constructor hides the panel through UpdateReplay with a zero offset.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObstacleDetailsUpdater
{
    private GameObject mainPanel;
    private Text healthText;

    private Location mapOffset;

    public ObstacleDetailsUpdater()
    {
        mainPanel = GameObject.Find("ObstacleDetails");
        healthText = GameObject.Find("ObstacleDetailsHealthText").GetComponent<Text>();

        UpdateReplay(new Location(0, 0));
    }

    public void UpdateReplay(Location _mapOffset)
    {
        mapOffset = _mapOffset;
        mainPanel.SetActive(false);
    }

    public void UpdateInfo(ObstacleInfo obstacleInfo)
    {
        // Shows current over initial health, e.g. 30/50.
        healthText.text = obstacleInfo.GetHealth() + "/" + obstacleInfo.GetInitialHealth();
    }

    public void SetVisible(bool visible)
    {
        mainPanel.SetActive(visible);
    }
}
