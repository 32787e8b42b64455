/// <summary>
/// Aquarium constants. The crossbow hunt takes a fish's quality minus max_player_fish_num as the
/// index of its per-quality effect scale, so quality 1 is index 0, as the other per-quality arrays.
/// </summary>
public enum AquariumConfig
{
    max_player_fish_num = 1,
}
