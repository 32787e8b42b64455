/*
 * Resolves UI sprites by name and assigns them to Image components. Each result is cached in a
 * per-panel dictionary so that a panel's sprites can be released together. The sprite name picks
 * the source: "separate_" names load one by one through Addressables, "atlas_<key>_..." names come
 * from a reference-counted atlas at address "UIResAtlas_<key>", and any other name is read from
 * the shared UIResAtlas atlas. LoadAtlas must run first, because it sets the default avatar, loads
 * that shared atlas and subscribes to GetSpriteEvent. ReleaseSpriteDic reverses one panel's cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using asap.core;
using Cysharp.Threading.Tasks;
using game;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.U2D;
using UnityEngine.UI;
using UniRx;

public class UIService : IUIService
{
    /// <summary>
    /// Outer key is the panel name and inner key is the sprite name. The prefix of each inner key
    /// tells ReleaseSpriteDic how that sprite was obtained.
    /// </summary>
    Dictionary<string, Dictionary<string, Sprite>> _spriteDict = new Dictionary<string, Dictionary<string, Sprite>>();
    /// <summary>
    /// Keyed by the middle part of "atlas_" sprite names. referenceCount counts the panel cache
    /// entries served from that atlas.
    /// </summary>
    Dictionary<string, AtlasReference> atlasReference = new Dictionary<string, AtlasReference>();
    string preloadAtlasName = "UIResAtlas";
    private SpriteAtlas atlasDic;

    private string defaultAvatar;

    public async Task LoadAtlas()
    {
        var tb = GContext.Resolve<cfg.Tables>();
        var conf = tb.TbUserAvatar.GetOrDefault(tb.TbGlobalConfig.InitAvatar);
        if (conf != null)
            defaultAvatar = conf.Avatar;
        else
            defaultAvatar = tb.TbUserAvatar.DataMap[0].Avatar;

        // Calling LoadAtlas again releases the previously loaded shared atlas before loading it
        // anew.
        if (atlasDic != null)
        {
            Addressables.Release(atlasDic);
        }
        var atlas = await Addressables.LoadAssetAsync<SpriteAtlas>(preloadAtlasName).Task;
        if (atlas != null)
        {
            atlasDic = atlas;
        }
        GContext.OnEvent<GetSpriteEvent>().Subscribe(OnGetSprite);
        // Requests the current user's avatar; the result is not awaited here.
        GContext.Publish(new GetAvatarDataEvent { url = GContext.Resolve<game.IUserService>().AvatarUrl });
    }

    public async Task SetHeadImage(Image icon_head, string url)
    {
        if (icon_head == null)
        {
            Debug.LogError("SetHeadImage icon_head null");
            return;
        }

        // An empty URL falls back to the default avatar name from LoadAtlas.
        if (string.IsNullOrEmpty(url))
            url = defaultAvatar;

        // For a web URL, the default avatar sprite is shown right away while the handler of
        // GetAvatarDataEvent fetches the real one.
        if (icon_head && url.Contains("http"))
            icon_head.sprite = GetSprite(defaultAvatar);

        GetAvatarDataEvent e = new GetAvatarDataEvent() { url = url };
        GContext.Publish<GetAvatarDataEvent>(e);
        var s = await e.taskCompletionSource.Task;
        // Unity's bool conversion is false for a destroyed Image, so a panel closed during the
        // await is left alone.
        if (icon_head && s != null)
            icon_head.sprite = s;
    }

    /// <summary>
    /// Writes the found sprite back into the event object. An empty name leaves the event's sprite
    /// untouched.
    /// </summary>
    void OnGetSprite(GetSpriteEvent getSpriteEvent)
    {
        if (!string.IsNullOrEmpty(getSpriteEvent.spriteName))
        {
            getSpriteEvent.sprite = GetSprite(getSpriteEvent.spriteName, getSpriteEvent.panelName);
        }
    }

    public void ReleaseSpriteDic(string dicName)
    {
        if (string.IsNullOrEmpty(dicName))
        {
            return;
        }
        if (_spriteDict.TryGetValue(dicName, out var value))
        {
            foreach (var s in value)
            {
                // Names are split the same way SetSprite splits them. "separate_x" releases its
                // own asset. "atlas_k_x" decrements atlas k, and at zero the handle is released
                // and the entry removed, so the next request loads it again. Shared-atlas names
                // release nothing.
                var name = s.Key.Split('_');
                if (name.Length > 1 && name[0] == "separate")
                {
                    Addressables.Release(s.Value);
                }
                else if (name.Length > 2 && name[0] == "atlas")
                {
                    if (atlasReference.TryGetValue(name[1], out var AR))
                    {
                        AR.referenceCount--;
                        if (AR.referenceCount == 0)
                        {
                            AR.spriteAtlas = null;
                            Addressables.Release<SpriteAtlas>(AR.handle);
                            atlasReference.Remove(name[1]);
                            Debug.Log("ReleaseAtlas " + name[1] + " ===> Panel " + dicName);
                        }
                    }
                }
            }
            value.Clear();
            _spriteDict.Remove(dicName);
        }
    }

    public async Task SetImageSprite(Image image, string spriteName, string panelName = "")
    {
        if (image == null)
        {
            Debug.LogError("image null spriteName " + spriteName);
            return;
        }
        if (string.IsNullOrEmpty(panelName))
        {
            // An empty panel name becomes BasePanel.PanelName; SetSprite uses "HomePanel" only if
            // that is also empty.
            panelName = BasePanel.PanelName;
        }
        if (!string.IsNullOrEmpty(spriteName))
        {
            await SetSprite(spriteName, panelName, image);
        }
    }

    /// <summary>
    /// Checks only the panel cache and then the shared atlas. A "separate_" or "atlas_" name is
    /// found only if it is already cached.
    /// </summary>
    Sprite GetSprite(string spriteName, string panelName = "")
    {
        if (string.IsNullOrEmpty(panelName)) panelName = BasePanel.PanelName;
        Sprite sprite;
        Dictionary<string, Sprite> sprites;
        if (_spriteDict.TryGetValue(panelName, out sprites))
        {
            if (sprites.TryGetValue(spriteName, out sprite))
            {
                return sprite;
            }
        }
        else
        {
            // The panel dictionary is created even on a miss, so ReleaseSpriteDic can later find
            // it.
            sprites = new Dictionary<string, Sprite>();
            _spriteDict.Add(panelName, sprites);
        }
        sprite = atlasDic?.GetSprite(spriteName);
        if (sprite != null)
        {
            sprites[spriteName] = sprite;
            return sprite;
        }
        return null;
    }

    async Task SetSprite(string spriteName, string panelName, Image image)
    {
        if (string.IsNullOrEmpty(panelName)) panelName = "HomePanel";
        Sprite sprite;
        Dictionary<string, Sprite> sprites;
        if (_spriteDict.TryGetValue(panelName, out sprites))
        {
            if (sprites.TryGetValue(spriteName, out sprite))
            {
                if (image == null)
                {
                    Debug.LogError("image null spriteName " + spriteName);
                }
                else
                {
                    image.sprite = sprite;
                }
                return;
            }
        }
        else
        {
            sprites = new Dictionary<string, Sprite>();
            _spriteDict.Add(panelName, sprites);
        }
        // Example: "atlas_shop_coin" splits into three parts and loads from "UIResAtlas_shop";
        // "separate_bg" has two parts and loads the address "separate_bg" itself; "coin" has one
        // part and reads the shared atlas.
        var name = spriteName.Split('_');
        if (name.Length > 1 && name[0] == "separate")
        {
            await LoadSprite(spriteName, image, sprites);
        }
        else if (name.Length > 2 && name[0] == "atlas")
        {
            // Not awaited: the sprite is assigned in a load callback, so this task can finish
            // before the image changes.
            LoadSpriteAtlas(spriteName, name[1], image, sprites);
        }
        else
        {
            sprite = atlasDic?.GetSprite(spriteName);
            if (sprite != null)
            {
                if (image == null)
                {
                    Debug.LogError("image null spriteName " + spriteName);
                }
                else
                {
                    sprites[spriteName] = sprite;
                    image.sprite = sprite;
                }
            }
            else
            {
                Debug.LogWarning("spriteName===>" + spriteName + "  panelName===>" + panelName);
            }
        }
    }

    async Task LoadSprite(string spriteName, Image image, Dictionary<string, Sprite> sprites)
    {
        // The loaded sprite is later released through Addressables.Release in ReleaseSpriteDic.
        var sprite = await Addressables.LoadAssetAsync<Sprite>(spriteName).Task;
        if (sprite != null)
        {
            sprites[spriteName] = sprite;
            image.sprite = sprite;
        }
        else
        {
            Debug.LogWarning("spriteName===>" + spriteName);
        }
    }

    void LoadSpriteAtlas(string spriteName, string sName, Image image, Dictionary<string, Sprite> sprites)
    {
        // The entry is registered before the load completes. A second request for the same atlas
        // then takes the else branch and attaches to the same handle instead of loading it twice.
        if (!atlasReference.TryGetValue(sName, out var AR))
        {
            Debug.Log("ReleaseAtlas Load Start ===>" + sName);
            AR = new AtlasReference();
            atlasReference.Add(sName, AR);
            AR.handle = Addressables.LoadAssetAsync<SpriteAtlas>("UIResAtlas_" + sName);
            AR.handle.Completed += handle =>
            {
                if (handle.Status == AsyncOperationStatus.Succeeded)
                {
                    if (AR.spriteAtlas == null)
                    {
                        AR.spriteAtlas = handle.Result;
                    }
                    Debug.Log("ReleaseAtlas Load Succeeded ===>" + sName);
                    SetSpriteSpriteName(spriteName, image, AR, sprites);
                }
                else
                {
                    Debug.LogError("ReleaseAtlas Load Failed ===>" + sName);
                    // On failure the handle is released and the entry removed, so a later request
                    // retries the load.
                    Addressables.Release(AR.handle);
                    atlasReference.Remove(sName);
                }
            };
        }
        else
        {
            // spriteAtlas is set only after a successful load. While it is null the load is still
            // running, so another Completed callback is queued on the same handle.
            if (AR.spriteAtlas != null)
            {
                SetSpriteSpriteName(spriteName, image, AR, sprites);
            }
            else
            {
                AR.handle.Completed += handle =>
                {
                    if (handle.Status == AsyncOperationStatus.Succeeded)
                    {
                        if (AR.spriteAtlas == null)
                        {
                            AR.spriteAtlas = handle.Result;
                        }
                        SetSpriteSpriteName(spriteName, image, AR, sprites);
                    }
                    else
                    {
                        Debug.LogError("ReleaseAtlas Completed Failed ===>" + sName);
                    }
                };
            }
        }
    }

    /// <summary>
    /// referenceCount grows only when a new sprite name enters this panel's cache, so each cached
    /// "atlas_" entry matches exactly one decrement in ReleaseSpriteDic. Example: panels A and B
    /// both use "atlas_shop_coin", giving a count of 2; releasing A leaves 1 and keeps the atlas.
    /// </summary>
    void SetSpriteSpriteName(string spriteName, Image image, AtlasReference AR, Dictionary<string, Sprite> sprites)
    {
        // A null or destroyed image caches and counts nothing.
        if (image != null)
        {
            if (!sprites.ContainsKey(spriteName))
            {
                var sprite = AR.spriteAtlas.GetSprite(spriteName);
                if (sprite != null)
                {
                    sprites[spriteName] = sprite;
                    image.sprite = sprites[spriteName];
                    AR.referenceCount++;
                }
                else
                {
                    Debug.LogWarning("spriteName===>" + spriteName + "  spriteAtlas===>" + AR.spriteAtlas.name);
                }
            }
            else
            {
                image.sprite = sprites[spriteName];
            }
        }
    }
}
