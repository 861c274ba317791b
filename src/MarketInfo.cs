/// <summary>
/// Holds the wood-to-iron and wood-to-crystal ratios and derives iron-to-crystal by division, e.g.
/// 4 / 2.5 = 1.6.
/// </summary>
public class MarketInfo
{
    public float woodToIron;
    public float woodToCrystal;

    /// <summary>
    /// The market's starting ratios.
    /// </summary>
    public static MarketInfo CreateDefault()
    {
        return new MarketInfo { woodToIron = 1f, woodToCrystal = 1f };
    }

    public float GetIronToCrystalRatio()
    {
        return woodToCrystal / woodToIron;
    }
}
