/*
 * Carries no data, so only its type tells subscribers what happened.
 */
using GameCore;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using cfg;
using TMPro;
using LitJson;
using asap.core;
using asap;

public class FaceUICloseEvent
{
}
