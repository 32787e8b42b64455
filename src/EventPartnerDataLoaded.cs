using asap.core;
using asap.core.analytics;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Firebase.Analytics;
using GridMatch;
using GridMatch.Core;
using Semi.Utility.UI;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Vector3 = UnityEngine.Vector3;
using DataCache = cfg.DataCache;


/// <summary>
/// Empty marker event published when partner event data is ready; entry buttons listen for it to
/// re-show themselves.
/// </summary>
public class EventPartnerDataLoaded
{
}
