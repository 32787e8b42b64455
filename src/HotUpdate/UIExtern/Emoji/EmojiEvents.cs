/*
 * Tag kinds are numbered from 1, and static hooks are provided for creating and releasing the
 * visuals for tags.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Events;
namespace HotUpdate.UIExtern.Emoji
{
    //----------------外部调用类型-------------
    public enum TagType
    {
        icon = 1,
        emoji = 2,
        button = 3,
        hyperlink = 4
    }

    public static class EmojiEvents
    {
        /// <summary>
        /// Every field stays null until it is assigned, so code that invokes one must check it
        /// first.
        /// </summary>
        public static Action<int, object, EmojiText> onbtnCallBack;
        public static Action<int, object, EmojiText> onLinkCallBack;
        /// <summary>
        /// Set and release hooks come in pairs for icons, emojis and buttons.
        /// </summary>
        public static Action<Image, TagData> setIconCallBack;
        public static Action<SpritAnim, TagData> setEmojiCallBack;
        public static Action<Button, TagData> setBtnCallBack;
        public static Action<Image, TagData> releaseIconCallBack;
        public static Action<SpritAnim, TagData> releaseEmojiCallBack;
        public static Action<Image, TagData> releaseBtnCallBack;
    }
}
