namespace HotUpdate
{
    /// <summary>
    /// 勿轻易修改!!! 且TAG 存于client\ProjectSettings\TagManager.asset
    /// </summary>
    public static class UnityTag
    {
        /// <summary>
        /// The string must match a tag defined in the project's tag settings, or Unity rejects it
        /// when the tag is assigned or compared.
        /// </summary>
        public const string SPINE_BP = "SpineBP";
    }
}
