/*
 * Equipment slot for one team cell. SetData stores the equipment, team, cell and the race and
 * wuxing limits, then calls Refresh. Refresh either shows level, strength, rank text, icon and
 * quality frame for the equipment, or hides them and loads the frame for quality -1 when the slot
 * is empty. Refresh(EquipInfo) swaps in new equipment and also plays the slot effect. A click on
 * an open cell opens DungeonEquipPopWindow on the Top layer, carrying the cell, the team and the
 * limits given to SetData.
 */
using HotUpdate.UI;
using HotUpdate.UIExtern;
using AOT;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class TeamEquipItem
    {
        private GameObject lvGrp;

        private GameObject starGrp;
        private Text lvTxt;
        private Text starTxt;
        private Text Qua_Txt;
        private Image icon;
        private Image iconDi;
        private Transform emptyBg;
        private EquipInfo equipInfo;
        private int teamId;
        private int cell;
        /// <summary>
        /// limitRace and limitWuxing are passed unchanged to the equip popup. They default to null
        /// and 0.
        /// </summary>
        private int[] limitRace;
        private int limitWuxing;

        private BaseView baseView;
        public TeamEquipItem(Transform transform, BaseView baseView)
        {
            this.baseView = baseView;
            lvGrp = transform.Find("LvBg_Txt").gameObject;
            starGrp = transform.Find("StarBg_Txt").gameObject;
            lvTxt = transform.Find("LvBg_Txt/Lv_Txt").GetComponent<Text>();
            starTxt = transform.Find("StarBg_Txt/Star_Txt").GetComponent<Text>();
            Qua_Txt= transform.Find("StarBg_Txt/Qua_Txt").GetComponent<Text>();
            icon = transform.Find("EquipIcon_Di/EquipIcon_Ima").GetComponent<Image>();
            iconDi = transform.Find("EquipIcon_Di").GetComponent<Image>();
            emptyBg = transform.Find("Empty_Di");

            transform.GetComponent<S3Button>().OnClickEvent = OnBtnClick;
        }
        /// <summary>
        /// 设置数据
        /// </summary>
        public void SetData(EquipInfo equipInfo, int teamId, int cell,int[] limitRace = null, int limitWuxing  = 0)
        {
            this.equipInfo = equipInfo;
            this.teamId = teamId;
            this.cell = cell;
            this.limitRace = limitRace;
            this.limitWuxing = limitWuxing;
            Refresh();
        }

        public void Refresh(EquipInfo equipInfo)
        {
            this.equipInfo = equipInfo;
            Refresh();
            // Only this overload plays the effect, so SetData redraws silently.
            PlayEffect();
        }
        public void Refresh()
        {
            if (equipInfo != null)
            {
                lvTxt.text = equipInfo.lv.ToString();
                Qua_Txt.text = UIConfigure.NumToSprite(equipInfo.db.jieLevel,equipInfo.db.quality);
                GameObjectUtil.SetActive(lvGrp, true);
                GameObjectUtil.SetActive(starGrp, true);
                GameObjectUtil.SetActive(icon.gameObject, true);
                // A strength of 0 shows "-", otherwise a plus sign and the value. For example, 3
                // shows "+3".
                if (equipInfo.strength == 0)
                {
                    starTxt.text = "-";
                }
                else
                {
                    starTxt.text = "+" + equipInfo.strength.ToString();
                }
                // iconDi's visibility is only switched when the slot has an Empty_Di child.
                if (emptyBg != null)
                {
                    GameObjectUtil.SetActive(iconDi.gameObject, true);
                }
                baseView.LoadTex2d(UIAssetDefine.AtLoadItem + equipInfo.db.icon, icon);
                baseView.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaImg(equipInfo.db.quality), iconDi);
            }
            else
            {
                lvTxt.text = "0";
                starTxt.text = "-";
                GameObjectUtil.SetActive(lvGrp, false);
                GameObjectUtil.SetActive(starGrp, false);
                GameObjectUtil.SetActive(icon.gameObject, false);
                if (emptyBg != null)
                {
                    GameObjectUtil.SetActive(iconDi.gameObject, false);
                }
                // The empty slot still loads a frame, using quality -1.
                baseView.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaImg(-1), iconDi);
            }
        }

        private void OnBtnClick()
        {
            // CellIsOpen is called with a different flag set from the actor slot's check, and a
            // closed cell ends the click here.
            if (!ManagedSingleton<ActorData>.Ins.CellIsOpen(cell, false, false, true))
            {
                return;
            }
            Singleton<WindowManager>.Ins.Open<DungeonEquipPopWindow>(UIRootType.Top, new DungeonEquipPopWindow.Data()
            {
                cell = cell,
                fightTeamId = teamId,
                limitRace = limitRace,
                limitWuxing = limitWuxing,
            });
        }

        public void PlayEffect()
        {
            // The effect plays at the icon's local origin.
            EffectUtils.PlayEffect(2100008, icon.transform, Vector3.zero);
        }
    }
}
