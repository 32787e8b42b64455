/*
 * Reward view whose Show does nothing and displays no data.
 */
using cfg;
using DG.Tweening;
using GameCore;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using TMPro;

public class RewardSkillUpgrade : MonoBehaviour
{
    public void Show()
    {
    }
}
