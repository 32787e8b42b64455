using cfg;

/// <summary>
/// One rod as the fishing duel screens show it: its table row, level and stars, whether it is
/// owned, equipped or buffed in the duel, and the skin avatar and buff icon to draw.
/// </summary>
public class DuelRodItemData
{
    public RodData config;
    public bool isLock;
    public int level;
    /// <summary>Stars (rod pieces) shown beside the level.</summary>
    public int start;
    public bool isEquiped;
    public bool isBuffDuel;
    /// <summary>The equipped skin's avatar; empty keeps the icon the prefab has.</summary>
    public string avatar;
    public string buffIcon;
}
