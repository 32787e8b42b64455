/*
 * Plays a UI sound whenever the sibling Toggle changes to the value in isOn, by publishing an
 * AssetReferenceAudioClip message through GContext.
 */
using asap.core;
using DG.Tweening;
using Game;
using UniRx;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.UI;

[RequireComponent(typeof(Toggle))]
[AddComponentMenu("UGUI/UI/UIToggleSound")]
public class UIToggleSound : MonoBehaviour
{
  public AssetReferenceT<AudioClip> assetReference;
  /// <summary>
  /// Toggle value that triggers the sound; a change to the opposite value stays silent.
  /// </summary>
  public bool isOn = true;
  public float startTimer;
  void Start()
  {
    var tog = this.gameObject.GetComponent<Toggle>();
    if (null != tog)
    {
      tog.onValueChanged.AddListener(OnClick);
    }
  }
  public void OnClick(bool isOn)
  {
    if (isOn != this.isOn)
    {
      return;
    }
    // Unset or invalid references publish nothing.
    if (assetReference != null && assetReference.RuntimeKeyIsValid())
    {
      GContext.Publish(new AssetReferenceAudioClip(assetReference, false, SoundMainType.UI, startTimer));
    }
  }
}
