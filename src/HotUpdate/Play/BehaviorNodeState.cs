namespace HotUpdate.Play
{
    /// <summary>
    /// States of a behaviour request's data. Success: the request was carried out and holds no
    /// unit state any more (StateType.INVALID), so a stopping behaviour may release it.
    /// </summary>
    public static class BehaviorNodeState
    {
        public const int Success = StateType.INVALID;
    }
}
