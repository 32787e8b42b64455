/*
 * Star rating display. Awake gathers one Image per child in child order and the optional
 * Animation. The Play methods run named clips, and each does nothing when there is no Animation.
 */
using UnityEngine;
using UnityEngine.UI;
using cfg;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Core.Easing;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Plugins.Options;
using DG.Tweening.Core.Enums;

public class StarItem : MonoBehaviour
{
    public Image[] Star;
    public Animation ani;

    void Awake()
    {
        ani = GetComponent<Animation>();

        int childCount = transform.childCount;
        Star = new Image[childCount];

        for( int i = 0; i < childCount; ++i)
        {
            Star[i] = transform.GetChild(i).GetComponent<Image>();
        }
    }

    // 设置物品星级
    public void SetStar(int index)
    {
        for( int i = 0; i < Star.Length; ++i)
        {
            // Only the child at 1-based position index stays active: index 3 shows child 2 alone,
            // and index 0 hides every star.
            Star[i].gameObject.SetActive(index == (i + 1));
        }
    }

    // 播放物品的星级动画
    public void PlayAni()
    {
        if ( ani)
        {
            ani.Play("star_enhance");
        }
    }

    // 播放物品星级显示动画
    public void PlayShow()
    {
        if ( ani)
        {
            ani.Play("star_show");
        }
    }
    // 播放物品星级呼吸动画
    public void PlayHuXi( )
    {
        if ( ani)
        {
            ani.Play("star_huxi");
        }
    }
}
