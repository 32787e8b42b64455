/*
 * Empty event type; EventPartnerEntryButton listens for it to reappear.
 */
using asap.core;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Vector3 = UnityEngine.Vector3;


public class EventPartnerDataLoaded
{
}
