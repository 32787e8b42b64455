using HotUpdate;
/// <summary>
/// 3V3对战镜头
/// </summary>
 public class Arena3v3CameraDB 
{
	public int id{ get;  set;} // 镜头ID
	public string friendsPosition{ get;  set;} // 我方出生点坐标
	public string enemyPosition{ get;  set;} // 敌方出生点坐标
	public string cameraPosition{ get;  set;} // 镜头坐标
	public string cameraMovePosition{ get;  set;} // 相机Move位置
	public float cameraTweenTime{ get;  set;} // 相机移动时间
	public string camreRotation{ get;  set;} // 相机第一视角
	public string camreRotation2{ get;  set;} // 相机第二视角
	public float cameraDuration{ get;  set;} // 相机持续时间
}
