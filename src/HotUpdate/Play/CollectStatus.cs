namespace HotUpdate.Play
{
//采集状态
public enum CollectStatus
{

		/// <summary>
		/// No member has the value 0, so a default-initialized value matches none of them.
		/// </summary>
		START = 1,		//开始
		SUCCESS = 2,    //成功
		ERROR = 3,      //失败
		INTERRUPT = 4,  //中断
}
}
