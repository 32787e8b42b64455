/*
 * Plays the reveal of one summoned actor. SwitchView takes an ActorDB, loads its artwork, race and
 * element icons and name, and lays out its skill icons. It then fades a full-screen mask in and
 * out while switching panels. When openShow is set, a white flash leads to PlayShowPlane, whose
 * intro is followed by a black flash into PlayMainPlane; otherwise the black flash goes straight
 * to PlayMainPlane. Both animations are DOTween sequences built once with auto-kill off, replayed
 * on later reveals and killed in Destroy. Closing stays blocked through canClose until the main
 * panel has been up for half a second.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;
using Proto;
using Object = UnityEngine.Object;
using Random = System.Random;

namespace HotUpdate.Play
{
    public class CallActorShowWindow : Window
    {
        private CallActorShowComponent component;
        /// <summary>
        /// Both sequences survive completion so they can be replayed. Null means not built yet, or
        /// dropped because the skill count changed.
        /// </summary>
        private Sequence mainSequence;
        private Sequence showSequence;
        /// <summary>
        /// The layout rect is read once in OnInited, and its width is shared out among the skill
        /// icons.
        /// </summary>
        private Rect skillLayout;
        /// <summary>
        /// Number of skill icons placed by the last SetSkillData, which is also the number the
        /// current main sequence was built for.
        /// </summary>
        private int skillCount;
        private CanvasGroup canvasGroup;
        /// <summary>
        /// Starts false, so Close does nothing until PlayMainPlane's timer sets it.
        /// </summary>
        private bool canClose;
        private GameObject skillItem;
        /// <summary>
        /// True as declared, so SwitchView takes the white-flash branch unless this is set to
        /// false.
        /// </summary>
        private bool openShow = true;
        
        /// <summary>
        /// Skill icon objects cloned from the Skill template under layout, reused by index and
        /// hidden rather than destroyed.
        /// </summary>
        List<GameObject> skillItemLst = new List<GameObject>();

        public CallActorShowWindow()
        {
            LoadViewPrefab("Call/CallActorShow.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            IsFullScreen = true;
            component = new CallActorShowComponent(Transform);
            skillItem = component.skillGroup.transform.Find("Skill").gameObject;
            component.mask.OnClickEvent = Close;
            skillLayout = component.layout.GetComponent<RectTransform>().rect;
            canvasGroup = component.skill.GetComponent<CanvasGroup>();
            InitCom();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.backTxt.text = Lang.Ins.Get("点击任意区域关闭");
            component.txt.text=Lang.Ins.Get("唯有坚定的意志可以唤来胜利！");
        }

        protected override void OnShow()
        {
            base.OnShow();
        }

        /// <summary>
        /// The mask click routes here, so clicks are ignored while canClose is false and the reveal
        /// cannot be cut short.
        /// </summary>
        protected override void Close()
        {
            if (canClose)
            {
                base.Close();
            }
        }

        public override bool Destroy()
        {
            
            if (mainSequence!=null)
            {
                // The sequences have auto-kill off, so they are killed here explicitly when the
                // window is destroyed.
                mainSequence.Kill();
                mainSequence = null;
            }
            if (showSequence!=null)
            {
                showSequence.Kill();
                showSequence = null;
            }
            return base.Destroy();
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            if (data!=null)
            {
                // Reset before each reveal so a click during the animation does nothing.
                canClose = false;
                // Data is read as an ActorDB, and every line below dereferences it.
                ActorDB actorDB = data as ActorDB;
                LoadTex2d(UIAssetDefine.AtLoadShareIconBg + actorDB.shareIconBg,component.quaBg);
                LoadTex2d(UIAssetDefine.AtLoadCallShareIcon + actorDB.callShareIcon,component.shareIcon);
                UIConfigure.SetRaceIcon(actorDB.race,this,component.raceIma);
                UIConfigure.SetWuXingIcon(actorDB.wuxing,this,component.wuxingIma);
                
                // Swaps to the show panel before the mask runs, and the play methods switch the
                // panels again later.
                GameObjectUtil.SetActive(component.mainPlane,false);
                GameObjectUtil.SetActive(component.showPlane,true);
                component.name.text = Lang.Ins.DBGet(actorDB.name);
                
                // Skills are laid out before the animation because PlayMainPlane reads skillCount
                // and skillItemLst when it builds its sequence.
                SetSkillData(actorDB);

                if (openShow)
                {
                    //开启动画
                    CreateMask(new Color(1,1,1,0),Color.white,PlayShowPlane);
                }
                else
                {
                    //不开启动画
                    CreateMask(new Color(0,0,0,0),Color.black,PlayMainPlane);
                }
            }
        }

        private void InitCom()
        {
            //抽卡第二轮播放动画 表现神力纹章沿着Z轴旋转，弹出magic－single文本内容，整体表现缩短篇幅
            component.sSSIma.transform.Rotate(new Vector3(0, 0, 6));
            // Start states for the intro: tips squashed to zero height, the emblem at double
            // scale, the quality image at triple scale, and the name, hint text, quality image and
            // skill group fully transparent. The two play methods tween these to their final
            // values.
            component.tips.transform.localScale=new Vector3(1,0,1);
            component.sSSIma.transform.localScale = new Vector3(2, 2, 1);
            component.quaIma.transform.localScale = new Vector3(3,3, 1);
            
            GameObjectUtil.SetActive(component.showPlane.gameObject,false);
            GameObjectUtil.SetActive(component.mainPlane.gameObject,false);
            component.name.color = new Color(0, 0, 0, 0);
            component.backTxt.color=new Color(0.31f,0.3f,0.3f,0);
            component.quaIma.color = new Color(1,1,1,0);
            canvasGroup.alpha = 0;
        }

        //------技能=================
        private void SetSkillData(ActorDB db)
        {
            
            for (int i = 0; i < skillItemLst.Count; i++)
            {
                GameObjectUtil.SetActive(skillItemLst[i], false);
            }
            int j = 0;
            
            // Active skills come as integer types joined by '='. Only those found for this race
            // whose showArea contains "2" become icons, drawn with the red background.
            foreach (var s in db.activeSpells.Split("="))
            {
                int type = int.Parse(s);
                Skill skill = ManagedSingleton<SkillData>.Ins.GetSkillByType(db.race,type);
                if (skill!=null)
                {
                    if (skill.Describe.showArea.Contains("2"))
                    {
                        LoadSkillItem(j,skill,true);
                        j++;
                    }
                }
            }

            foreach (var s in db.passiveSpells.Split("="))
            {
                int type = int.Parse(s);
                // Passive types are looked up with 2000 added, so stored type 5 becomes 2005.
                // Every passive that is found is shown, with the blue background.
                type += 2000;
                Skill skill = ManagedSingleton<SkillData>.Ins.GetSkillByType(db.race,type);
                if (skill!=null)
                {
                    LoadSkillItem(j,skill,false);
                    j++;
                }
            }

            // A different icon count makes the built main sequence stale, since it holds one
            // position tween per icon. Killing it here makes PlayMainPlane rebuild it.
            if (j != skillCount && mainSequence != null)
            {
                mainSequence.Kill();
                mainSequence = null;
            }
            skillCount = j;
        }

        public void LoadSkillItem(int index, Skill skill, bool big)
        {
            // Clones a new icon only when the list has no object at this index, otherwise the
            // existing one is reused.
            if (skillItemLst.Count <= index)
            {
                
                GameObject item = Object.Instantiate(skillItem,component.layout.transform,false);
                skillItemLst.Add(item);
            }
            
            GameObjectUtil.SetActive(skillItemLst[index],true);
            
            Image bg = skillItemLst[index].transform.Find("Bg").GetComponent<Image>();
            Image skillIma = skillItemLst[index].transform.Find("Icon").GetComponent<Image>();
            LoadTex2d(UIAssetDefine.AtLoadSkill + skill.Describe.icon, skillIma);
            // Red-tinted background for active skills, blue-tinted for passive ones.
            Color bgColor = big ? new Color(0.9f, 0.25f, 0.25f) : new Color(0.5f, 0.58f, 0.9f);
            bg.color = bgColor;

            // Every icon starts at the horizontal centre of the layout, and PlayMainPlane spreads
            // them out from there.
            skillItemLst[index].transform.GetComponent<RectTransform>().anchoredPosition =
                new Vector2(skillLayout.width / (2), 0);
        }

        /// <summary>
        /// Tweens the mask from startColor to endColor over 0.3 s. At 0.5 s, while the screen is
        /// covered, it runs the action and then tweens the mask back over 0.3 s.
        /// </summary>
        private void CreateMask(Color startColor, Color endColor,Action ac = null)
        {
            Image mask = component.mask.GetComponent<Image>();
            DOTween.To(() => startColor,
                (v) =>
                {
                    mask.color = v;
                }, endColor, 0.3f);
            Timer.Once(0.5f, () =>
            {
                ac?.Invoke();
                DOTween.To(() => endColor,
                    (v) =>
                    {
                        mask.color = v;
                    }, startColor, 0.3f);
            });
        }
        
        private void PlayShowPlane()
        {
            // With time at 1.5 s, the background mark slides for 2.5 s and the emblem scales for
            // 1.5 s. The next mask starts 1.2 s in, so the main panel switches in 0.5 s after
            // that, at 1.7 s.
            float time = 1.5f;
          
            GameObjectUtil.SetActive(component.showPlane.gameObject, true);
            RectTransform bgmark = component.bgmark.GetComponent<RectTransform>();
            if (showSequence == null)
            {
                // Built on first use. Later reveals complete it without firing callbacks and
                // restart it from the beginning.
                showSequence = DOTween.Sequence().SetAutoKill(false);
                showSequence.Append(DOTween.To(() => (new Vector2(-300, -1000)),
                    (v) =>
                    {
                        bgmark.anchoredPosition = v;
                    }, new Vector2(-1000, -1700), time+1));
                showSequence.Join(component.sSSIma.transform.DORotate(new Vector3(0, 0, -6), 1f));
                showSequence.Join(component.sSSIma.transform.DOScale(1,time));
                showSequence.Join(component.tips.transform.DOScaleY(1,0.5f));
               
            }
            else
            {
                showSequence.Complete(false);
                showSequence.Restart();
            }

            Timer.Once(time-0.3f, () =>
            {
                CreateMask(new Color(0,0,0,0),Color.black,PlayMainPlane);
            });
            
        }

        private void PlayMainPlane()
        {
            // With time at 0.5 s, the portrait slides in over 0.5 s, most fades run for 1.5 s, and
            // closing is allowed after 0.5 s.
            float time = 0.5f;
            GameObjectUtil.SetActive(component.showPlane.gameObject, false);
            GameObjectUtil.SetActive(component.mainPlane.gameObject, true);
            
           RectTransform shareIcon = component.shareIcon.GetComponent<RectTransform>();
            // Built on the first play and rebuilt when the skill count changes; otherwise the
            // existing sequence is replayed.
            if (mainSequence == null)
            {
                mainSequence = DOTween.Sequence().SetAutoKill(false);
                mainSequence.Append(DOTween.To(() => (new Vector2(-200, 667)),
                    (v) =>
                    {
                        shareIcon.anchoredPosition = v;
                    }, new Vector2(0, 667), time));
                // These two fades start on their own rather than being joined to mainSequence, so
                // Restart does not replay them.
                DOTween.To(() => new Color(1,1,1,0),
                    (c) => component.bg.color = c, Color.white, time + 1);
                
                DOTween.To(() => new Color(1,1,1,0),
                    (c) => component.quaBg.color = c, Color.white, time + 1);

                RectTransform race = component.race.GetComponent<RectTransform>();
                
                // Appended, so the race slide and every tween joined after it start only once the
                // portrait slide has finished.
                mainSequence.Append(DOTween.To(() => (new Vector2(0, 380)),
                    (v) =>
                    {
                        race.anchoredPosition = v;
                    }, new Vector2(0, 160), 0.2f));
                mainSequence.Join(component.quaIma.transform.DOScale(1,0.2f));
                mainSequence.Join(DOTween.To(() => new Color(1,1,1,0),
                    (c) => component.quaIma.color = c, Color.white, 0.2f));
                mainSequence.Join(DOTween.To(() => new Color(0,0,0,0),
                    (c) => component.name.color = c, Color.black, time+1));
                mainSequence.Join(DOTween.To(() => new Color(0.31f,0.3f,0.3f,0),
                    (c) => component.backTxt.color = c, new Color(0.31f,0.3f,0.3f,1), time+1));
                mainSequence.Join(DOTween.To(() => new Color(1,1,1,0),
                    (c) => component.botIma.color = c, Color.white, time + 1));
                //播出技能组件动画
                
                
                for (int i = 0; i < skillCount; i++)
                {
                    // Spreads the icons evenly. A 600-wide layout with 3 skills gives per = 200
                    // and centres at 100, 300 and 500, each reached over 0.4 s from the icon's
                    // current position.
                    RectTransform rect = skillItemLst[i].transform.GetComponent<RectTransform>();
                    float per = skillLayout.width / skillCount;
                    mainSequence.Join(DOTween.To(() => rect.anchoredPosition,
                        (v) =>
                        {
                            rect.anchoredPosition = v;
                        }, new Vector2(per * i + per / 2, 0), 0.4f));
                    mainSequence.Join(DOTween.To(() => canvasGroup.alpha,
                        (v) => canvasGroup.alpha = v, 1, 0.4f));
                    
                }
            }
            else
            {
                mainSequence.Complete(false);
                mainSequence.Restart();
            }

            // Close is unblocked 0.5 s after the main panel appears, while some of its fades are
            // still running.
            Timer.Once(time, () => 
            {
                canClose = true;
            });
            
        }
        
    }
}
