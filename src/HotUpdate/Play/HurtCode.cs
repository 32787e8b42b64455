namespace HotUpdate.Play
{
    /// <summary>
    /// Bit positions of the hit flags in HurtType: a hit type holds 1 &lt;&lt; code for each flag.
    /// </summary>
    public enum HurtCode
    {
        Block = 1,          // HurtType.BLOCKING
        Death = 5,          // HurtType.DEAD
        ElementHit = 6,     // HurtType.FIVE_RESTRAINT
        ElementResist = 7,  // HurtType.FIVE_BE_RESTRAINTED
        Separation = 12,    // 分身，HurtType 中没有占用的位
        BuffBreak = 15,     // HurtType.BREAK
        Dodge = 16,         // HurtType.DODGE
    }
}
