/*
 * Shows three market exchange ratios in scene text labels found by name when constructed.
 * UpdateReplay fills them from MarketInfo.CreateDefault, and UpdateInfo fills them from any given
 * MarketInfo.
 */
using UnityEngine;
using UnityEngine.UI;

public class MarketManager
{
    private Text woodToIronText;
    private Text woodToCrystalText;
    private Text ironToCrystalText;

    public MarketManager()
    {
        woodToIronText = GameObject.Find("WoodToIronText").GetComponent<Text>();
        woodToCrystalText = GameObject.Find("WoodToCrystalText").GetComponent<Text>();
        ironToCrystalText = GameObject.Find("IronToCrystalText").GetComponent<Text>();
        UpdateReplay();
    }

    public void UpdateReplay()
    {
        MarketInfo marketInfo = MarketInfo.CreateDefault();
        UpdateInfo(marketInfo);
    }

    public void UpdateInfo(MarketInfo marketInfo)
    {
        // Each ratio is shown with two decimals against 1, so 2.5 appears as 2.50:1; iron to
        // crystal comes from GetIronToCrystalRatio rather than a stored field.
        woodToIronText.text = marketInfo.woodToIron.ToString("0.00") + ":1";
        woodToCrystalText.text = marketInfo.woodToCrystal.ToString("0.00") + ":1";
        ironToCrystalText.text = marketInfo.GetIronToCrystalRatio().ToString("0.00") + ":1";
    }
}
