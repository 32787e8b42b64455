/*
 * Event payload whose single flag says whether the map should also hide, defaulting to true.
 */
using asap.core;
using GameCore;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class HideHomePanelEvent
{
    public bool IsHideMap = true;
}
