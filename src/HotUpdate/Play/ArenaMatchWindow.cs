/*
 * Runs the arena matchmaking screen: both player panels slide in, two head icons scroll through
 * random frame images, the "matching" letters bob one at a time, and a seconds counter ticks.
 * OnShow resets state and starts the counter, the letter wave and the icon rotation, while the
 * open animation's completion starts the scrolling icons. The ArenaMatchRefreshSuc event only
 * raises isMatched; the once-a-second TimerUpdate acts on that flag only after waitTime seconds
 * have passed. It then stops the matching loops, slides the chosen opponent's head into the
 * centre, plays effects, fills the enemy panel and, one second later, asks to enter the arena
 * dungeon. The isMatching flag is the shared switch that every self-repeating tween checks before
 * scheduling its next step.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using HotUpdate.Event;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class ArenaMatchWindow : Window
    {
        /// <summary>
        /// View wrapper built from this window's Transform in OnInited; every widget reference
        /// below goes through it.
        /// </summary>
        private ArenaMatchComponent component;
        /// <summary>
        /// Elapsed seconds since OnShow, raised by TimerUpdate and shown as mm:ss.
        /// </summary>
        private int countDown = 0;
        /// <summary>
        /// While true, the letter wave and the icon scroll reschedule themselves from their
        /// OnComplete callbacks; StopMatchingTweener clears it to end both chains.
        /// </summary>
        private bool isMatching = true;
        /// <summary>
        /// Set only by the match event and cleared in OnShow; TimerUpdate reads it to decide when
        /// to play the matched sequence.
        /// </summary>
        private bool isMatched;
        private Proto.ArenaProto arenaProto;
        private CanvasGroup tempCanvasGroup;
        /// <summary>
        /// Height of one head icon, so the three slots in posList sit exactly one icon apart.
        /// </summary>
        private float offset;
        /// <summary>
        /// Minimum number of counter ticks shown before a reported match is acted on, even if the
        /// event arrives earlier.
        /// </summary>
        private int waitTime = 2;
        private List<string> pathList;
        private Tweener imaTweener;
        /// <summary>
        /// Start scale for the open animation: zero on X and Y so the window grows out of nothing,
        /// with Z kept at 1.
        /// </summary>
        private Vector3 v1 = new Vector3(0, 0, 1);
        /// <summary>
        /// The panels rest at ±starPosX off to the sides and slide in to ±endPosX: the top group on
        /// the negative side, the bottom group on the positive side.
        /// </summary>
        private float starPosX = 550f;
        private float endPosX = 30f;
        /// <summary>
        /// Three vertical slots, filled in OnInited: above (+offset), centre (0) and below
        /// (-offset).
        /// </summary>
        private List<Vector2> posList = new List<Vector2>(3);
        private List<Image> imageList = new List<Image>(2);
        /// <summary>
        /// Per-image step counters for the scrolling icons; a counter divisible by 3 means the
        /// image has just reached the top slot again.
        /// </summary>
        private List<int> indexList = new List<int>(2);
        /// <summary>
        /// One reusable tweener per scrolling image, indexed like imageList.
        /// </summary>
        private Tweener[] tweenerList = new Tweener[2];
        private string fullText;
        /// <summary>
        /// Pool of per-letter objects for the animated "matching" text; the text must not exceed
        /// 100 characters or indexing goes past the array.
        /// </summary>
        private GameObject[] letterObjects = new GameObject[100];
        public ArenaMatchWindow()
        {
            LoadViewPrefab("Arena/ArenaMatch.prefab");
        }
        protected override void OnInited()
        {
            base.OnInited();
            component = new(Transform);
            tempCanvasGroup = component.temp_head_bg_img.GetComponent<CanvasGroup>();
            // Every head frame icon path is collected once and used as the random pool for the
            // scrolling placeholder heads.
            var list = DB.GetAll<HeadFrameDB>();
            pathList = new();
            foreach (var data in list.Values)
            {
                pathList.Add(data.icon);
            }
            offset = component.temp_head_icon_img1.GetComponent<RectTransform>().sizeDelta.y;
            posList.Add(new(0, offset));
            posList.Add(new(0, 0));
            posList.Add(new(0, -offset));
            indexList.Add(0);
            indexList.Add(1);
            imageList.Add(component.temp_head_icon_img1);
            imageList.Add(component.temp_head_icon_img2);
        }
        protected override void OnShow()
        {
            base.OnShow();
            RectTransform rectTrans1 = component.top_group.GetComponent<RectTransform>();
            RectTransform rectTrans2 = component.bottom_group.GetComponent<RectTransform>();
            // Parks both panels off screen so the slide-in started after the open animation begins
            // from a known place.
            rectTrans1.anchoredPosition = new(-starPosX, rectTrans1.anchoredPosition.y);
            rectTrans2.anchoredPosition = new(starPosX, rectTrans2.anchoredPosition.y);
            countDown = 0;
            tempCanvasGroup.alpha = 1f;
            isMatched = false;
            isMatching = true;
            fullText = Lang.Ins.Get("匹配中");
            LoadMyInfo();
            // Passing null blanks the enemy panel and hides its icons until a real opponent is
            // chosen.
            LoadEnemyInfo(null);
            PlayImageAmin();
            // Called once directly so the counter shows 00:01 at once instead of waiting for the
            // first loop tick.
            TimerUpdate();
            ArenaRequester.Ins.OnArenaRefresh();
            Timer.Loop(1f, TimerUpdate);
            // Letters already created on an earlier show are kept, because CreaeLetterObject skips
            // slots that are not null.
            for (int i = 0; i < fullText.Length; i++)
            {
                CreaeLetterObject(i);
            }
            PlayTextTweener(0);
        }
        protected override void OnOpenAnim(Action onAnimEnd)
        {
            base.OnOpenAnim(onAnimEnd);
            RectTransform.localScale = v1;
            // SetUpdate(true) lets the scale-in run independently of Time.timeScale; X grows over
            // 0.4s while Y grows over 0.5s with an overshoot, both joined to run together.
            Sequence openSequence = DOTween.Sequence().SetUpdate(true);
            openSequence.Append(RectTransform.DOScaleX(1f, 0.4f));
            openSequence.Join(RectTransform.DOScaleY(1f, 0.5f).SetEase(Ease.OutBack));
            // The panel slide and icon scrolling start only after the scale-in has finished.
            openSequence.OnComplete(PlayOpenTweener);
        }
        protected override void OnHide()
        {
            base.OnHide();
            RectTransform rectTrans1 = component.top_group.GetComponent<RectTransform>();
            RectTransform rectTrans2 = component.bottom_group.GetComponent<RectTransform>();
            rectTrans1.anchoredPosition = new(-starPosX, rectTrans1.anchoredPosition.y);
            rectTrans2.anchoredPosition = new(starPosX, rectTrans2.anchoredPosition.y);
            // Paused rather than killed, so PlayImageAmin can resume the same rotation on the next
            // show.
            imaTweener?.Pause();
            Timer.Clear(TimerUpdate);
            // Also clears isMatching, so pending letter and icon callbacks stop rescheduling.
            StopMatchingTweener();
        }
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.matching_txt.text = Lang.Ins.Get("匹配中");
            component.matched_txt.text = Lang.Ins.Get("匹配成功");
        }
        protected override void OnRegister()
        {
            base.OnRegister();
            // Paired with the RemoveEvent in OnUnRegister, so the handler is not left attached to
            // the event module.
            EventModule.Ins.WatchEvent(EventId.ArenaMatchRefreshSuc, OnMatchSuccess);
        }
        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.ArenaMatchRefreshSuc, OnMatchSuccess);
        }
        private void LoadMyInfo()
        {
            // The title icon is hidden first and shown again only when a title id is worn, so a
            // previous title never lingers.
            GameObjectUtil.SetActive(component.my_title_icon_img, false);
            LoadTex2d(UIConfigure.GetHeadIcon(GlobalModule.SelfData.headId), component.my_head_icon_img);
            UIConfigure.SetHeadFrameIcon(GlobalModule.SelfData.frameId, this, component.my_kuang_img);
            // The awaken title prefix appears only when that system is open and a stage record
            // exists, e.g. "[Title]Name"; otherwise the plain name is used.
            if (SystemOpener.Ins.IsOpened(SystemId.AWAKEN) && ManagedSingleton<AwakenData>.Ins.AwakenStageDB != null)
            {
                component.my_name_txt.text = "[" + Lang.Ins.DBGet(ManagedSingleton<AwakenData>.Ins.AwakenStageDB.titleColorName) + "]" + GlobalModule.SelfData.Name;
            }
            else
            {
                component.my_name_txt.text = GlobalModule.SelfData.Name;
            }
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(204).icon, component.my_score_icon_img);
            component.my_score_txt.text = ManagedSingleton<ArenaData>.Ins.Score.ToString();
            component.my_hurt_txt.text = ManagedSingleton<ActorData>.Ins.GetMainActorPower().ToString(2);
            if (ManagedSingleton<RoleTitleData>.Ins.GetWearId() != 0)
            {
                var titleDb = DB.Get<TitleDB>(ManagedSingleton<RoleTitleData>.Ins.GetWearId());
                GameObjectUtil.SetActive(component.my_title_icon_img, true);
                LoadTex2d(UIAssetDefine.AtLoadTitle + titleDb.icon, component.my_title_icon_img);
                component.my_title_txt.text = Lang.Ins.DBGet(titleDb.colorname);
                component.my_title_txt.GetComponent<UIExtern.TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(titleDb.OutLineColor));
            }
        }
        /// <summary>
        /// With a non-null argument, fills the enemy panel from a Proto.ArenaProto; with null,
        /// blanks its texts and hides its four icons.
        /// </summary>
        private void LoadEnemyInfo(object data)
        {
            if (data != null)
            {
                GameObjectUtil.SetActive(component.enemy_score_icon_img, true);
                GameObjectUtil.SetActive(component.enemy_hurt_icon_img, true);
                GameObjectUtil.SetActive(component.enemy_head_icon_img, true);
                GameObjectUtil.SetActive(component.enemy_title_icon_img, true);
                arenaProto = data as Proto.ArenaProto;
                string titleName = UIConfigure.GetAwakenTitleName(arenaProto.HeroProfile.TitleID);
                component.enemy_name_txt.text = titleName + arenaProto.HeroProfile.Name.ToStringUtf8();
                LoadTex2d(UIConfigure.GetHeadIcon(arenaProto.HeroProfile.HeadID) ?? "", component.enemy_head_icon_img);
                UIConfigure.SetHeadFrameIcon(arenaProto.HeroProfile.FrameID, this, component.enemy_kuang_img);
                LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(204).icon, component.enemy_score_icon_img);
                component.enemy_score_txt.text = arenaProto.Score.ToString();
                // Power arrives as a two-part big number (A, B) and is formatted by
                // BigInt.ToString.
                component.enemy_hurt_txt.text = BigInt.ToString(arenaProto.FightActors.Power.A, arenaProto.FightActors.Power.B, 2);
                if (arenaProto.HeroProfile.WearTitle != 0)
                {
                    var titleDb = DB.Get<TitleDB>(arenaProto.HeroProfile.WearTitle);
                    LoadTex2d(UIAssetDefine.AtLoadTitle + titleDb.icon, component.enemy_title_icon_img);
                    component.enemy_title_txt.text = Lang.Ins.DBGet(titleDb.colorname);
                    component.enemy_title_txt.GetComponent<UIExtern.TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(titleDb.OutLineColor));
                }
                else
                {
                    // No worn title: the title icon is hidden again after being switched on at the
                    // top of this branch.
                    GameObjectUtil.SetActive(component.enemy_title_icon_img, false);
                }
            }
            else
            {
                component.enemy_name_txt.text = "";
                component.enemy_hurt_txt.text = "";
                component.enemy_score_txt.text = "";
                GameObjectUtil.SetActive(component.enemy_score_icon_img, false);
                GameObjectUtil.SetActive(component.enemy_hurt_icon_img, false);
                GameObjectUtil.SetActive(component.enemy_head_icon_img, false);
                GameObjectUtil.SetActive(component.enemy_title_icon_img, false);
            }
        }
        private void PlayOpenTweener()
        {
            RectTransform rectTrans1 = component.top_group.GetComponent<RectTransform>();
            RectTransform rectTrans2 = component.bottom_group.GetComponent<RectTransform>();
            rectTrans1.anchoredPosition = new(-starPosX, rectTrans1.anchoredPosition.y);
            rectTrans2.anchoredPosition = new(starPosX, rectTrans2.anchoredPosition.y);
            // Top group goes from -550 to -30 and bottom from 550 to 30 on X over 0.5s, with Y
            // kept.
            DOTween.To(() => rectTrans1.anchoredPosition, v => rectTrans1.anchoredPosition = v, new Vector2(-endPosX, rectTrans1.anchoredPosition.y), 0.5f);
            DOTween.To(() => rectTrans2.anchoredPosition, v => rectTrans2.anchoredPosition = v, new Vector2(endPosX, rectTrans2.anchoredPosition.y), 0.5f).OnComplete(() =>
            {
                // Once the bottom panel lands, image 0 starts in the top slot heading to the
                // centre and image 1 starts in the centre heading to the bottom, each with a
                // random frame icon.
                for (int i = 0; i < imageList.Count; i++)
                {
                    imageList[i].GetComponent<RectTransform>().anchoredPosition = posList[i];
                    indexList[i] = i;
                    LoadTex2d(UIAssetDefine.AtLoadHead + pathList[UnityEngine.Random.Range(0, pathList.Count)], imageList[i]);
                    PlayMatchingTweener(i, i + 1);
                }
            });
        }
        private void TimerUpdate()
        {
            // Example: after 75 ticks the label reads 01:15 (75 / 60 = 1, 75 % 60 = 15).
            countDown++;
            GameObjectUtil.SetActive(component.time_txt, true);
            GameObjectUtil.SetActive(component.matching_txt, true);
            GameObjectUtil.SetActive(component.matched_txt, false);
            component.time_txt.text = string.Format("{0:D2}:{1:D2}", countDown / 60, countDown % 60);
            // With waitTime 2, a match is handled no earlier than the third tick; until then, or
            // while no match has arrived, the screen keeps counting.
            if (countDown > waitTime)
            {
                if (isMatched)
                {
                    Timer.Clear(TimerUpdate);
                    // Both placeholder images get the chosen opponent's head, so whichever one is
                    // visible during the final slide shows the right face.
                    LoadTex2d(UIConfigure.GetHeadIcon(ManagedSingleton<ArenaData>.Ins.choosePlayer.HeroProfile.HeadID) ?? "", component.temp_head_icon_img1);
                    LoadTex2d(UIConfigure.GetHeadIcon(ManagedSingleton<ArenaData>.Ins.choosePlayer.HeroProfile.HeadID) ?? "", component.temp_head_icon_img2);
                    PlayMatchedTweener();
                }
            }
        }
        /// <summary>
        /// Creates one Text object per character, copying font, size, colour and outline from
        /// matching_txt and parenting it there.
        /// </summary>
        private void CreaeLetterObject(int index)
        {
            if (letterObjects[index] == null)
            {
                letterObjects[index] = new(fullText[index].ToString());
                var text = letterObjects[index].AddComponent<Text>();
                text.text = fullText[index].ToString();
                text.font = component.matching_txt.font;
                text.fontSize = component.matching_txt.fontSize;
                text.color = component.matching_txt.color;
                text.alignment = TextAnchor.MiddleCenter;
                var outline = letterObjects[index].AddComponent<UIExtern.TextOutline>();
                outline.ModifyOutlineColor(component.matching_txt.GetComponent<UIExtern.TextOutline>().OutlineColor);
                outline.ModifyOutlineWidth(component.matching_txt.GetComponent<UIExtern.TextOutline>().OutlineWidth);
                var rectTrans = letterObjects[index].GetComponent<RectTransform>();
                rectTrans.SetParent(component.matching_txt.transform, false);
                // Letters sit 45 units apart around the label centre, using integer half-length:
                // for 3 letters, length / 2 = 1, giving -45, 0 and 45.
                rectTrans.anchoredPosition = new((index - fullText.Length / 2) * 45f, 0);
            }
        }
        private void PlayTextTweener(int index)
        {
            // The label's own text is emptied because the separate letter objects now draw it.
            component.matching_txt.text = string.Empty;
            // Wraps the index so the wave loops: with 3 letters, index 3 becomes 0.
            index = index % fullText.Length;
            // Each letter rises 20 units in 0.3s and drops back in 0.3s; only then does the next
            // letter start, so one letter moves at a time.
            letterObjects[index].transform.DOLocalMoveY(20, 0.3f).SetEase(Ease.InOutSine).OnComplete(() =>
            {
                letterObjects[index].transform.DOLocalMoveY(0, 0.3f).OnComplete(() =>
                {
                    if (isMatching)
                    {
                        PlayTextTweener(index + 1);
                    }
                });
            });
        }
        private void StopTextTweener()
        {
            // Destroys every created letter and nulls its slot, so the next OnShow builds them
            // again from the current text.
            for (int i = 0; i < letterObjects.Length; i++)
            {
                if (letterObjects[i] != null)
                {
                    UnityEngine.Object.Destroy(letterObjects[i]);
                    letterObjects[i] = null;
                }
            }
        }
        private void PlayMatchingTweener(int index, int posIndex)
        {
            // Slot index wraps over the three positions; e.g. a target of 3 becomes slot 0 (top).
            posIndex = posIndex % posList.Count;
            var rectTrans = imageList[index].GetComponent<RectTransform>();
            // Each image's tweener is built only once, with auto-kill off. Later calls for the
            // same index give it the new end value and restart it from the current position.
            if (tweenerList[index] == null)
            {
                tweenerList[index] = DOTween.To(() => rectTrans.anchoredPosition, v => rectTrans.anchoredPosition = v, posList[posIndex], 0.3f).SetAutoKill(false).SetEase(Ease.Linear).OnComplete(() =>
                {
                    // Trace for image 0: counter 0 heads to slot 1, counter 1 to slot 2, counter 2
                    // to slot 0, and counter 3 picks a new random icon before heading to slot 1,
                    // so the icon changes on each return to the top.
                    if (isMatching)
                    {
                        indexList[index]++;
                        if (indexList[index] % posList.Count == 0)
                        {
                            LoadTex2d(UIAssetDefine.AtLoadHead + pathList[UnityEngine.Random.Range(0, pathList.Count - 1)], imageList[index]);
                        }
                        PlayMatchingTweener(index, indexList[index] + 1);
                    }
                });
            }
            else
            {
                DoTweenUtil.Complete(tweenerList[index]);
                tweenerList[index].ChangeEndValue(posList[posIndex], true);
                tweenerList[index].Restart();
            }
        }
        private void StopMatchingTweener()
        {
            // Cleared before the kills so any callback still running no longer schedules further
            // steps.
            isMatching = false;
            // Each tweener is killed and its slot nulled, so the next PlayMatchingTweener builds a
            // fresh one.
            for (int i = tweenerList.Length - 1; i >= 0; i--)
            {
                tweenerList[i].Kill();
                tweenerList[i] = null;
            }
        }
        private void PlayMatchedTweener()
        {
            // The matching loops and letter objects are torn down before the final slide starts.
            StopMatchingTweener();
            StopTextTweener();
            // Both placeholders are reset to the top slot; image 0, which is temp_head_icon_img1,
            // then slides to the centre over 0.5s.
            component.temp_head_icon_img1.GetComponent<RectTransform>().anchoredPosition = posList[0];
            component.temp_head_icon_img2.GetComponent<RectTransform>().anchoredPosition = posList[0];
            LoadTex2d(UIConfigure.GetHeadIcon(ManagedSingleton<ArenaData>.Ins.choosePlayer.HeroProfile.HeadID) ?? "", component.temp_head_icon_img1);
            RectTransform rectTrans = imageList[0].GetComponent<RectTransform>();
            // The placeholder layer is made fully visible for the slide; PlayMatchedEffect fades
            // it out afterwards.
            tempCanvasGroup.alpha = 1;
            DOTween.To(() => rectTrans.anchoredPosition, v => rectTrans.anchoredPosition = v, posList[1], 0.5f).SetEase(Ease.Linear).OnComplete(() =>
            {
                PlayMatchedEffect();
            });
        }
        private void PlayMatchedEffect()
        {
            GameObjectUtil.SetActive(component.time_txt, false);
            GameObjectUtil.SetActive(component.matching_txt, false);
            GameObjectUtil.SetActive(component.matched_txt, true);
            // Two effects are played; the enemy panel is filled in only from the second effect's
            // callback.
            EffectUtils.PlayEffect(2100130, component.middle_group.transform);
            EffectUtils.PlayEffect(2100131, component.effectParent.transform, Vector2.zero, (eff) =>
            {
                LoadEnemyInfo(ManagedSingleton<ArenaData>.Ins.choosePlayer);
                // Fading the placeholder group to 0 over 0.2s reveals the enemy head that
                // LoadEnemyInfo has just loaded.
                DOTween.To(() => tempCanvasGroup.alpha, v => tempCanvasGroup.alpha = v, 0, 0.2f);
                // After one more second, the chosen opponent's profile id is decoded into a HeroId
                // and sent as the arena dungeon entry request.
                Timer.Once(1f, () => { HeroId heroId = new(); heroId.Decode(ManagedSingleton<ArenaData>.Ins.choosePlayer.HeroProfile.Id); ArenaRequester.Ins.OnArenaDungeonEnter(heroId); });
            });
        }
        private void PlayImageAmin()
        {
            if (imaTweener == null)
            {
                // Rotates middle_image from 0 to 360 degrees on Z over 15s, looping forever;
                // auto-kill is off so the same tweener can be paused and replayed across shows.
                imaTweener = DOTween.To(() => new Vector3(0, 0, 0), v => component.middle_image.GetComponent<RectTransform>().eulerAngles = v, new Vector3(0, 0, 360), 15f).SetLoops(-1).SetAutoKill(false).SetEase(Ease.Linear);
            }
            else
            {
                imaTweener.Play();
            }
        }
        /// <summary>
        /// Only records the match; TimerUpdate performs the switch on its next tick after the wait
        /// time.
        /// </summary>
        private void OnMatchSuccess()
        {
            isMatched = true;
        }
    }
}
