/*
 * Drives one bead slot of the awaken window, one instance per bead type, reading its level from
 * AwakenData and its icon from the current AwakenStageDB. Show registers the red dot and
 * refreshes. Hide releases the red dot, both looping effects and any running tween. For a stage
 * change, InitUpStage lays the previous stage's icon over a hidden new icon, UpStage flips old to
 * new, and the completion callback reveals the level group.
 */
using AOT;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using static HotUpdate.Play.SystemId;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class AwakenBeadItem
    {
        private Transform effect_parent;

        private S3Button icon_btn;
        private Image icon_img;
        private Image last_icon_img;

        private Transform content_group;
        private GameObject max_img;
        private Text max_txt;
        private Text level_txt;
        private GameObject HD;

        private readonly AwakenWindow view;
        private readonly int type;
        private AwakenBeadInfo info;

        private Effect selectedEffect;
        private Effect maxEffect;

        private Sequence upStageSequence;

        /// <summary>
        /// Text color of the level label at max level; every other level uses white.
        /// </summary>
        private Color maxLevelColor = new Color(0.9647f, 0.9686f, 0.0039f, 1f);

        /// <summary>
        /// type is both part of the red dot key and a 1-based index into the stage's beadIcon
        /// array.
        /// </summary>
        public AwakenBeadItem(AwakenWindow view, Transform transform, int type)
        {
            this.view = view;
            this.type = type;
            info = ManagedSingleton<AwakenData>.Ins.GetInfo(type);
            FindComponent(transform);
            BindBtn();

            // Set once here because Refresh never touches this label.
            max_txt.text = Singleton<Lang>.Ins.Get("最大");
        }

        public void Show()
        {
            // The red dot id is built from the awaken system id and this bead's type, and Hide
            // releases the same id.
            Singleton<HDManager>.Ins.RegisterHD(HDManager.GetHDID((long)SystemId.AWAKEN, type), HD);
            SetBtnLogicUnRespond(false);
            Refresh();
        }

        public void Hide()
        {
            Singleton<HDManager>.Ins.ReleaseHD(HDManager.GetHDID((long)SystemId.AWAKEN, type), false);
            ReleaseSelectedEffect();
            ReleaseMaxEffect();
            // Killing the tween stops a stage flip that is still running when the slot hides.
            KillUpStageSequence();
        }

        public void CancelSelected()
        {
            ReleaseSelectedEffect();
        }

        public void Upgrade()
        {
            // Plays a one-shot effect, then Refresh reloads info so the new level and max state
            // show.
            EffectUtils.PlayEffect(2100049,effect_parent,Vector3.zero);
            Refresh();
        }

        public void InitUpStage()
        {
            Singleton<HDManager>.Ins.RegisterHD(HDManager.GetHDID((long)SystemId.AWAKEN, type), HD);
            // Clicks are blocked while the old and new icons are staged for the flip.
            SetBtnLogicUnRespond(true);

            GameObjectUtil.SetActive(last_icon_img, true);
            last_icon_img.fillAmount = 1;
            // The old icon comes from the stage row before the current one, e.g. stage 4 reads row
            // 3.
            AwakenStageDB lastDB = DB.Get<AwakenStageDB>(ManagedSingleton<AwakenData>.Ins.Stage - 1);
            // beadIcon is indexed by type - 1, so type 1 uses index 0.
            view.LoadTex2d(UIAssetDefine.AtLoadAwakenBead + lastDB.beadIcon[type - 1], last_icon_img);

            // Turned edge-on and emptied so the new icon stays invisible until UpStage rotates it
            // back and fills it.
            icon_img.transform.localEulerAngles = new Vector3(0, 90, 0);
            icon_img.fillAmount = 0;
            view.LoadTex2d(UIAssetDefine.AtLoadAwakenBead + ManagedSingleton<AwakenData>.Ins.AwakenStageDB.beadIcon[type - 1], icon_img);

            // The level group stays hidden until OnUpStageSequenceCompleted shows it.
            GameObjectUtil.SetActive(content_group, false);
            level_txt.text = info.Level.ToString();
            level_txt.color = info.IsMaxLevel ? maxLevelColor : Color.white;
            GameObjectUtil.SetActive(max_img, info.IsMaxLevel);
            PlayMaxEffect();
            PlaySelectedEffect();
        }

        public void UpStage()
        {
            // Killing first keeps repeated calls from running two flips over the same images.
            KillUpStageSequence();

            // Auto-kill is off, so the finished sequence stays alive until KillUpStageSequence
            // kills it in the completion callback.
            upStageSequence = DOTween.Sequence().SetAutoKill(false);
            upStageSequence.Append(last_icon_img.transform.DOLocalRotate(new Vector3(0, 90, 0), 0.1f, RotateMode.Fast));
            // Join runs alongside the preceding Append. The old icon turns edge-on and empties in
            // one 0.1 s step, then the new icon turns face-on and fills in the next, 0.2 s in
            // total.
            upStageSequence.Join(last_icon_img.DOFillAmount(0, 0.1f));
            upStageSequence.Append(icon_img.transform.DOLocalRotate(Vector3.zero, 0.1f, RotateMode.Fast));
            upStageSequence.Join(icon_img.DOFillAmount(1, 0.1f));
            upStageSequence.onComplete = OnUpStageSequenceCompleted;
        }

        public void SetBtnLogicUnRespond(bool status)
        {
            icon_btn.SetLogicUnRespond(status);
        }


        /// <summary>
        /// Transform.Find returns null for a missing child, and the chained GetComponent then
        /// throws, so these paths must match the prefab.
        /// </summary>
        private void FindComponent(Transform trans)
        {
            effect_parent = trans.Find("effect_parent");
            last_icon_img = trans.Find("last_icon_img").GetComponent<Image>();
            icon_img = trans.Find("icon_img").GetComponent<Image>();
            content_group = trans.Find("content_group");
            icon_btn = icon_img.GetComponent<S3Button>();
            // max_img, its label, the level label and the red dot all sit under content_group, so
            // hiding that group hides all of them.
            max_img = content_group.Find("max_img").gameObject;
            max_txt = max_img.transform.Find("max_txt").GetComponent<Text>();
            level_txt = content_group.gameObject.transform.Find("level_img/level_txt").GetComponent<Text>();
            HD = content_group.Find("HD").gameObject;
        }

        private void Refresh()
        {
            // Info is fetched again because upgrades change the level held in AwakenData.
            info = ManagedSingleton<AwakenData>.Ins.GetInfo(type);
            GameObjectUtil.SetActive(last_icon_img, false);
            // Undoes the rotation, fill and old-icon overlay that InitUpStage and UpStage leave
            // behind.
            icon_img.transform.localEulerAngles = Vector3.zero;
            icon_img.fillAmount = 1;
            view.LoadTex2d(UIAssetDefine.AtLoadAwakenBead + ManagedSingleton<AwakenData>.Ins.AwakenStageDB.beadIcon[type - 1], icon_img);
            GameObjectUtil.SetActive(content_group, true);
            level_txt.text = info.Level.ToString();
            level_txt.color = info.IsMaxLevel ? maxLevelColor : Color.white;
            GameObjectUtil.SetActive(max_img, info.IsMaxLevel);
            PlayMaxEffect();
            PlaySelectedEffect();
        }

        public  void PlaySelectedEffect()
        {
            // The effect exists only while this bead is the window's selected type, and the null
            // check keeps a second effect from stacking.
            if (view.SelectedBeadType == type)
            {
                if (selectedEffect == null)
                {
                    selectedEffect = EffectUtils.PlayEffecting(2100048, effect_parent, Vector3.zero);
                }
            }
            else
            {
                if (selectedEffect != null)
                {
                    ReleaseSelectedEffect();
                }
            }
        }

        private void ReleaseSelectedEffect()
        {
            if (selectedEffect != null)
            {
                selectedEffect.Release();
                // Cleared so that PlaySelectedEffect can create a fresh effect later.
                selectedEffect = null;
            }
        }

        private void PlayMaxEffect()
        {
            // Same pattern as the selected effect, keyed on max level instead of selection.
            if (info.IsMaxLevel)
            {
                if (maxEffect == null)
                {
                    maxEffect = EffectUtils.PlayEffecting(2100050, effect_parent, Vector3.zero);
                }
            }
            else
            {
                if (maxEffect != null)
                {
                    ReleaseMaxEffect();
                }
            }
        }

        private void ReleaseMaxEffect()
        {
            if (maxEffect != null)
            {
                maxEffect.Release();
                maxEffect = null;
            }
        }

        private void KillUpStageSequence()
        {
            if (upStageSequence != null)
            {
                upStageSequence.Kill();
                upStageSequence = null;
            }
        }

        private void OnUpStageSequenceCompleted()
        {
            // The sequence does not auto-kill, so it is killed here once done.
            KillUpStageSequence();
            GameObjectUtil.SetActive(last_icon_img, false);
            GameObjectUtil.SetActive(content_group, true);
        }

        private void BindBtn()
        {
            icon_btn.OnClickEvent = OnBtnIcon;
        }

        private void OnBtnIcon()
        {
            // Clicking the bead that is already selected does nothing.
            if (view.SelectedBeadType == type)
            {
                return;
            }
            // The window records the new selection first, because PlaySelectedEffect compares
            // against view.SelectedBeadType.
            view.SelectBead(type);
            PlaySelectedEffect();
        }
    }
}
