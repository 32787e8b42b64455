using UnityEngine;

namespace HotUpdate.UI
{
/// <summary>
/// The members pair settled and in-progress states; Desotryed is spelled as written and must be
/// kept.
/// </summary>
public enum ViewState
{
    Showed,
    Showing,
    Hidden,
    Hiding,
    Loaded,
    Loading,
    Desotryed,
    /// <summary>Showed under the name MainCardDungeonView uses.</summary>
    Open = Showed,
}
}
