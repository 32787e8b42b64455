/*
 * Row types for objects placed on maps: chests, collectables, jump points, quick-travel paths,
 * function areas, portals, triggers and walls. MapBaseDB gives map tables a common read-only view
 * through virtual Base* properties and turns a PK mode value into a mode object. JumpPathDB,
 * PortalDB, TriggerDB and WallDB read their properties from a ByteBuf in a fixed order and return
 * id as the row key. JumpDB converts its points string into world positions lazily, using the
 * scene held by the SceneController singleton. It caches the array, the first position and two
 * area serials, so the first read has to happen while the jump point's own scene is current.
 */
using System;
using AOT;
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Play
{
  
    /// <summary>
    /// 宝箱模板配置表
    /// </summary>
    public class BoxTemplateDB : IDB
    {
        public int id { get; set; }
        public int asset { get; set; }
        public int initialDirection { get; set; }
        private float mRadius;
        public int lockedEffectId { get; set; }
        public int unlockAbleEffectId { get; set; }

        public float radius
        {
            get { return mRadius; }
            // Assigning 100 stores 100 / 50 * 0.9 = 1.8, so reading radius back returns the scaled
            // value, not the assigned one, except for 0.
            set { mRadius = value / 50f * 0.9f; }
        }

        public int Read(ByteBuf buf)
        {
            throw new NotImplementedException();
        }
    }

  
  
    /// <summary>
    /// 采集物模板配置表
    /// </summary>
    public class CollectionDB : IDB
    {
        /// <summary>
        /// 采集物ID
        /// </summary>
        public int id { get; set; }

        /// <summary>
        /// 采集物名称
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 动态资源
        /// </summary>
        public int asset { get; set; }

        /// <summary>
        /// 在小地图上显示（0不显示，1显示）
        /// </summary>
        public bool displayInMap { get; set; }

        /// <summary>
        /// Backing store for showInTask: null before any assignment, and afterwards either
        /// string.Empty or the task list wrapped in underscores.
        /// </summary>
        string mShowTasks;
        /// <summary>
        /// 任务ID以逗号隔开，只有在任务中的采集物，才能被看见。
        /// <para>任务相关的采集物在部分地图也常驻(隔空需要客户端配置)</para>
        /// </summary>
        public string showInTask
        {
            get { return mShowTasks; }
            set
            {
                // A null or empty value is stored as string.Empty, so after any assignment the
                // getter does not return null. Any other value, such as "12,34", is stored as
                // "_12,34_".
                if (string.IsNullOrEmpty(value))
                    mShowTasks = string.Empty;
                else
                    mShowTasks = "_" + value + "_";
            }
        }

        /// <summary>
        /// 动作文件
        /// </summary>
        public string clip { get; set; }

        /// <summary>
        /// 动作(0无动作，1待机，2播放待机后播放动作)
        /// </summary>
        public int ani { get; set; }

        /// <summary>
        /// 动作动作是否同步(false不同步，true同步,同步时将以客户端为准播放所有对象的clip动作)
        /// </summary>
        public bool syncAni { get; set; }

        /// <summary>
        /// 采集物提示
        /// </summary>
        public string tip { get; set; }

        /// <summary>
        /// 所在场景ID
        /// </summary>
        public int sceneID { get; set; }

        /// <summary>
        /// 所在task 格子坐标X
        /// </summary>
        public int x { get; private set; }
        /// <summary>
        /// 所在task 格子坐标Y
        /// </summary>
        public int y { get; private set; }
        /// <summary>
        /// Write-only property: assigning an "x=y" string sets x and y, whose setters are private.
        /// </summary>
        public string point
        {
            set 
            {
                // A null or empty value leaves x and y unchanged.
                if (!string.IsNullOrEmpty(value))
                {
                    var t = value.Split('=');
                    // Only the first two '='-separated parts are used: "3=7" gives x 3 and y 7,
                    // and "3=7=9" also gives 3 and 7.
                    if (t.Length >= 2)
                    {
                        x = t[0].ToInt();
                        y = t[1].ToInt();
                    }
                    else
                    {
                        // A value with no '=' is only logged, together with the current id, so id
                        // must be assigned before point for the message to name the row. x and y
                        // keep their previous values.
                        LogUtil.LogError(string.Format("采集物坐标位置配置错误:{0},{1}", id, value));
                    }
                    
                }
            }
        }

        /// <summary>
        /// 拾取类型（0手动拾取，1手动内容采集，2自动拾取，3自动采集不发送拾取请求，4可手动/自动采集，5三消加速炸弹，6三消魔力之花）
        /// </summary>
        public int type { get; set; }

        /// <summary>
        /// 采集等待时间,单位毫秒
        /// </summary>
        public int delay { get; set; }

        /// <summary>
        /// 图片路径,手动拾取前不为空，拾取前显现触碰红色标识
        /// </summary>
        public string icon { get; set; }

        /// <summary>
        /// 显示UI  ,0不显示，
        /// </summary>
        public int UI { get; set; }
        /// <summary>
        /// 五行,0金，1木，2水，3火，4土
        /// </summary>
        public int wuXing { get; set; }


        public int Read(ByteBuf buf)
        {
            throw new NotImplementedException();
        }
    }
  

    /// <summary>
    /// 跳跃点配置表
    /// </summary>
    public class JumpDB : IDB
    {
        #region 基础属性

        public int id { get; set; }

        /// <summary>
        /// 场景ID
        /// </summary>
        public int sceneID { get; set; }

        /// <summary>
        /// Cache for position. Vector2.zero means not yet computed, so a jump point whose first
        /// position really is the origin is recomputed from pointsArray on every read.
        /// </summary>
        Vector2 mPosition = Vector2.zero;
        public Vector2 position
        {
            get
            {
                if (mPosition == Vector2.zero)
                {
                    mPosition = new Vector2(pointsArray[0].x, pointsArray[0].z);
                }
                return mPosition;
            }
        }

        /// <summary>
        /// points直接转换过来的数组
        /// </summary>
        Vector3[] mPoints;
        /// <summary>
        /// Parses points once into world positions and caches them in mPoints. The first successful
        /// parse also clears points and fills the position cache.
        /// </summary>
        public Vector3[] pointsArray
        {
            get
            {
                // The cached array is returned before the scene check, so after the first parse it
                // is available from any scene.
                if (mPoints != null)
                    return mPoints;

                // With no cached array and an empty points string, the result is null rather than
                // an empty array.
                if (string.IsNullOrEmpty(points))
                    return null;

                // The first parse throws unless sceneID equals the current SceneController MapId,
                // so it has to run while this jump point's scene is loaded.
                if (sceneID != Singleton<SceneController>.Ins.MapId)
                {
                    throw new Exception("非当前场景的跳跃点，无法进行坐标转换");
                }

                //解析区域数据格式
                string[] strPoints = points.Split(';');
                // At least two ';'-separated entries are required, for example "10=20;30=40"; a
                // single entry throws.
                if (strPoints.Length < 2)
                {
                    throw new Exception("跳跃点原始数据格式错误");
                }
                

                string[] xy;
                var tmp = new Point();

                // Holds one world position per entry, in string order. Index 0 is the point areaId
                // uses and the last index is the one toAreaId uses.
                mPoints = new Vector3[strPoints.Length];

                for (int i = 0; i < strPoints.Length; ++i)
                {
                    xy = strPoints[i].Split('=');

                    // Each entry must contain '=', with the grid x before it and the grid y after
                    // it.
                    if (xy.Length < 2)
                    {
                        throw new Exception("跳跃点原始数据格式错误");
                    }

                    // Convert.ToInt32 throws on non-numeric text, so a malformed coordinate makes
                    // the whole getter fail.
                    tmp.x = Convert.ToInt32(xy[0]);
                    tmp.y = Convert.ToInt32(xy[1]);

                    // Converts the grid coordinate to a 3D world position through MapTools; tmp is
                    // a single Point reused for every entry.
                    mPoints[i] = MapTools.CoordToPosition3D(tmp);
                }

                // points is cleared once parsed, so code that reads points afterwards sees an
                // empty string, and mPoints holds the only copy of the data.
                points = string.Empty;
                // The position cache takes the first point's x and z: a first point at (3, 0.5, 7)
                // gives (3, 7).
                mPosition = new Vector2(mPoints[0].x, mPoints[0].z);

                return mPoints;
            }
        }

        /// <summary>
        /// 跳跃点区域
        /// 每个跳跃点占2个坐标数据:“x=y;“
        /// 一个点本身作为一个区域
        /// </summary>
        public string points { get; set; }

        /// <summary>
        /// 跳跃点资源
        /// </summary>
        public string asset { get; set; }

        /// <summary>
        /// 方向(0默认，客户端自行计算角色进入跳跃点方向，1左面，2右面)
        /// </summary>
        public int rotation { get; set; }

        /// <summary>
        /// -1 marks areaId as not yet computed; the serial is cached after the first lookup.
        /// </summary>
        int mAreaId = -1;
        /// <summary>
        /// 跳跃点所在区域
        /// </summary>
        public int areaId
        {
            get
            {
                if (mAreaId != -1)
                    return mAreaId;

                // As with pointsArray, the first lookup throws outside this jump point's scene,
                // and later reads return the cached serial from any scene.
                if (sceneID != Singleton<SceneController>.Ins.MapId)
                {
                    throw new Exception("非当前场景的跳跃点，无法获取areaId");
                }

                // Maps the first world point back to a grid cell, then asks the current map data
                // for that cell's serial.
                var p = MoveUtil.ConvertToGridCoord(pointsArray[0]);
                mAreaId = Singleton<SceneController>.Ins.MapData.GetSerial(p.x, p.y);
                return mAreaId;
            }
        }

        /// <summary>
        /// Uses the same -1 marker and caching as mAreaId, for the serial at the last point.
        /// </summary>
        int mToAreaId = -1;
        /// <summary>
        /// 跳跃点指向区域
        /// </summary>
        public int toAreaId
        {
            get
            {
                if (mToAreaId != -1)
                    return mToAreaId;

                if (sceneID != Singleton<SceneController>.Ins.MapId)
                {
                    throw new Exception("非当前场景的跳跃点，无法获取toAreaId");
                }

                // Uses the last point, so with points "10=20;30=40" areaId comes from the position
                // of 10=20 and toAreaId from that of 30=40.
                var p = MoveUtil.ConvertToGridCoord(pointsArray[pointsArray.Length - 1]);
                mToAreaId = Singleton<SceneController>.Ins.MapData.GetSerial(p.x, p.y);

                return mToAreaId;
            }
        }

        #endregion

        public int Read(ByteBuf buf)
        {
            throw new NotImplementedException();
        }
    }//class JumpDB

    /// <summary>
    /// 快捷传送点
    /// </summary>
    public class JumpPathDB : IDB
    {
        public int id { get; set; }
         public string pathName { get; set; }
         public string icon { get; set; }
         public int type { get; set; }
         public int systemId { get; set; }
         public int targetParam { get; set; }
         public string extarParam { get; set; }
         public string des { get; set; }
         /// <summary>
         /// Reads eight fields in declaration order: id; pathName and icon as strings; type,
         /// systemId and targetParam as ints; then extarParam and des as strings. Returns id.
         /// </summary>
         public int Read(ByteBuf buf)
         {     // 快捷传送点
id = buf.ReadInt();
pathName = buf.ReadUTFString();
icon = buf.ReadUTFString();
type = buf.ReadInt();
systemId = buf.ReadInt();
targetParam = buf.ReadInt();
extarParam = buf.ReadUTFString();
des = buf.ReadUTFString();
return id;
         }
    }

    /// <summary>
    /// 地图上在显示的场景
    /// </summary>
    public class MapAreaObjectDB
    {
        /// <summary>
        /// Plain map-area row with public setters and no Read method; targetPosition is kept as raw
        /// text.
        /// </summary>
        public int id { get; set; }
        public int sceneid { get; set; }
        public int objectId { get; set; }
        public string targetPosition { get; set; }
        public int camera { get; set; }
    }

    /// <summary>
    /// 地图数据表
    /// </summary>
    public class MapBaseDB : IDB
    {
        /// <summary>
        /// 地图类型 (0场镜，1城市，2野外，3副本，999多线程副本)
        /// </summary>
        public int type;

        #region IDB

        /// <summary>
        /// Base* members are get-only virtuals that a map table overrides to expose its own
        /// columns. Without an override most return 0, false or null. BasePoseAction and
        /// BaseLimitMonster default to true, BasePickRange to 5000, and BaseHeroUniformName and
        /// BaseCOST_item to string.Empty.
        /// </summary>
        public virtual int BaseID { get; }

        public virtual string BaseName { get; }

        public virtual string BaseMap { get; }

        public virtual int BaseMinLevel { get; }

        public virtual int BaseRotation { get; }

        public virtual string BaseMovie { get; }

        public virtual string BaseSound { get; }

        public virtual int BasePkMode { get; }

        public virtual bool BasePoseAction { get; } = true;

        public virtual bool BaseReviveWhereHeWasFree { get; }
        public virtual bool BaseLimitMonster { get; } = true;

        public virtual int BasePickRange { get; } = 5000;
        public virtual int BaseReplyMedicine { get; }

        public virtual int BasePowerfulDrug { get; }

        public virtual bool BaseMount { get; }

        public virtual int BaseDungeonType { get; }

        public virtual string BaseStartPosePosition { get; }

        public virtual string BaseEndPosePosition { get; }

        public virtual string BaseRevere { get; }
        public virtual string BaseHeroUniformName { get; } = string.Empty;

        public virtual int BaseTaskMapType { get; }

        public virtual bool BaseMapCull { get; }

        public virtual bool BaseGuide { get; }

        /// <summary>
        /// The only Base* member with a setter. It is protected, so a subclass constructor such as
        /// MapDB's can assign it.
        /// </summary>
        public virtual bool IsMapMontage { get; protected set; }

        public virtual bool IsMultipleInstanceZones { get; }

        public virtual bool IsSingleInstanceZones { get; }

        public virtual bool BaseCheat { get; }

        public virtual bool BaseFailHeroDeath { get; }

        public virtual bool BaseCategory { get; }

        /// <summary>
        /// 自动拾取掉落物
        /// </summary>
        public virtual bool BaseAutoPickDrops { get; }

        /// <summary>
        /// 是否在界面中显示攻击禁锢图标
        /// </summary>
        public virtual bool BaseBulletPkModeFrame { get; }

        public virtual bool BaseShieldHeroInfo { get; }

        public virtual int BaseTaskID { get; }

        public virtual int BaseLevel { get; }

        public virtual int BaseUpgradeHeroLevel { get; }

        public virtual float BaseTimeLimit { get; }

        public virtual int BaseUpgradePower { get; }

        /// <summary>
        /// Dictionary-valued defaults are null, not empty, unless a subclass overrides them.
        /// </summary>
        public virtual Dictionary<int, int> BasePRIZE_CurrencyStruct1 { get; }

        public virtual Dictionary<int, int> BasePRIZE_ItemStruct { get; }

        public virtual int BaseMaxLevel { get; }

        public virtual int BaseFree { get; }

        public virtual int BaseAddMax { get; }

        public virtual int BaseChallengeMax { get; }

        public virtual int BaseCostType { get; }

        public virtual string BaseCOST_item { get; } = string.Empty;

        public virtual string BaseDescription { get; }

        public virtual string BaseStrong { get; }

        public virtual int BasePrizeParam { get; }

        public virtual string BaseMonsterAttrParam_max_hp { get; }

        public virtual int BaseSystemId { get; }

        public virtual string BasemMonsterHead { get; }

        public virtual int BaseActorHurtPer { get; } //角色伤害加成

        public virtual int BaseGodHurtPer { get; } // 神宠伤害加成

        public virtual string BaseActorDes { get; } //角色战力加成描述

        public virtual string BaseGodDes { get; } // 神宠战力加成描述

        public virtual int BaseFightTeamId { get; } // 战力加成的ID

        /// <summary>
        /// Protected slot for subclasses, null by default.
        /// </summary>
        protected int[] mBaseForbidRace { get; set; } = null;

        /// <summary>
        /// 禁止战斗的种族
        /// </summary>
        public virtual int[] BaseForbidRace { get; }

        /// <summary>
        /// 禁止战斗的五行
        /// </summary>
        public virtual int BaseForbidWuxing { get; }

        /// <summary>
        /// 禁止使用特技
        /// </summary>
        public virtual bool BaseForbidSpecialSpell { get; }

        /// <summary>
        /// 禁止使用哪些类型技能
        /// </summary>
        public virtual int BaseForbidSpellType { get; }

        /// <summary>
        /// 角色变身冷却，0 纯变身无限制，1两分钟内允许操作，2五分钟内允许操作，3永久禁止
        /// </summary>
        public virtual int BaseActorChangeCd { get; }

        /// <summary>
        /// 禁止宠技能
        /// </summary>
        public virtual bool BaseForbidPetSpell { get; }

        /// <summary>
        /// 禁止手动寻路
        /// </summary>
        public virtual bool BaseForbidManualMove { get; }

        public virtual bool BaseActorInCd { get; }

        /// <summary>
        /// 开启补充的星期day，用于显示模块
        /// </summary>
        public virtual int BaseDayOfWeek { get; }

        /// <summary>
        /// c#类中写入zone对应配置表ZoneSeason中的Id值，每次推新动态读取开启的星期
        /// </summary>
        public virtual string BaseSeasonTimes { get; }

        public virtual int BaseMonsterID { get; }

        public virtual int BaseWuXing { get; }

        public virtual int BaseWuxingReduce { get; }

        public virtual int BaseActorHurtReducePer { get; }

        public virtual int BaseHungSeachRange { get; }

        public virtual int BaseAdId { get; }  //广告ID

        public virtual string BaseCopyRes { get; }  //资源


        #endregion

        /// <summary>
        /// 根据PK模式值创建对应的PK模式
        /// </summary>
        public virtual AbsPKMode CreatePKMode(int mode)
        {
            // Checks mode against the PK_MODE values one at a time and returns a new mode object
            // on each call.
            if (mode == (int)PK_MODE.PEACE_MODE)
                return new PeaceMode(); //和平模式

            if (mode == (int)PK_MODE.WHOLE_MODE)  //无差别
                return new WholeMode();

            if (mode == (int)PK_MODE.TEAM_MODE) //组队模式
                return new TeamMode();

            if (mode == (int)PK_MODE.FACTION_MODE) //阵营模式
                return new FactionMode();

            if (mode == (int)PK_MODE.CLAN_MODE) //家族模式
                return new ClanMode();
            
            if (mode == (int)PK_MODE.SERVE_MODE) //全服
                return new ServerPKMode();

            if (mode == (int)PK_MODE.FRIENDLY_MODE) //友善
                return new FriendlyPKMode();

            // Any value outside the seven listed modes yields null, so callers must check the
            // result.
            return null;
        }
        
        public virtual int Read(ByteBuf buf)
        {
            throw new NotImplementedException();
        }
    }//class MapBaseDB

    #region 场景功能区配置

    /// <summary>
    /// 地图功能区数据
    /// </summary>
    public class MapFuncAreaDB
    {
        public int id { get; set; }
        public int sceneid { get; set; }
        public int x { get; set; }
        public int y { get; set; }

        float mRadius;
        public float radius
        {
            get { return mRadius; }
            // Scales by 1/50 only, without BoxTemplateDB's 0.9 factor: assigning 100 stores 2.
            set { mRadius = value / 50f; }
        }

        public bool mapEntrance { get; set; }
        public int func { get; set; }

        /// <summary>
        /// Cache for position, with Vector2.zero as the not-yet-computed marker, so a result of
        /// exactly zero is recomputed on each read.
        /// </summary>
        Vector2 mPosition = Vector2.zero;
        public Vector2 position
        {
            get
            {
                if (mPosition == Vector2.zero)
                {
                    // Converts grid cell x,y of scene sceneid through MapTools. Because the result
                    // is cached, x, y and sceneid should be set before the first read; later
                    // changes to them are not picked up.
                    mPosition = MapTools.CoordToPosition(new Point(x, y),sceneid);
                }
                return mPosition;
            }
        }

        public string param { get; set; }
        public bool triggered { get; set; }
        public string backPosition { get; set; }
    }

    #endregion //场景功能区配置


    /// <summary>
    /// 传送门配置表
    /// </summary>
    public class PortalDB : IDB
    {
        public int id { get; set; }

        /// <summary>
        /// 传送门名称
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 传送门名称图片
        /// </summary>
        public string nameImage { get; set; }

        /// <summary>
        /// 资源
        /// </summary>
        public string asset { get; set; }

        /// <summary>
        /// 方向，0默认，客户端自行计算角色进入方向
        /// </summary>
        public int rotation { get; set; }

        /// <summary>
        /// 源场景
        /// </summary>
        public int fromSceneID { get; set; }

        /// <summary>
        /// 源场景坐标X
        /// </summary>
        public int fromX { get; set; }

        /// <summary>
        /// 源场景坐标Y
        /// </summary>
        public int fromY { get; set; }

        /// <summary>
        /// 源场景半径
        /// </summary>
        public int fromRadius { get; set; }

        /// <summary>
        /// 目标场景
        /// </summary>
        public int toSceneID { get; set; }

        /// <summary>
        /// 目标场景坐标X
        /// </summary>
        public int toX { get; set; }

        /// <summary>
        /// 目标场景坐标Y
        /// </summary>
        public int toY { get; set; }

        /// <summary>
        /// 觉醒等级限制
        /// </summary>
        public int awakenLevel { get; set; }

        /// <summary>
        /// 传送门图标在右侧的work
        /// </summary>
        public int postIndex { get; set; }

        /// <summary>
        /// 传送门是否开启,0关闭，1开启
        /// </summary>
        public int open { get; set; }

        /// <summary>
        /// Reads 15 fields in declaration order: id; name, nameImage and asset as strings; then
        /// eleven ints from rotation to open. The order must match the table layout exactly.
        /// </summary>
        public int Read(ByteBuf buf)
        {
            // 传送门配置表 
            id = buf.ReadInt();
            name = buf.ReadUTFString();
            nameImage = buf.ReadUTFString();
            asset = buf.ReadUTFString();
            rotation = buf.ReadInt();
            fromSceneID = buf.ReadInt();
            fromX = buf.ReadInt();
            fromY = buf.ReadInt();
            fromRadius = buf.ReadInt();
            toSceneID = buf.ReadInt();
            toX = buf.ReadInt();
            toY = buf.ReadInt();
            awakenLevel = buf.ReadInt();
            postIndex = buf.ReadInt();
            open = buf.ReadInt();
            return id;
        }
    }

    /// <summary>
    /// 触发器表
    /// </summary>
    public class TriggerDB : IDB
    {
         public int id { get; set; }
         public string asset { get; set; }
         public string name { get; set; }
         public int touchType { get; set; }
         public int successType { get; set; }
         public int radius { get; set; }
         /// <summary>
         /// Reads id, then asset and name as strings, then touchType, successType and radius as
         /// ints. radius is stored as read, without the scaling BoxTemplateDB and MapFuncAreaDB
         /// apply.
         /// </summary>
         public int Read(ByteBuf buf)
         {     // 触发器表 
id = buf.ReadInt();
asset = buf.ReadUTFString();
name = buf.ReadUTFString();
touchType = buf.ReadInt();
successType = buf.ReadInt();
radius = buf.ReadInt();
return id;
         }
    }

    /// <summary>
    /// 墙表
    /// </summary>
    public class WallDB : IDB
    {
         public int id { get; set; }
         public int shapeType { get; set; }
         public string shapeValue { get; set; }
         public int effect { get; set; }
         public int collisionEffect { get; set; }
         /// <summary>
         /// Reads id and shapeType, then shapeValue as text, then effect and collisionEffect;
         /// shapeValue is stored unparsed.
         /// </summary>
         public int Read(ByteBuf buf)
         {     // 墙表 
id = buf.ReadInt();
shapeType = buf.ReadInt();
shapeValue = buf.ReadUTFString();
effect = buf.ReadInt();
collisionEffect = buf.ReadInt();
return id;
         }
    }

}
