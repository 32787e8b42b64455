namespace HotUpdate.Play
{
/// <summary>
/// Base for every item table. itemType is a plain field set only by subclass constructors.
/// </summary>
public class   ItemBaseDB:IDB
{
	/// <summary>
	/// Stays at its default unless a subclass constructor assigns it.
	/// </summary>
	public   ItemType itemType;
	/// <summary>
	/// 道具ID Item ID
	/// </summary>
	public   int id { get; set; }
	/// <summary>
	/// 名称 Name
	/// </summary>
	public   string name { get; set; }
	/// <summary>
	/// 最大数量
	/// </summary>
	public   int maxCount { get; set; }
	/// <summary>
	/// 种族限制
	/// </summary>
	public   int heroRace { get; set; }
	/// <summary>
	/// 等阶限制
	/// </summary>
	public   int needLevel { get; set; }
	/// <summary>
	/// 道具子类型
	/// </summary>
	public   int subType { get; set; }
	/// <summary>
	/// 类别
	/// </summary>
	public   int label { get; set; }
	/// <summary>
	/// 品质
	/// </summary>
	public   int quality { get; set; }
	/// <summary>
	/// Icon
	/// </summary>
	public   string icon { get; set; }
	/// <summary>
	/// MiddleIcon
	/// </summary>
	public   string middleIcon { get; set; }
	/// <summary>
	/// Chat Show 聊天展示
	/// </summary>
	public   int chatShow { get; set; }
	/// <summary>
	/// Describe 描述
	/// </summary>
	public   string useDescribe { get; set; }
	/// <summary>
	/// 获取途径描述
	/// </summary>
	public   string sourceDescribe { get; set; }
	/// <summary>
	/// SellPrice
	/// </summary>
	public   int sellPrice { get; set; }
	/// <summary>
	/// Discardable(仅在背包中) Allow Abandon
	/// </summary>
	public   int discardable { get; set; }
	/// <summary>
	/// Is use(onlay checks item type) 是否可使用
	/// </summary>
	public   int available { get; set; }
	/// <summary>
	/// 是否可入仓库
	/// </summary>
	public   int depot { get; set; }
	/// <summary>
	/// 放入共享仓库是否绑定 1 0(1:绑定 0:不绑)
	/// </summary>
	public   int putToShareStashBound { get; set; }
	/// <summary>
	/// DirectUse 双击物品直接使用（仅在背包中）
	/// </summary>
	public   bool directUse { get; set; }
	/// <summary>
	/// 是否放入快捷使用栏
	/// </summary>
	public   int shortcut { get; set; }
	/// <summary>
	/// 批量使用 0或者不填没有这个按钮 1允许批量使用
	/// </summary>
	public   int batch { get; set; }
	/// <summary>
	/// 获取跳转方式 1:PVE副本 2:VIP 3:商店 4:挂机论劍 7:仙石机缘
	/// </summary>
	public   int jumpWay { get; set; }
	/// <summary>
	/// 跳转参数 [关卡ID]|[难度等级]
	/// </summary>
	public   string jumpParam { get; set; }
	/// <summary>
	/// 特殊物品特效 1 传奇 2 稀有
	/// </summary>
	public   int specialTips { get; set; }
	/// <summary>
	/// 超值奖励
	/// </summary>
	public   int superAward { get; set; }
	/// <summary>
	/// 无上奖励特效
	/// </summary>
	public   bool showNonsuchTips { get; set; }
	/// <summary>
	/// 是否可出售
	/// </summary>
	public   bool isSellable { get; set; }
	/// <summary>
	/// 滚轴奖励品质
	/// </summary>
	public   int dropModel { get; set; }
	/// <summary>
	/// 商店显示图标
	/// </summary>
	public   string shopIcon { get; set; }
	/// <summary>
	/// 提示系统跳转模块 0或不填则无跳转
	/// </summary>
	public   int system { get; set; }
	/// <summary>
	/// 是否显示坐骑界面滚轴弹框 0或不填则跳转滚轴弹框讯息 1为跳转滚轴弹框讯息
	/// </summary>
	public   int isShowPopRollTip { get; set; }
	/// <summary>
	/// 货币不足特效 1.武将界面 2.坐骑界面 3.天赋界面 4.金银秘方 5.丹药界面 6.纹章界面
	/// </summary>
	public   int flyTargetType { get; set; }
	/// <summary>
	/// 是否弹出货币不足
	/// </summary>
	public   bool isOpenLackTips { get; set; }
	/// <summary>
	/// 商品Id
	/// </summary>
	public   string commodityId { get; set; }
	/// <summary>
	/// 背包堆放数量
	/// </summary>
	public   int storeCount { get; set; }
	/// <summary>
	/// 是否显示到背包
	/// </summary>
	public   int isShowToBag { get; set; }
	/// <summary>
	/// 限时英雄使用期限
	/// </summary>
	public   string limit { get; set; }
	/// <summary>
	/// 是否是仙缘专用
	/// </summary>
	public   bool canPanacea { get; set; }
	public   int panaceaCount { get; set; }
	/// <summary>
	/// The base reads nothing and returns 0. Subclasses override this with their own field order. A
	/// subclass that does not override it, such as ValueDB, yields key 0 and default fields.
	/// </summary>
	public virtual  int Read(ByteBuf buf)
	{
		 return 0;
	}


}
}
