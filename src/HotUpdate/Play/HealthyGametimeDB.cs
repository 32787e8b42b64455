namespace HotUpdate.Play
{
    /// <summary>
    /// A row of play-time limits. It has no Read here, so it is not loaded through the IDB path.
    /// </summary>
    public class HealthyGametimeDB
    {
        /// <summary>
        /// id
        /// </summary>
        public int id { get; set; }
        /// <summary>
        /// canGameTime
        /// </summary>
        public string canGameTime { get; set; }
        /// <summary>
        /// holiday
        /// </summary>
        public string holiday { get; set; }

    }
}
