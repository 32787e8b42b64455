/*
 * Click sound choices mapped to audio file names through EnumMember, plus enums for alignment and
 * button animation.
 */
using System.Runtime.Serialization;
namespace HotUpdate.UIExtern
{
    [System.Serializable]
    public enum ClickSound
    {
        NONE,
        /// <summary>
        /// Several members share the same file name, so a file name does not identify a single
        /// member.
        /// </summary>
        [EnumMember(Value = "openWindow.mp3")] S001,
        [EnumMember(Value = "openWindow.mp3")] S002,
        [EnumMember(Value = "closeWindow.mp3")] S003,
        [EnumMember(Value = "openWindow.mp3")] S004,
        [EnumMember(Value = "openWindow.mp3")] S005,
        [EnumMember(Value = "mouseOver.mp3")] S006,
        [EnumMember(Value = "mouseOver.mp3")] S007,
        [EnumMember(Value = "mouseOver.mp3")] S008,
    }

    public enum Alignment
    {
        Top,
        Center,
        Bottom,
    }

    [System.Serializable]
    public enum BtnAnimType
    {
        None,
        Big,
        Little
    }
}
