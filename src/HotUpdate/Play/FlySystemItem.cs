/*
 * Flying icon that loops along a closed path across the screen while two wing images flap. The
 * path and wing tweens are built on the first Show with auto-kill off. Close pauses them, and a
 * later Show resumes the same instances. When the config asks for it, Show creates an effect once
 * and Close releases it.
 */
using DG.Tweening;
using UnityEngine;

namespace HotUpdate.Play
{
    public class FlySystemItem : BaseSystemItem
    {
        private FlySystemItemComponent component;
        private Tween flyTween;
        private Sequence leftWingTween;
        private Sequence rightWingTween;
        private Effect effect;

        public override Transform transform => component.mTransform;
        public override Transform root => component.mTransform;
        public FlySystemItem(SystemDB db, GameObject icon)
        {
            this.db = db;
            this.iconRegion = db.iconRegion;
            this.iconRow = db.iconRow;
            component = new FlySystemItemComponent(icon.transform);
            component.mTransform.GetComponent<HotUpdate.UIExtern.S3Button>().OnClickEvent = () => { SystemId.Open(db.systemId); };
            // Sets the sprite at native size, names the object from the config and writes the
            // localised name.
            this.InitCom(db.icon, AOT.Singleton<Lang>.Ins.DBGet(db.name));
        }
        public override void Show()
        {
            base.Show();
            GameObjectUtil.SetActive(component.mTransform, true);
            PlayFlyAnim();
            if (db.isPlayEffect && effect == null)
            {
                effect = EffectUtils.PlayEffecting(2100129, component.icon_Bg.transform, Vector2.zero);
            }
        }
        public override void Close()
        {
            base.Close();
            flyTween?.Pause();
            leftWingTween?.Pause();
            rightWingTween?.Pause();
            GameObjectUtil.SetActive(component.mTransform, false);
            effect?.Release();
            effect = null;
        }

        public void InitCom(string icon, string name)
        {
            component.icon_Ima.sprite = AOT.Singleton<UI.UIAtlas>.Ins.GetMainIconSprite(icon);
            component.icon_Ima.SetNativeSize();
            component.mTransform.name = db.objName;
            component.name_Txt.text = name;
        }

        private void PlayFlyAnim()
        {
            if (flyTween == null)
            {
                // width / 6 = 0.95, so indices 0..6 get x = -2.85, -1.9, ..., 2.85, and each
                // mirror index 12 - i reuses that x on the way back. Odd i shifts y by +0.2, -0.2,
                // +0.2 going out and by the opposite going back. i = 6 writes index 6 twice with
                // equal values, and index 12 equals index 0, so the path closes.
                var points = new Vector3[13];
                var x = -2.85f;
                var width = 5.7f;
                var pointY = 1002.8f;
                var pointZ = 130f;
                var isPlus = false;
                for (int i = 0; i < 7; i++)
                {
                    var pointX = x + (width / 6 * i);
                    var pointYtemp = pointY;
                    var pointYtemp2 = pointY;
                    if (i % 2 != 0)
                    {
                        pointYtemp += isPlus ? -0.2f : 0.2f;
                        pointYtemp2 += isPlus ? 0.2f : -0.2f;
                        isPlus = !isPlus;
                    }
                    points[i] = new Vector3(pointX, pointYtemp, pointZ);
                    var tmpp = points.Length - i - 1;
                    points[tmpp] = new Vector3(pointX, pointYtemp2, pointZ);
                }
                // The object jumps to the path start first, so the first lap begins from
                // points[0].
                this.transform.position = points[0];
                // One lap takes 15 s along a Catmull-Rom curve; SetOptions(true) closes the path,
                // and -1 loops forever. With auto-kill off, Play can resume the tween after Close
                // pauses it.
                flyTween = transform.DOPath(points, 15.0f, PathType.CatmullRom, PathMode.Full3D, 10).SetOptions(true).SetLoops(-1).SetAutoKill(false);
            }
            else
            {
                flyTween.Play();
            }

            // rightWingTween swings leftWing and leftWingTween swings rightWing; Show and Close
            // handle both together. Each swing goes between +30 and -30 degrees on z in 0.2 s
            // steps, and the second wing keeps y = 180 to mirror it.
            if (rightWingTween == null)
            {
                rightWingTween = DOTween.Sequence().SetAutoKill(false)
                .Append(component.leftWing.transform.DOLocalRotate(new Vector3(0, 0, 30), 0.2f).SetEase(Ease.OutQuad))
                .Append(component.leftWing.transform.DOLocalRotate(new Vector3(0, 0, -30), 0.2f).SetEase(Ease.OutQuad))
                .SetLoops(-1);
            }
            else
            {
                rightWingTween.Play();
            }


            if (leftWingTween == null)
            {
                leftWingTween = DOTween.Sequence().SetAutoKill(false)
                .Append(component.rightWing.transform.DOLocalRotate(new Vector3(0, 180, 30), 0.2f).SetEase(Ease.OutQuad))
                .Append(component.rightWing.transform.DOLocalRotate(new Vector3(0, 180, -30), 0.2f).SetEase(Ease.OutQuad))
                .SetLoops(-1);
            }
            else
            {
                leftWingTween.Play();
            }
        }
    }
}
