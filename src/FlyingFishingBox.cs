/*
 * Flies a box icon to a target position with a 0.7 s move and scale tween, then runs ArriveAction
 * once and destroys itself.
 */
using System;
using asap.core;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class FlyingFishingBox : MonoBehaviour
    {

        Image img;
        public Action ArriveAction;
        public void DoFly(Vector3 targetPos, string icon)
        {
            img = transform.Find("icon").GetComponent<Image>();
            GContext.container.Resolve<IUIService>().SetImageSprite(img, icon, "");
            gameObject.SetActive(true);
            //缩放
            transform.DOScale(Vector3.one * 0.92f, 0.7f).SetEase(Ease.InOutBounce);
            transform.DOMove(targetPos, 0.7f).OnComplete(OnArrive);
        }

        public void OnArrive()
        {
            // The action is cleared before destroying, so it cannot run twice.
            ArriveAction?.Invoke();
            ArriveAction = null;
            gameObject.SetActive(false);
            Destroy(gameObject);
        }


    }
