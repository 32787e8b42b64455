/*
 * Plain data holders: GetSpriteEvent carries a sprite name, an optional panel name and a slot for
 * the resolved Sprite, while AtlasReference pairs an Addressables atlas load handle with its
 * loaded atlas and a reference count.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Spine.Unity;
using asap.core;
using cfg;
using GameCore;
using UnityEngine.U2D;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.AddressableAssets;
using PlayFab;
using Newtonsoft.Json;
using Random = UnityEngine.Random;

public class GetSpriteEvent
{
    public string spriteName;
    public string panelName;
    public Sprite sprite;

    public GetSpriteEvent() { }
    public GetSpriteEvent(string spriteName , string panelName = "")
    {
        this.spriteName = spriteName;
        this.panelName = panelName;
    }
}


public class AtlasReference
{
    public AsyncOperationHandle<SpriteAtlas> handle;
    public SpriteAtlas spriteAtlas;
    public int referenceCount;
}
