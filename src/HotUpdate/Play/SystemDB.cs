/*
 * Holds one record describing a system entry, read from a ByteBuf by Read, with its flags, icon
 * placement and two sets of opening conditions. IsAdaptiveSDK checks whether a given SDK type may
 * use the entry. On the first call that finds text in sdkType, it parses that text into msdkType
 * and then clears sdkType.
 */
using System;

namespace HotUpdate.Play
{
public class SystemDB:IDB
{
  
    public int id { get; set; }
    public string name { get; set; }
    public int systemId { get; set; }
    public string sdkType { get; set; }
    public bool isHotfix { get; set; }
    /// <summary>
    /// Parsed form of sdkType; null means no restriction, so every type is accepted.
    /// </summary>
    private int[] msdkType;
    public bool IsAdaptiveSDK(int type)
    {
        // Runs only while sdkType is non-null; clearing it below makes this a one-time parse, and
        // a later assignment to sdkType triggers a fresh one.
        if (sdkType != null)
        {
            // Empty text leaves msdkType as it was, which is null on a fresh object and so accepts
            // every type.
            if (!string.IsNullOrEmpty(sdkType))
            {
                msdkType = sdkType.ToIntArr('=');
            }
            sdkType = null;
        }

        // If ToIntArr gives {1, 3}, type 3 returns true and type 2 returns false; with no list,
        // every type returns true.
        return msdkType == null || Array.IndexOf<int>(msdkType, type) != -1;
    }
    public bool mainEntrance { get; set; }
    public bool isShowUnOpenIcon { get; set; }
    public int iconRegion { get; set; }
    public int iconRow { get; set; }
    public bool defualShow { get; set; }
    public string openItem { get; set; }
    public int openingType { get; set; }
    public int openingParam { get; set; }
    public int extraArg { get; set; }
    public int openingType2 { get; set; }
    public int openingParam2 { get; set; }
    public int extraArg2 { get; set; }
    public bool triggerUI { get; set; }

    /// <summary>
    /// 默认机制开启为在主地图中开启，如果设置为非主地图开启，则该选项必填
    ///雷电大冒险不弹红包
    /// </summary>
    public bool triggerInNormalMap { get; set; }
    public bool flight { get; set; }
    public int guidId { get; set; }
    public bool temporaryClose { get; set; }
    public bool iosAudit { get; set; }
    public bool isAutoOpen { get; set; }
    public string showIcon { get; set; }
    public string icon { get; set; }
    public string objName { get; set; }
    public string desc { get; set; }

    /// <summary>
    /// 根据页签冒险度编号
    /// </summary>
    public string adventureCount { get; set; }

    /// <summary>
    /// 是否需要特效
    /// </summary>
    public bool isPlayEffect { get; set; }

    public  int Read(ByteBuf buf) 
    {
        
        id = buf.ReadInt();
        name = buf.ReadUTFString();
        systemId = buf.ReadInt();
        sdkType = buf.ReadUTFString();
        // Flags are stored as bytes, and any value above zero means true.
        isHotfix = buf.ReadByte() > 0;
        mainEntrance = buf.ReadByte() > 0;
        isShowUnOpenIcon = buf.ReadByte() > 0;
        iconRegion = buf.ReadInt();
        iconRow = buf.ReadInt();
        defualShow = buf.ReadByte() > 0;
        openItem = buf.ReadUTFString();
        // Two opening triples, each a type, a param and an extra argument, are read as six
        // consecutive ints.
        openingType = buf.ReadInt();
        openingParam = buf.ReadInt();
        extraArg = buf.ReadInt();
        openingType2 = buf.ReadInt();
        openingParam2 = buf.ReadInt();
        extraArg2 = buf.ReadInt();
        triggerUI = buf.ReadByte() > 0;
        triggerInNormalMap = buf.ReadByte() > 0;
        flight = buf.ReadByte() > 0;
        guidId = buf.ReadInt();
        temporaryClose = buf.ReadByte() > 0;
        iosAudit = buf.ReadByte() > 0;
        isAutoOpen = buf.ReadByte() > 0;
        showIcon = buf.ReadUTFString();
        icon = buf.ReadUTFString();
        objName = buf.ReadUTFString();
        desc = buf.ReadUTFString();
        adventureCount = buf.ReadUTFString();
        isPlayEffect = buf.ReadByte() > 0;

        return id;
    }
}
}
