namespace game
{
    /// <summary>
    /// Value type, so assigning or passing it copies all four fields.
    /// </summary>
    public struct EventPotionResource
    {
        /// <summary>
        /// 分型号
        /// </summary>
        public int TypeIndex { get; set; }

        /// <summary>
        /// 该型号总数
        /// </summary>
        public int TypeCount { get; set; }

        /// <summary>
        /// 小球图片
        /// </summary>
        public string ItemResName { get; set; }

        /// <summary>
        /// 小球涂抹图片
        /// </summary>
        public string PaintResName { get; set; }
    }
}
