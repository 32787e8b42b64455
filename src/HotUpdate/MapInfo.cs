/*
 * Holds a map's saved description and reads or writes it as a binary stream through ByteBuf:
 * lighting, grid layout, height-map ranges, server grid, cells, items, lightmap data and shadow
 * matrices. MapInfo.Read checks a five-byte tag and reads the stored code version, then reads each
 * section in a fixed order. Arrays go through MapSerializationUtil, and each nested struct or
 * class uses its own IMapSerialization Read and Write. Write always stamps the current code
 * version and emits the version-gated tail fields. Read skips those tail fields for older streams,
 * so old files still load. Fields marked NonSerialized on cells and items carry runtime loading
 * state only.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate
{
    [Serializable]
    public class MapInfo : IMapSerialization<MapInfo>
    {
        /// <summary>
        /// Write stamps this value into every stream. Read compares the stored codeVersion with
        /// 104, 105 and this value to decide which trailing fields are present.
        /// </summary>
        public const int CUR_CODE_VERSION = 106;
        public string mapName;
        public string skyboxMaterial; // 没用
        public GVector4 cameraBgColor;
        public bool hasFog; // 没用
        public GVector4 fogColor; // 没用
        public int fogMode; // 没用
        public float fogStart; // 没用
        public float fogEnd; // 没用
        public float fogDensity; // 没用
        public GVector4 ambientLight;
        public int ambientMode;
        public bool hasLight;
        public GVector4 lightColor;
        public float lightIntensity;
        public GVector4 lightRot;

        /// <summary>
        /// These initializers are the values left when hasLight is false, because Read only assigns
        /// the shadow settings inside the hasLight block.
        /// </summary>
        public float shadowStrength = 1;
        public float shadowBias = 0.05f;
        public float shadowNormalBias = 0.4f;
        public float shadowNearPlane = 0.2f;

        public bool hasIndirectLight;
        public GVector4 indirectLightColor;
        public float indirectLightIntensity;
        public GVector4 indirectLightRot;
        public LayerMask indirectMask;

        public bool hasIndirect2Light;
        public GVector4 indirect2LightColor;
        public float indirect2LightIntensity;
        public GVector4 indirect2LightRot;
        public LayerMask indirect2Mask;

        public string postEffectSetting;//后处理配置，存公共目录，通过commonpath下的id访问
        
        public string pathInfoAbSetting;//ab资源路径信息
        public string pathInfoLocalSetting;//本地资源路径信息

        /// <summary>
        /// x is the grid origin on world X and y is the origin on world Z. MapCull places cell (i,
        /// j) at centre ((i+0.5)*cellSize + x, (j+0.5)*cellSize + y). With cellSize 10 and origin
        /// (-100, -50), cell (2, 3) is centred at (-75, -15).
        /// </summary>
        public GVector2 originPos;
        public int xCellCount;
        public int zCellCount;
        public float cellSize;

        public float heightMapOriX;
        public float heightMapOriZ;
        public float heightMapSizeX;
        public float heightMapSizeZ;
        public float heightMapMinY;
        public float heightMapSizeY;
        public float landMapSizeY;
        public float landMapMinY;

        // server部分，记录起点和坐标格数量
        public GVector2 originPosServer;
        public int xCellCountServer;
        public int zCellCountServer;

        /// <summary>
        /// Total number of grid cells. MapCull keys a cell as j*xCellCount + i and keeps only keys
        /// below this value. With a 40 by 30 grid, CellCount is 1200 and cell (5, 2) has key 85.
        /// </summary>
        public int CellCount
        {
            get
            {
                return xCellCount * zCellCount;
            }
        }

        public MapCellInfo[] cells;
        public MapLayerInfo[] layers; // 没用
        /// <summary>
        /// The values in MapCellInfo.itemsNum are used by MapCull as direct indexes into this
        /// array.
        /// </summary>
        public MapItemInfo[] items;
        public MapObjectInfo[] walls; // 没用
        public MapObjectInfo[] cameraObjects; // 没用
        /// <summary>
        /// Not part of the binary stream: Read never sets it and Write never emits it.
        /// </summary>
        [NonSerialized]
        public UnityEngine.Texture2D heightTexture2D;

        [NonSerialized] public MapLocalPathInfo pathItemSetting;

        /// <summary>
        /// The flag byte and all twelve columns are written every time. Read only reads them when
        /// the stored codeVersion is 104 or higher.
        /// </summary>
        public bool hasMapMatrixVP;
        public GVector4 shadowVpColumn0;
        public GVector4 shadowVpColumn1;
        public GVector4 shadowVpColumn2;
        public GVector4 shadowVpColumn3;
        public GVector4 shadowVpColumn4;
        public GVector4 shadowVpColumn5;
        public GVector4 shadowVpColumn6;
        public GVector4 shadowVpColumn7;
        public GVector4 landDownVpColumn0;
        public GVector4 landDownVpColumn1;
        public GVector4 landDownVpColumn2;
        public GVector4 landDownVpColumn3;
        /// <summary>
        /// Holds the code version read from the stream. Write ignores it and always emits
        /// CUR_CODE_VERSION, while version is carried through unchanged.
        /// </summary>
        public int codeVersion;
        public ulong version; 

        public string lightmapDataInfo;
        public MapLightBakingOutput lightBakingOutput;

        /// <summary>
        /// The stream has no field tags, so every value must be read in exactly the order Write
        /// emits it. A single extra or missing read shifts every value after it.
        /// </summary>
        public void Read(ByteBuf bytes, int usectx = 0)
        {
            // On a tag mismatch, Read returns after consuming the five bytes and before assigning
            // any field, so the object keeps whatever values it already had.
            var headByte = bytes.ReadBytes(5);
            if (headByte[0] != 'S' || headByte[1] != 'Y' || headByte[2] != 'M' || headByte[3] != 'A' ||
                headByte[4] != 'P') return;
            codeVersion = bytes.ReadInt();
            version = bytes.ReadULong();
            mapName = bytes.ReadUTFString();
            skyboxMaterial = bytes.ReadUTFString();
            cameraBgColor.Read(bytes);
            ambientLight.Read(bytes);
            ambientMode = bytes.ReadInt();
            // A flag is one byte, and only the value 1 means true. Any other byte leaves the flag
            // false and skips the block that follows.
            hasLight = bytes.ReadByte() == 1;
            if (hasLight)
            {
                lightColor.Read(bytes);
                lightIntensity = bytes.ReadFloat();
                lightRot.Read(bytes);
                shadowStrength = bytes.ReadFloat();
                shadowBias = bytes.ReadFloat();
                shadowNormalBias = bytes.ReadFloat();
                shadowNearPlane = bytes.ReadFloat();
            }
            hasIndirectLight = bytes.ReadByte() == 1;
            if (hasIndirectLight)
            {
                indirectLightColor.Read(bytes);
                indirectLightIntensity = bytes.ReadFloat();
                indirectLightRot.Read(bytes);
                // The int read here becomes a LayerMask through Unity's implicit conversion. Write
                // converts it back to an int the same way.
                indirectMask = bytes.ReadInt();
            }
            hasIndirect2Light = bytes.ReadByte() == 1;
            if (hasIndirect2Light)
            {
                indirect2LightColor.Read(bytes, codeVersion);
                indirect2LightIntensity = bytes.ReadFloat();
                indirect2LightRot.Read(bytes, codeVersion);
                indirect2Mask = bytes.ReadInt();
            }
            postEffectSetting = bytes.ReadUTFString();
            // The local setting is read before the ab setting, the reverse of the field
            // declaration order. Write uses this same order, so both sides must change together.
            pathInfoLocalSetting = bytes.ReadUTFString();
            pathInfoAbSetting = bytes.ReadUTFString();

            originPos.Read(bytes, codeVersion);
            xCellCount = bytes.ReadInt();
            zCellCount = bytes.ReadInt();
            cellSize = bytes.ReadFloat();

            //heightMapInfo
            heightMapOriX = bytes.ReadFloat();
            heightMapOriZ = bytes.ReadFloat();
            heightMapSizeX = bytes.ReadFloat();
            heightMapSizeZ = bytes.ReadFloat();
            // SizeY comes before MinY in the stream. Write emits them in the same order.
            heightMapSizeY = bytes.ReadFloat();
            heightMapMinY = bytes.ReadFloat();

            // server
            originPosServer.Read(bytes, codeVersion);
            xCellCountServer = bytes.ReadInt();
            zCellCountServer = bytes.ReadInt();

            // The five arrays follow each other in this order, each with the element's own Read.
            // Write uses the same sequence.
            cells = MapSerializationUtil.ReadArray<MapCellInfo>(bytes, codeVersion);
            layers = MapSerializationUtil.ReadArray<MapLayerInfo>(bytes, codeVersion);
            items = MapSerializationUtil.ReadArray<MapItemInfo>(bytes, codeVersion);
            walls = MapSerializationUtil.ReadArray<MapObjectInfo>(bytes, codeVersion);
            cameraObjects = MapSerializationUtil.ReadArray<MapObjectInfo>(bytes, codeVersion);

            lightmapDataInfo = bytes.ReadUTFString();
            lightBakingOutput.Read(bytes, codeVersion);

            // Streams older than 104 stop before the matrix block, so these fields keep their
            // previous values.
            if (codeVersion >= 104)
            {
                hasMapMatrixVP = bytes.ReadByte() == 1;
                shadowVpColumn0.Read(bytes);
                shadowVpColumn1.Read(bytes);
                shadowVpColumn2.Read(bytes);
                shadowVpColumn3.Read(bytes);
                shadowVpColumn4.Read(bytes);
                shadowVpColumn5.Read(bytes);
                shadowVpColumn6.Read(bytes);
                shadowVpColumn7.Read(bytes);
                landDownVpColumn0.Read(bytes);
                landDownVpColumn1.Read(bytes);
                landDownVpColumn2.Read(bytes);
                landDownVpColumn3.Read(bytes);
            }

            // The land-map Y range exists only in streams stamped with version 106 or later. For
            // older streams, both floats keep their previous values.
            if (codeVersion >= CUR_CODE_VERSION)
            {
                landMapSizeY = bytes.ReadFloat();
                landMapMinY = bytes.ReadFloat();
            }
        }

        /// <summary>
        /// Null or empty strings are written as empty strings. Each light block is preceded by a 0
        /// or 1 flag byte, and the block's data follows only when the flag is 1, matching the
        /// checks in Read.
        /// </summary>
        public void Write(ByteBuf bytes)
        {
            bytes.WriteByte((byte)'S');
            bytes.WriteByte((byte)'Y');
            bytes.WriteByte((byte)'M');
            bytes.WriteByte((byte)'A');
            bytes.WriteByte((byte)'P');
            // code
            bytes.WriteInt(CUR_CODE_VERSION);
            // version
            bytes.WriteULong(version);
            // name
            bytes.WriteUTFString(string.IsNullOrEmpty(mapName) ? string.Empty : mapName);
            // sky
            bytes.WriteUTFString(string.IsNullOrEmpty(skyboxMaterial) ? string.Empty : skyboxMaterial);
            cameraBgColor.Write(bytes);

            // light
            ambientLight.Write(bytes);
            bytes.WriteInt(ambientMode);
            if (hasLight)
            {
                bytes.WriteByte((byte)1);
                lightColor.Write(bytes);
                bytes.WriteFloat(lightIntensity);
                lightRot.Write(bytes);
                bytes.WriteFloat(shadowStrength);
                bytes.WriteFloat(shadowBias);
                bytes.WriteFloat(shadowNormalBias);
                bytes.WriteFloat(shadowNearPlane);
            }
            else
            {
                bytes.WriteByte((byte)0);
            }
            if (hasIndirectLight)
            {
                bytes.WriteByte((byte)1);
                indirectLightColor.Write(bytes);
                bytes.WriteFloat(indirectLightIntensity);
                indirectLightRot.Write(bytes);
                bytes.WriteInt(indirectMask);
            }
            else
            {
                bytes.WriteByte((byte)0);
            }
            if (hasIndirect2Light)
            {
                bytes.WriteByte((byte)1);
                indirect2LightColor.Write(bytes);
                bytes.WriteFloat(indirect2LightIntensity);
                indirect2LightRot.Write(bytes);
                bytes.WriteInt(indirect2Mask);
            }
            else
            {
                bytes.WriteByte((byte)0);
            }
            
            bytes.WriteUTFString(string.IsNullOrEmpty(postEffectSetting) ? string.Empty : postEffectSetting);
            bytes.WriteUTFString(string.IsNullOrEmpty(pathInfoLocalSetting) ? string.Empty : pathInfoLocalSetting);
            bytes.WriteUTFString(string.IsNullOrEmpty(pathInfoAbSetting) ? string.Empty : pathInfoAbSetting);
            originPos.Write(bytes);
            bytes.WriteInt(xCellCount);
            bytes.WriteInt(zCellCount);
            bytes.WriteFloat(cellSize);
            bytes.WriteFloat(heightMapOriX);
            bytes.WriteFloat(heightMapOriZ);
            bytes.WriteFloat(heightMapSizeX);
            bytes.WriteFloat(heightMapSizeZ);
            bytes.WriteFloat(heightMapSizeY);
            bytes.WriteFloat(heightMapMinY);

            // server
            originPosServer.Write(bytes);
            bytes.WriteInt(xCellCountServer);
            bytes.WriteInt(zCellCountServer);

            MapSerializationUtil.WriteArray<MapCellInfo>(bytes, cells);
            MapSerializationUtil.WriteArray<MapLayerInfo>(bytes, layers);
            MapSerializationUtil.WriteArray<MapItemInfo>(bytes, items);
            MapSerializationUtil.WriteArray<MapObjectInfo>(bytes, walls);
            MapSerializationUtil.WriteArray<MapObjectInfo>(bytes, cameraObjects);

            bytes.WriteUTFString(string.IsNullOrEmpty(lightmapDataInfo) ? string.Empty : lightmapDataInfo);
            lightBakingOutput.Write(bytes);

            // This block has no condition in Write because the stamped version is always at least
            // 104, which is the version Read checks before reading it.
            bytes.WriteByte(hasMapMatrixVP ? (byte)1 : (byte)0);
            shadowVpColumn0.Write(bytes);
            shadowVpColumn1.Write(bytes);
            shadowVpColumn2.Write(bytes);
            shadowVpColumn3.Write(bytes);
            shadowVpColumn4.Write(bytes);
            shadowVpColumn5.Write(bytes);
            shadowVpColumn6.Write(bytes);
            shadowVpColumn7.Write(bytes);
            landDownVpColumn0.Write(bytes);
            landDownVpColumn1.Write(bytes);
            landDownVpColumn2.Write(bytes);
            landDownVpColumn3.Write(bytes);

            // Written last, matching the final block that Read reads when the version is 106 or
            // later.
            bytes.WriteFloat(landMapSizeY);
            bytes.WriteFloat(landMapMinY);
        }
    }

    /// <summary>
    /// A serializable mirror of Unity's LightBakingOutput, with both enums stored as ints. The
    /// implicit operators below copy all five fields in each direction.
    /// </summary>
    [Serializable]
    public struct MapLightBakingOutput : IMapSerialization<MapLightBakingOutput>
    {
        public int probeOcclusionLightIndex;
        public int occlusionMaskChannel;
        public LightmapBakeType lightmapBakeType;
        public MixedLightingMode mixedLightingMode;
        public bool isBaked;

        public void Read(ByteBuf bytes, int codeVersion)
        {
            probeOcclusionLightIndex = bytes.ReadInt();
            occlusionMaskChannel = bytes.ReadInt();
            lightmapBakeType = (LightmapBakeType)bytes.ReadInt();
            mixedLightingMode = (MixedLightingMode)bytes.ReadInt();
            // Only a stored byte of 1 counts as baked. Write emits 1 or 0.
            isBaked = bytes.ReadByte() == 1;
        }

        public void Write(ByteBuf bytes)
        {
            bytes.WriteInt(probeOcclusionLightIndex);
            bytes.WriteInt(occlusionMaskChannel);
            bytes.WriteInt((int)lightmapBakeType);
            bytes.WriteInt((int)mixedLightingMode);
            bytes.WriteByte(isBaked ? (byte)1 : (byte)0);
        }

        /// <summary>
        /// Lets a Unity LightBakingOutput be assigned straight to a MapLightBakingOutput field by
        /// copying each field.
        /// </summary>
        public static implicit operator MapLightBakingOutput(LightBakingOutput v)
        {
            return new MapLightBakingOutput
            {
                probeOcclusionLightIndex = v.probeOcclusionLightIndex,
                occlusionMaskChannel = v.occlusionMaskChannel,
                lightmapBakeType = v.lightmapBakeType,
                mixedLightingMode = v.mixedLightingMode,
                isBaked = v.isBaked
            };
        }

        /// <summary>
        /// The reverse copy, so a saved value can be assigned back wherever Unity expects a
        /// LightBakingOutput.
        /// </summary>
        public static implicit operator LightBakingOutput(MapLightBakingOutput v)
        {
            return new LightBakingOutput
            {
                probeOcclusionLightIndex = v.probeOcclusionLightIndex,
                occlusionMaskChannel = v.occlusionMaskChannel,
                lightmapBakeType = v.lightmapBakeType,
                mixedLightingMode = v.mixedLightingMode,
                isBaked = v.isBaked
            };
        }
    }

    /// <summary>
    /// A serializable container holding a list of map names and a list of server grid sizes.
    /// </summary>
    [Serializable]
    public class MapSizeSummary
    {
        public List<string> mapNameList;
        public List<MapSizeInfo> mapSizeList;
    }

    /// <summary>
    /// Two values are equal when the server origin and both server cell counts match, which lets
    /// identical sizes be compared or used as dictionary keys.
    /// </summary>
    [Serializable]
    public struct MapSizeInfo : IEquatable<MapSizeInfo>
    {
        public GVector2 originPosServer;
        public int xCellCountServer;
        public int zCellCountServer;
        public bool Equals(MapSizeInfo other)
        {
            return originPosServer.Equals(other.originPosServer) && xCellCountServer == other.xCellCountServer && zCellCountServer == other.zCellCountServer;
        }

        public override bool Equals(object obj)
        {
            return obj is MapSizeInfo && Equals((MapSizeInfo)obj);
        }

        public override int GetHashCode()
        {
            // Combines the three fields with the multiplier 397. Taking the origin's hash as 0,
            // with x count 2 and z count 3: (0*397)^2 is 2, 2*397 is 794, and 794^3 is 793.
            return (((originPosServer.GetHashCode() * 397) ^ xCellCountServer) * 397 ) ^ zCellCountServer;
        }
    }

    /// <summary>
    /// One grid cell. itemsNum lists indexes into MapInfo.items. Write calls itemsNum.ToArray, so
    /// itemsNum must not be null when saving.
    /// </summary>
    [Serializable]
    public class MapCellInfo : IMapSerialization<MapCellInfo>
    {
        public int num;
        public List<int> itemsNum;
        public bool canStaticBatching;


        /// <summary>
        /// Runtime loading state only. It is not read from or written to the stream.
        /// </summary>
        [NonSerialized]
        public bool isOpen = false;
        [NonSerialized]
        public int loadedItems = 0;

        [NonSerialized]
        public Dictionary<GameObject, List<MapItemInfo>> gameobjNumDic = null;
        [NonSerialized]
        public List<MapItemInfo> finalItemList = null;
        [NonSerialized]
        public bool IsInstanced = false;

        /// <summary>
        /// itemLoadWraps and itemLoadWrapList are created together and kept in step: the dictionary
        /// gives lookup by objectNum, and the list keeps insertion order.
        /// </summary>
        [NonSerialized]
        public Dictionary<int, MapItemLoadWrap> itemLoadWraps = null;

        [NonSerialized]
        public List<MapItemLoadWrap> itemLoadWrapList = null;

        public void Read(ByteBuf bytes, int codeVersion)
        {
            num = bytes.ReadInt();
            itemsNum = new List<int>(MapSerializationUtil.ReadArray(bytes));
            canStaticBatching = bytes.ReadByte() == 1;
        }

        public void Write(ByteBuf bytes)
        {
            bytes.WriteInt(num);
            MapSerializationUtil.WriteArray(bytes, itemsNum.ToArray());
            bytes.WriteByte(canStaticBatching ? (byte)1 : (byte)0);
        }

        public bool ContainsWrap(int itemNum)
        {
            return itemLoadWraps != null && itemLoadWraps.ContainsKey(itemNum);
        }

        /// <summary>
        /// Both collections are created on the first add. A wrap whose objectNum is already present
        /// is ignored, so the first wrap for a number is kept.
        /// </summary>
        public void Addwrap(MapItemLoadWrap wrap)
        {
            if (itemLoadWraps == null)
            {
                itemLoadWraps = new Dictionary<int, MapItemLoadWrap>();
                itemLoadWrapList = new List<MapItemLoadWrap>();
            }
            if (!itemLoadWraps.ContainsKey(wrap.objectNum))
            {
                itemLoadWraps.Add(wrap.objectNum, wrap);
                itemLoadWrapList.Add(wrap);
            }
        }

        /// <summary>
        /// Numbers with no wrap are skipped. Each match is removed from both the list and the
        /// dictionary so the two stay in step.
        /// </summary>
        public void RemoveWraps(List<int> itemNums)
        {
            if (itemLoadWraps == null) return;
            for (int i = 0; i < itemNums.Count; i++)
            {
                MapItemLoadWrap wrap;
                if (itemLoadWraps.TryGetValue(itemNums[i], out wrap))
                {
                    itemLoadWrapList.Remove(wrap);
                    itemLoadWraps.Remove(itemNums[i]);
                }
            }
        }

        /// <summary>
        /// Empties both collections but keeps their instances for reuse.
        /// </summary>
        public void ClearWraps()
        {
            if (itemLoadWraps != null)
            {
                itemLoadWraps.Clear();
                itemLoadWrapList.Clear();
            }
        }
    }

    /// <summary>
    /// One placed object. rangeOfVisibility defaults to 1000 for streams older than 105. In
    /// MapCull, a range of 5 hides the item beyond 40 units in one overload, and beyond 50 units in
    /// the squared check when the scale is 1.
    /// </summary>
    [Serializable]
    public class MapItemInfo : IMapSerialization<MapItemInfo>
    {
        public int objNum;
        public string prefabName;
        public OriginLayer parentLayer;
        public string extRes;
        public float rangeOfVisibility = 1000;

        /// <summary>
        /// Runtime state only, not part of the stream.
        /// </summary>
        [NonSerialized]
        public int useCount = 0;
        [NonSerialized]
        public int loadingState = -1;
        [NonSerialized]
        public GameObject go;
        [NonSerialized]
        public bool batched;
        [NonSerialized]
        public bool gpuInstance;
        [NonSerialized]
        public bool culled;

        public GVector3 pos;
        public GVector3 rot;
        public GVector3 scale;
        public GVector2[] batchIndex;
        public int[] lightmapIndexes;
        public GVector4[] lightmapScaleOffsets;
        public int[] realtimeLightmapIndexes;
        public GVector4[] realtimeLightmapScaleOffsets;

        public void Read(ByteBuf bytes, int codeVersion)
        {
            objNum = bytes.ReadInt();
            prefabName = bytes.ReadUTFString();
            // The layer is stored as a single byte, so OriginLayer values above 255 would not
            // survive a round trip.
            parentLayer = (OriginLayer)bytes.ReadByte();
            extRes = bytes.ReadUTFString();

            pos.Read(bytes);
            rot.Read(bytes);
            scale.Read(bytes);

            batchIndex = MapSerializationUtil.ReadArray<GVector2>(bytes, codeVersion);
            lightmapIndexes = MapSerializationUtil.ReadArray(bytes);
            lightmapScaleOffsets = MapSerializationUtil.ReadArray<GVector4>(bytes, codeVersion);

            // Older streams have no range value, so the field keeps its default of 1000.
            if (codeVersion >= 105)
            {
                rangeOfVisibility = bytes.ReadFloat();
            }
        }

        public void Write(ByteBuf bytes)
        {
            bytes.WriteInt(objNum);
            bytes.WriteUTFString(string.IsNullOrEmpty(prefabName) ? string.Empty : prefabName);
            bytes.WriteByte((byte)parentLayer);
            bytes.WriteUTFString(string.IsNullOrEmpty(extRes) ? string.Empty : extRes);

            pos.Write(bytes);
            rot.Write(bytes);
            scale.Write(bytes);

            MapSerializationUtil.WriteArray(bytes, batchIndex);
            MapSerializationUtil.WriteArray(bytes, lightmapIndexes);
            MapSerializationUtil.WriteArray(bytes, lightmapScaleOffsets);

            bytes.WriteFloat(rangeOfVisibility);
        }
    }

    /// <summary>
    /// A named prefab with position, rotation and scale, written as two strings followed by three
    /// vectors.
    /// </summary>
    [Serializable]
    public struct MapObjectInfo : IMapSerialization<MapObjectInfo>
    {
        public string name;
        public string prefab;
        public GVector3 pos;
        public GVector3 rot;
        public GVector3 scale;

        public void Read(ByteBuf bytes, int codeVersion)
        {
            name = bytes.ReadUTFString();
            prefab = bytes.ReadUTFString();
            pos.Read(bytes, codeVersion);
            rot.Read(bytes, codeVersion);
            scale.Read(bytes, codeVersion);
        }

        public void Write(ByteBuf bytes)
        {
            bytes.WriteUTFString(string.IsNullOrEmpty(name) ? string.Empty : name);
            bytes.WriteUTFString(string.IsNullOrEmpty(prefab) ? string.Empty : prefab);
            pos.Write(bytes);
            rot.Write(bytes);
            scale.Write(bytes);
        }
    }

    /// <summary>
    /// Unlike MapItemInfo, the parent layer byte is written after the transform here. Read and
    /// Write follow this layout.
    /// </summary>
    [Serializable]
    public struct MapLayerInfo : IMapSerialization<MapLayerInfo>
    {
        public string layerName;
        public GVector3 pos;
        public GVector3 rot;
        public GVector3 scale;

        public OriginLayer parentLayer;

        public void Read(ByteBuf bytes, int codeVersion)
        {
            layerName = bytes.ReadUTFString();
            pos.Read(bytes);
            rot.Read(bytes);
            scale.Read(bytes);
            parentLayer = (OriginLayer)bytes.ReadByte();
        }

        public void Write(ByteBuf bytes)
        {
            bytes.WriteUTFString(string.IsNullOrEmpty(layerName) ? string.Empty : layerName);
            pos.Write(bytes);
            rot.Write(bytes);
            scale.Write(bytes);
            bytes.WriteByte((byte)parentLayer);
        }
    }

    /// <summary>
    /// A plain float mirror of Vector3 with x, y, z stream order. Read takes an optional second
    /// argument that it ignores, so callers can pass codeVersion or leave it out.
    /// </summary>
    [Serializable]
    public struct GVector3 : IMapSerialization<GVector3>
    {
        public float x;
        public float y;
        public float z;

        public GVector3(Vector3 vec)
        {
            x = vec.x;
            y = vec.y;
            z = vec.z;
        }

        public Vector3 ToVector3()
        {
            return new Vector3(x, y, z);
        }

        public void Read(ByteBuf bytes, int a = 0)
        {
            x = bytes.ReadFloat();
            y = bytes.ReadFloat();
            z = bytes.ReadFloat();
        }

        public void Write(ByteBuf bytes)
        {
            bytes.WriteFloat(x);
            bytes.WriteFloat(y);
            bytes.WriteFloat(z);
        }
    }

    /// <summary>
    /// Two floats in x, y order. MapInfo uses it for grid origins, where y holds the world Z
    /// coordinate.
    /// </summary>
    [Serializable]
    public struct GVector2 : IMapSerialization<GVector2>
    {
        public float x;
        public float y;

        public GVector2(Vector2 vec)
        {
            x = vec.x;
            y = vec.y;
        }

        public GVector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public Vector2 ToVector2()
        {
            return new Vector2(x, y);
        }

        public void Read(ByteBuf bytes, int a = 0)
        {
            x = bytes.ReadFloat();
            y = bytes.ReadFloat();
        }

        public void Write(ByteBuf bytes)
        {
            bytes.WriteFloat(x);
            bytes.WriteFloat(y);
        }
    }

    /// <summary>
    /// Four floats in x, y, z, w order, used for colours, rotations, scale-offsets and matrix
    /// columns.
    /// </summary>
    [Serializable]
    public struct GVector4 : IMapSerialization<GVector4>
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public GVector4(Vector4 vec)
        {
            x = vec.x;
            y = vec.y;
            z = vec.z;
            w = vec.w;
        }

        public GVector4(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public Vector4 ToVector4()
        {
            return new Vector4(x, y, z, w);
        }

        public void Read(ByteBuf bytes, int a = 0)
        {
            x = bytes.ReadFloat();
            y = bytes.ReadFloat();
            z = bytes.ReadFloat();
            w = bytes.ReadFloat();
        }

        public void Write(ByteBuf bytes)
        {
            bytes.WriteFloat(x);
            bytes.WriteFloat(y);
            bytes.WriteFloat(z);
            bytes.WriteFloat(w);
        }
    }
}
