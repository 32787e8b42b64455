namespace HotUpdate.Play
{
    /// <summary>
    /// 地图类型（地图表的 type，即 SceneModule.MapType）。副本数据按它存取：DungeonModule 把副本系统编号映射到
    /// 10 银两、11 钻石、12 法术、13 五行、14 符文、15 登龙塔、16 项链、17 神力、18 卡牌、20 坐骑、21 神佑；
    /// 主线是 1。其余和 MapType、各地图表的 type 同值（2 竞技场、3 三对三、7 三神争极、19 觉醒、30 奇遇、31 钱鼠、
    /// 98 门派练功；Gold 是神脉之战的 998，MainDungeon 在它上打开 ConquerDungeonView；Conquer 是组队副本的 23，MainDungeon
    /// 在它上打开组队副本的面板并退出队伍）；没有地图表的类型取地图表不用的值。
    /// </summary>
    public static class DungeonMapType
    {
        public const int Entry = 0;
        public const int Main = 1;
        public const int Arena = 2;
        public const int Awaken = 19;
        public const int HighArena = 3;
        public const int Guide = 98;
        public const int Gold = 998;
        public const int MoneyMouse = 31;
        public const int XiYou = 10;
        public const int NanYou = 11;
        public const int XiKe = 12;
        public const int Wuxing = 13;
        public const int Rune = 14;
        public const int Climb = 15;
        public const int Necklace = 16;
        public const int GodForce = 17;
        public const int Card = 18;
        public const int OthersBoss = 30;
        public const int Mount = 20;
        public const int YCDungeon = 21;
        public const int GodFight = 7;
        public const int Kylin = 24;
        public const int Olympics = 25;
        public const int HorseRacing = 26;
        public const int MathDungeon = 27;
        public const int MiJu = 28;
        public const int GuessNum = 29;
        public const int SundryCidy = 32;
        public const int Conquer = 23;
    }
}
