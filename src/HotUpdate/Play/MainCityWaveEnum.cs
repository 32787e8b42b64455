namespace HotUpdate.Play
{
    /// <summary>
    /// Waves of a main dungeon layer: at MainCityWave the layer is cleared.
    /// </summary>
    public enum MainCityWaveEnum
    {
        MainCityWave = 10,
    }
}
