/*
 * Runs a pooled score popup for the meditation window. Play shows the object at a position with a
 * colored "+score" label, plays an effect by id and runs a rise-then-fade sequence. When the
 * sequence completes, Release hides the object and puts it back in the window's EffectPool for
 * reuse. The sequence is built on the first Play and restarted on later ones.
 */
using HotUpdate;
using HotUpdate.Play;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MeditationPotEffect
{
    /// <summary>
    /// 得分效果
    /// </summary>
    MeditationPotEffectComponent component;
    MeditationWindow win;
    Sequence sequence;
    public MeditationPotEffect(MeditationWindow win, Transform transform)
    {
        this.win = win;
        component = new MeditationPotEffectComponent(transform);
    }

    public void Release()
    {
        GameObjectUtil.SetActive(component.mTransform,false);
        win.EffectPool.Add(this);
    }

    public void Destory()
    {
        // Kills without completing, so onComplete does not run and the object is not released to
        // the pool.
        sequence.Kill(false);
        sequence = null;
    }
    public void Play(Vector3 position, int score,BallColor color)
    {
        GameObjectUtil.SetActive(component.mTransform,true);
        
        component.mTransform.position = position;
        component.text.text = "+" + score.ToString();
        EffectUtils.PlayEffect(2100070, component.mTransform, Vector3.zero);
        // Puts the label back at its origin before each run, because the previous run moved it up
        // 80 units.
        component.text.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        component.text.color = ColorUtil.HexToColor(UIConfigure.GetPubbleColor(color));

        if (sequence == null)
        {
            // Auto-kill is off so the finished sequence survives for Restart, and the independent
            // update flag keeps it running on unscaled time.
            sequence = DOTween.Sequence().SetAutoKill(false).SetUpdate(true);
            sequence.Append(component.text.transform.DOLocalMoveY(80, 0.6f));
            sequence.AppendInterval(0.3f);
            // Join attaches the fade to the preceding 0.3 s interval, so the label rises for 0.6 s
            // and then fades over 0.3 s, 0.9 s in all.
            sequence.Join(component.text.DOFade(0, 0.3f));
        }
        else
        {
            sequence.Restart();
        }
        // The callback is assigned again on every Play; finishing the sequence is what returns
        // this popup to the pool.
        sequence.onComplete = () =>
        {
           Release();
        };
    }
}
