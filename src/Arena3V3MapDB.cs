/*
 * Holds one 3v3 arena map row and exposes it through MapBaseDB's Base properties. The constructor
 * sets the inherited type and IsMapMontage, and Read decodes the row from a ByteBuf. Most
 * overrides return the matching field that was read, while a few return fixed values.
 */
using HotUpdate;
using HotUpdate.Play;
/// <summary>
/// 3V3竞技场地图配置
/// </summary>
 public class Arena3V3MapDB  : MapBaseDB
{
	public int id{ get;  set;} // 唯一ID
	public string name{ get;  set;} // 场景名称
	public string map{ get;  set;} // 地图资源
	public int dungeonType{ get;  set;} // 地图类型
	public int rotation{ get;  set;} // 镜头旋转角度
	public string movie{ get;  set;} // BGM
	public string sound{ get;  set;} // 音效
	public int minLevel{ get;  set;} // 最低等级
	public bool failHeroDeath{ get;  set;} // 角色死亡结算
	public int timeLimit{ get;  set;} // 时间限制（分钟）
	public int pkMode{ get;  set;} // 战斗模式
	public int pickRange{ get;  set;} // 战利品拾取限制
	public bool mount{ get;  set;} // 可以上坐骑
	public int maxReviveCount{ get;  set;} // 最大复活次数
	public string bornPointA{ get;  set;} // 出生点1
	public string bornPointB{ get;  set;} // 出生点2
	public int forbidSpellType{ get;  set;} // 禁止技能类型
	public bool forbidSpecialSpell{ get;  set;} // 禁止特殊技能
	public bool actorInCd{ get;  set;} // 陪战是否可以移动
	public override int Read(ByteBuf buf)
	{
		id = buf.ReadInt();
		name = buf.ReadUTFString();
		map = buf.ReadUTFString();
		dungeonType = buf.ReadInt();
		rotation = buf.ReadInt();
		movie = buf.ReadUTFString();
		sound = buf.ReadUTFString();
		minLevel = buf.ReadInt();
		// Flags are single bytes, and nonzero means true.
		failHeroDeath = buf.ReadByte() != 0;
		timeLimit = buf.ReadInt();
		pkMode = buf.ReadInt();
		pickRange = buf.ReadInt();
		mount = buf.ReadByte() != 0;
		maxReviveCount = buf.ReadInt();
		bornPointA = buf.ReadUTFString();
		bornPointB = buf.ReadUTFString();
		forbidSpellType = buf.ReadInt();
		forbidSpecialSpell = buf.ReadByte() != 0;
		actorInCd = buf.ReadByte() != 0;
		return id;
	}
	/// <summary>
	/// Sets type to 3 and IsMapMontage to false on every instance, before any Read.
	/// </summary>
	public Arena3V3MapDB() : base()
	{
		type = 3;
		IsMapMontage = false;
	}
	
	public override int BaseID
	{
		get{
			return id;
		}
	}
	
	public override string BaseName
	{
		get{
			return name;
		}
	}
	
	public override string BaseMap
	{
		get{
			return map;
		}
	}
	
	public override int BaseMinLevel
	{
		get{
			return minLevel;
		}
	}
	
	public override int BaseRotation
	{
		get{
			return rotation;
		}
	}
	
	public override string BaseMovie
	{
		get{
			return movie;
		}
	}
	
	public override string BaseSound
	{
		get{
			return sound;
		}
	}
	
	public override int BasePkMode
	{
		get{
			return pkMode;
		}
	}
	
	/// <summary>
	/// Fixed to false for this map class, whatever the data says.
	/// </summary>
	public override bool BaseReviveWhereHeWasFree
	{
		get{
			return false;
		}
	}
	
	/// <summary>
	/// Fixed to 0, as is BasePowerfulDrug. Neither value comes from the buffer.
	/// </summary>
	public override int BaseReplyMedicine
	{
		get{
			return 0;
		}
	}
	
	public override int BasePowerfulDrug
	{
		get{
			return 0;
		}
	}
	
	public override bool BaseMount
	{
		get{
			return mount;
		}
	}
	
	public override int BaseDungeonType
	{
		get{
			return dungeonType;
		}
	}
	
	/// <summary>
	/// Returns dungeonType, the same value as BaseDungeonType.
	/// </summary>
	public override int BaseTaskMapType
	{
		get{
			return dungeonType;
		}
	}
	
	/// <summary>
	/// Always true for this map class.
	/// </summary>
	public override bool IsSingleInstanceZones
	{
		get{
			return true;
		}
	}
	
	public override int BasePickRange
	{
		get{
			return pickRange;
		}
	}
	
	public override int BaseForbidSpellType
	{
		get{
			return forbidSpellType;
		}
	}
	
	public override bool BaseForbidSpecialSpell
	{
		get{
			return forbidSpecialSpell;
		}
	}
	
	public override bool BaseActorInCd
	{
		get{
			return actorInCd;
		}
	}
}
