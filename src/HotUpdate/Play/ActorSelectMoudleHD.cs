namespace HotUpdate.Play
{
    /// <summary>
    /// Red-dot groups of the actor selection module: by role (race) and by five-element camp.
    /// </summary>
    public enum ActorSelectMoudleHD
    {
        actorRole = 1,
        wuXing = 2,
    }
}
