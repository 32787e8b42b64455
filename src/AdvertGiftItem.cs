/*
 * Inspector references for one advert gift entry: its config, a VIP-free flag, two reward
 * displays, state objects and watch and free buttons.
 */
using cfg;
using GameCore;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class AdvertGiftItem : MonoBehaviour
{
    public bool vipFree;
    public AdConfig adConfig;
    public RewardItemNew rewardItem1;
    public RewardItemNew rewardItem2;
    public GameObject done;
    public GameObject current;
    public AdvertButton btn_watch;
    public Button btn_free;
    public GameObject unlock;
    public GameObject unlock2;
}
