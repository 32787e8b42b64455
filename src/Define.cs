/// <summary>
/// Sprite names shared by several screens.
/// </summary>
public static class Define
{
    /// <summary>Rod card backgrounds by rod Quality - 1; the first two qualities share the blue card.</summary>
    public static readonly string[] sp_rod_card = { "sp_rod_card_blue", "sp_rod_card_blue", "sp_rod_card_purple", "sp_rod_card_yellow" };
}
