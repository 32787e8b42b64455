namespace HotUpdate.Play
{
    public enum BoostType
    {
        /// <summary>
        /// None is 0 and means the match was too small for a boost.
        /// </summary>
        None = 0,//无连击，即消除数量不够
        FireBallBoost = 1,//火球 2合1	
        LightBallBoost = 2,//电球 2合1	
        ColorBallBoost = 3,//彩球 2合1	
        RocketBallBoost = 4,//火箭球 2合1
        PileBallBoost = 5,//多合一
    }
}
