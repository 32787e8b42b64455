/*
 * Drives one cell of the potion shelf board: Init caches its child images and Spine icon once,
 * then SetData draws the cell from the shared PotionItemData entry at its index. Color codes above
 * 100 show a paint image whose resource uses the code modulo 100, other positive codes show the
 * animated potion icon, and zero or less shows neither. Most accessors forward to the data at
 * m_Index and fall back to a neutral value when no data is set. A cell can also serve as a locked
 * temporary copy of another cell, linked through fromPotionGridUI until Clear.
 */
using System.Collections;
using System.Collections.Generic;
using cfg;
using DG.Tweening;
using GameCore;
using UnityEngine;
using UnityEngine.UI;

namespace game
{
    public class PotionGridUI : MonoBehaviour
    {
        public int Index => m_Index;
        public int ColorType => m_ColorType;

        public bool IsIdle
        {
            set { m_IsIdle = value; }
            get { return m_IsIdle; }
        }

        public PotionItemData ItemData => m_Data;

        public PotionItem PotionItem => m_PotionItem;

        /// <summary>
        /// Position of this cell in the data lists; every per-cell read or write on m_Data goes
        /// through it.
        /// </summary>
        private int m_Index;
        /// <summary>
        /// Raw color code cached from the data, possibly above 100 for paint cells; Copy can
        /// overwrite it with another cell's code while the data keeps its own.
        /// </summary>
        private int m_ColorType;
        /// <summary>
        /// Set true by Clear and false by SetTemporaryData.
        /// </summary>
        private bool m_IsIdle;

        /// <summary>
        /// Cell this one was copied from while acting as a temporary copy; cleared by Clear,
        /// ClearFromPotionGridUI and SetFromGridUI(null).
        /// </summary>
        [System.NonSerialized]
        public PotionGridUI fromPotionGridUI;

        /// <summary>
        /// Entries are chosen by the potion resource's TypeIndex; Copy turns on only the matching
        /// entry in this list and the failed-judgment list.
        /// </summary>
        [SerializeField] private List<GameObject> m_PourWaterEffectList = new List<GameObject>();
        [SerializeField] private List<GameObject> m_JudgmentFailedEffectList = new List<GameObject>();
        /// <summary>
        /// Turned off by Init and Clear and on only by OpenAudioFly.
        /// </summary>
        [SerializeField] private List<GameObject> m_AudioFlyList = new List<GameObject>();

        private PotionItemData m_Data;
        private PotionItem m_PotionItem;

        private RectTransform m_RectTransform;
        private Button m_btn_gild;
        private Image m_bg_nml;
        private Image m_bg_light;

        private Image m_paint;
        private GameObject m_icon;

        private Spine.Unity.SkeletonGraphic m_spine_icon;
        private Animation m_Animation;
        private UnityEngine.Events.UnityAction<PotionGridUI> m_Callback;

        private EventPotionDataManager m_DataManager;

        /// <summary>
        /// While set, clicks are dropped; SetTemporaryData and LockOperation set it, Clear and
        /// UnlockOperation reset it.
        /// </summary>
        private bool m_IsLocking = false;

        public void CloseAudioFly()
        {
            for (int i = 0; i < m_AudioFlyList.Count; i++)
            {
                m_AudioFlyList[i].SetActive(false);
            }
        }
        public void OpenAudioFly()
        {
            for (int i = 0; i < m_AudioFlyList.Count; i++)
            {
                m_AudioFlyList[i].SetActive(true);
            }
        }
        /// <summary>
        /// Needs Init first, since it uses the cached children and data manager. With isShow false
        /// only the index is stored and the cell hidden, so m_Data stays from any earlier call.
        /// </summary>
        public void SetData(PotionItemData pData, int pIndex, EventPotionBlock potionBlock, bool isShow)
        {
            if (!isShow)
            {
                m_Index = pIndex;
                gameObject.SetActive(false);
                return;
            }
            gameObject.SetActive(true);
            m_Data = pData;
            m_Index = pIndex;
            m_ColorType = m_Data.ColorTypeList[m_Index];
            int colorType = m_ColorType;
            // E.g. code 103 shows the paint with resource 3, code 5 shows the icon with resource
            // 5, and code 0 hides both.
            if (colorType > 100)
            {
                colorType %= 100;
                m_icon.gameObject.SetActive(false);
                m_paint.gameObject.SetActive(true);
            }
            else if (colorType > 0)
            {
                m_icon.gameObject.SetActive(true);
                m_paint.gameObject.SetActive(false);
            }
            else
            {
                m_icon.gameObject.SetActive(false);
                m_paint.gameObject.SetActive(false);
            }

            // Looked up with the reduced code, so paint code 103 and icon code 3 share one
            // resource entry.
            var resource = m_DataManager.GetPotionResource(colorType);
            if (!string.IsNullOrEmpty(resource.PaintResName))
            {
                m_paint.sprite = m_DataManager.SpriteAtlas.GetSprite(resource.PaintResName);
            }

            if (!string.IsNullOrEmpty(resource.ItemResName))
            {
                SetIconSkin(resource.ItemResName);
            }

            // The raw code is tested, so only icon cells get the looping idle animation and paint
            // cells stay still.
            if (m_ColorType > 0 && m_ColorType < 100)
                PlaySpinAnimation(0, "potion_idle", true);
            
            // With no block the background sprites and their visibility keep their previous state.
            if (potionBlock != null)
            {
                m_bg_nml.sprite = m_DataManager.SpriteAtlas.GetSprite(potionBlock.ResourceList[m_Index]);
                m_bg_light.sprite = m_DataManager.SpriteAtlas.GetSprite(potionBlock.ResourceLightList[m_Index]);
                
                // A solved shelf shows the light background in place of the normal one.
                if (m_Data.ShelfTypeList[m_Index] == EventPotionShelfType.Shelf_Success)
                {
                    m_bg_nml.gameObject.SetActive(false);
                    m_bg_light.gameObject.SetActive(true);
                }
                else
                {
                    m_bg_nml.gameObject.SetActive(true);
                    m_bg_light.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Takes size, scale, optionally world position, the color code, paint sprite and icon skin
        /// from another cell; m_Data and m_Index remain this cell's own.
        /// </summary>
        public void Copy(PotionGridUI potionGridUI, bool copyDataEntirely, bool copyPosition = true)
        {
            m_RectTransform.sizeDelta = potionGridUI.m_RectTransform.sizeDelta;
            m_RectTransform.localScale = potionGridUI.m_RectTransform.localScale;
            if (copyPosition)
            {
                m_RectTransform.position = potionGridUI.m_RectTransform.position;
            }
            m_ColorType = potionGridUI.m_ColorType;
            // Effects are picked only for icon codes whose resource has both names; otherwise both
            // effect lists keep their current states.
            if (m_ColorType > 0 && m_ColorType < 100)
            {
                var resource = m_DataManager.GetPotionResource(m_ColorType);
                if (!string.IsNullOrEmpty(resource.PaintResName) && !string.IsNullOrEmpty(resource.ItemResName))
                {
                    int typeIndex = resource.TypeIndex;
                    // TypeIndex is bounded by TypeCount, and each loop runs over its own list, so
                    // an index past a list's end leaves every entry of that list off; e.g.
                    // TypeIndex 2 turns on entry 2 of both lists and turns the rest off.
                    if (typeIndex >= 0 && typeIndex < resource.TypeCount)
                    {
                        int count = m_PourWaterEffectList.Count;
                        for (int i = 0; i < count; i++)
                        {
                            if (i == typeIndex)
                            {
                                m_PourWaterEffectList[i].SetActive(true);
                            }
                            else
                            {
                                m_PourWaterEffectList[i].SetActive(false);
                            }
                        }
                        count = m_JudgmentFailedEffectList.Count;
                        for (int i = 0; i < count; i++)
                        {
                            if (i == typeIndex)
                            {
                                m_JudgmentFailedEffectList[i].SetActive(true);
                            }
                            else
                            {
                                m_JudgmentFailedEffectList[i].SetActive(false);
                            }
                        }
                    }
                }
            }
            
            // Sprite and skin are copied whatever the code, so a paint copy also carries the
            // source's icon skin.
            m_paint.sprite = potionGridUI.m_paint.sprite;
            SetIconSkin(potionGridUI.GetIconSkin());
        }
        
        /// <summary>
        /// Reloads m_ColorType from the data, undoing a code set by Copy, and reapplies paint, icon
        /// skin and background sprites without changing which children are active.
        /// </summary>
        public void ResetImageSprite()
        {
            m_ColorType = m_Data.ColorTypeList[m_Index];
            // Empty cells keep whatever sprites they show.
            if (m_ColorType <= 0)
            {
                return;
            }

            int colorType = m_ColorType;
            if (colorType > 100)
            {
                colorType %= 100;
            }
            
            var resource = m_DataManager.GetPotionResource(colorType);
            if (!string.IsNullOrEmpty(resource.PaintResName))
            {
                m_paint.sprite = m_DataManager.SpriteAtlas.GetSprite(resource.PaintResName);
            }
            
            if (!string.IsNullOrEmpty(resource.ItemResName))
            {
                SetIconSkin(resource.ItemResName);
            }
            
            var count = m_Data.ColorTypeList.Count;
            // The block is looked up by the number of cells in the data, the same list length the
            // background indexes rely on.
            var potionBlock = m_DataManager.GetEventPotionBlock(count);
            if (potionBlock != null)
            {
                m_bg_nml.sprite = m_DataManager.SpriteAtlas.GetSprite(potionBlock.ResourceList[m_Index]);
                m_bg_light.sprite = m_DataManager.SpriteAtlas.GetSprite(potionBlock.ResourceLightList[m_Index]);
            }
        }

        public string GetIconSkin()
        {
            return m_spine_icon.Skeleton.Skin.Name;
        }
        public void SetIconSkin(string skin)
        {
            m_spine_icon.Skeleton.SetSkin(skin);
        }

        public void PlaySpinAnimation(int trackIndex, string animationName, bool loop)
        {
            m_spine_icon.AnimationState.SetAnimation(trackIndex, animationName, loop);
        }

        /// <summary>
        /// Besides the reference, writes the source's index into this cell's data entry; a null
        /// argument clears only the reference and leaves the stored index.
        /// </summary>
        public void SetFromGridUI(PotionGridUI gridUI)
        {
            if (gridUI == null)
            {
                fromPotionGridUI = null;
            }
            else
            {
                fromPotionGridUI = gridUI;
                SetFromDisplayAreaIndex(gridUI.Index);
            }
        }

        /// <summary>
        /// Reads the live data value, which can differ from the cached ColorType after SetColorType
        /// or Copy; -1 means no data.
        /// </summary>
        public int GetColorType()
        {
            if (m_Data == null)
            {
                return -1;
            }

            return m_Data.GetColorType(Index);
        }

        public void SetColorType(int type)
        {
            if (m_Data == null)
            {
                return;
            }
            m_Data.SetColorType(m_Index, type);
        }

        /// <summary>
        /// Like the accessors below, without data getters return a neutral value (Shelf_Default,
        /// GridState_Invalid or -1) and setters do nothing.
        /// </summary>
        public EventPotionShelfType GetShelfType()
        {
            if (m_Data == null)
            {
                return EventPotionShelfType.Shelf_Default;
            }
            return m_Data.ShelfTypeList[m_Index];
        }

        /// <summary>
        /// Writes straight into the shared list; the light background appears only when SetData
        /// runs again.
        /// </summary>
        public void SetShelfTypeSuccess()
        {
            if (m_Data == null)
            {
                return;
            }

            m_Data.ShelfTypeList[m_Index] = EventPotionShelfType.Shelf_Success;
        }
        public void SetShelfTypeDefault()
        {
            if (m_Data == null)
            {
                return;
            }

            m_Data.ShelfTypeList[m_Index] = EventPotionShelfType.Shelf_Default;
        }

        public EventPotionGridState GetGridState()
        {
            if (m_Data == null)
            {
                return EventPotionGridState.GridState_Invalid;
            }

            return m_Data.GetGridState(m_Index);
        }
        public void SetGridState(EventPotionGridState state)
        {
            if (m_Data == null)
            {
                return;
            }
            m_Data.SetGridState(m_Index, state);
        }
        public int GetFromDisplayAreaIndex()
        {
            if (m_Data == null)
            {
                return -1;
            }
            return m_Data.GetFromDisplayAreaIndex(m_Index);
        }
        public void SetFromDisplayAreaIndex(int value)
        {
            if (m_Data == null)
            {
                return;
            }
            m_Data.SetFromDisplayAreaIndex(m_Index, value);
        }

        /// <summary>
        /// Clears both the reference and the stored source index, setting the latter to -1; the
        /// return value is always 0.
        /// </summary>
        public int ClearFromPotionGridUI()
        {
            fromPotionGridUI = null;
            SetFromDisplayAreaIndex(-1);
            return 0;
        }

        /// <summary>
        /// Must run before any other call, as every other method uses the references cached here;
        /// children are found by fixed paths under btn_gild. Listeners are removed before adding,
        /// so re-initialising a cell leaves one click handler.
        /// </summary>
        public void Init(int gridIndex, UnityEngine.Events.UnityAction<PotionGridUI> btnCallback, PotionItem pItem, EventPotionDataManager pDataManager)
        {
            m_Index = gridIndex;
            m_Callback = btnCallback;
            m_PotionItem = pItem;
            m_DataManager = pDataManager;
            m_RectTransform = transform.GetComponent<RectTransform>();
            m_Animation = transform.GetComponent<Animation>();
            m_btn_gild = transform.Find("btn_gild").GetComponent<Button>();
            m_btn_gild.onClick.RemoveAllListeners();
            m_btn_gild.onClick.AddListener(OnBtnClickListener);

            m_bg_nml = transform.Find("btn_gild/bg_nml").GetComponent<Image>();
            m_bg_light = transform.Find("btn_gild/bg_light").GetComponent<Image>();

            m_paint = transform.Find("btn_gild/paint").GetComponent<Image>();
            m_icon = transform.Find("btn_gild/icon").gameObject;
            m_spine_icon = transform.Find("btn_gild/icon/spine").GetComponent<Spine.Unity.SkeletonGraphic>();
            CloseAudioFly();
        }

        /// <summary>
        /// Sets local position, whereas Copy moves cells by world position.
        /// </summary>
        public void SetRootPosition(Vector3 position)
        {
            transform.GetComponent<RectTransform>().localPosition = position;
        }

        public void ShowIcon()
        {
            m_icon.gameObject.SetActive(true);
        }

        public bool IsIconActive()
        {
            return m_icon.activeSelf;
        }
        public bool IsBtnGildActive()
        {
            return m_btn_gild.gameObject.activeSelf;
        }
        public bool IsActive()
        {
            return gameObject.activeSelf;
        }

        /// <summary>
        /// Hides the icon and paint layers but keeps the backgrounds; HideNetherUI does the
        /// reverse.
        /// </summary>
        public void HideUpperUI()
        {
            m_icon.gameObject.SetActive(false);
            m_paint.gameObject.SetActive(false);
        }

        public void HideNetherUI()
        {
            m_bg_nml.gameObject.SetActive(false);
            m_bg_light.gameObject.SetActive(false);
        }

        public void ShowPaint()
        {
            m_icon.gameObject.SetActive(false);
            m_paint.gameObject.SetActive(true);
        }

        /// <summary>
        /// Faces the active pour effect by the sign of its x scale: 1 here for left, -1 in
        /// SetPourWaterRight.
        /// </summary>
        public void SetPourWaterLeft()
        {
            var rectTransform = GetPourWaterEffectGameObject().transform.GetComponent<RectTransform>();
            if (rectTransform != null)
            {
                Vector3 cur = rectTransform.localScale;
                cur.x = 1;
                rectTransform.localScale = cur;
            }
        }

        public void SetPourWaterRight()
        {
            var rectTransform = GetPourWaterEffectGameObject().transform.GetComponent<RectTransform>();
            if (rectTransform != null)
            {
                Vector3 cur = rectTransform.localScale;
                cur.x = -1;
                rectTransform.localScale = cur;
            }
        }

        /// <summary>
        /// Returns the effect at the resource's TypeIndex for icon codes whose resource has both
        /// names, or null otherwise; here the index is bounded by the list size rather than
        /// TypeCount.
        /// </summary>
        private GameObject GetPourWaterEffectGameObject()
        {
            if (m_ColorType > 0 && m_ColorType < 100)
            {
                var resource = m_DataManager.GetPotionResource(m_ColorType);
                if (!string.IsNullOrEmpty(resource.PaintResName) && !string.IsNullOrEmpty(resource.ItemResName))
                {
                    int cnt = m_PourWaterEffectList.Count;
                    if (resource.TypeIndex >= 0 && resource.TypeIndex < cnt)
                    {
                        return m_PourWaterEffectList[resource.TypeIndex];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Does nothing when the cell has no Animation component or no clip name is given.
        /// </summary>
        public void PlayAnimation(string anim)
        {
            if (m_Animation == null || string.IsNullOrEmpty(anim))
            {
                return;
            }
            m_Animation.Play(anim);
        }

        /// <summary>
        /// Coroutine for the reveal sequence: e.g. with delay 0.5, wait 1 and duration 2, an empty
        /// cell appears after 0.5 s with gild_show, idles for 1 s, plays spineAnim for 2 s, then
        /// idles again. Cells in any other state are hidden after the delay.
        /// </summary>
        public IEnumerator HandleShowStep(float delayTime, float waitforSpineTime, string spineAnim, float spineDurationTime,
            EventPotionGridState gridState)
        {
            yield return new WaitForSeconds(delayTime);

            if (gridState == EventPotionGridState.GridState_Empty)
            {
                gameObject.SetActive(true);
                PlayAnimation("gild_show");
                PlaySpinAnimation(0, "potion_idle", true);
                yield return new WaitForSeconds(waitforSpineTime);
                PlaySpinAnimation(0, spineAnim, true);
                yield return new WaitForSeconds(spineDurationTime);
                PlaySpinAnimation(0, "potion_idle", true);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Gives the cell its own override-sorting canvas at order 10 so it draws above its
        /// siblings, and disables the button component so it takes no clicks whatever m_IsLocking
        /// says; ResumeFromGuide removes the canvas and re-enables it.
        /// </summary>
        public void FirstWrongGuide()
        {
            var canvas = gameObject.AddComponent<Canvas>();
            canvas.overrideSorting = true;
            canvas.sortingOrder = 10;
            canvas.additionalShaderChannels = AdditionalCanvasShaderChannels.TexCoord1;
            m_btn_gild.enabled = false;
        }

        public void ResumeFromGuide()
        {
            var canvas = gameObject.GetComponent<Canvas>();
            if (canvas != null)
            {
                Destroy(canvas);
            }
            m_btn_gild.enabled = true;
        }

        public void LockOperation()
        {
            m_IsLocking = true;
        }

        public void UnlockOperation()
        {
            m_IsLocking = false;
        }

        /// <summary>
        /// Order matters: Clear resets link and lock first, Copy takes src's visuals and position,
        /// SetFromGridUI links back and stores src's index in this cell's data, and only then is
        /// the lock set, so it holds until Clear or UnlockOperation.
        /// </summary>
        public void SetTemporaryData(PotionGridUI src)
        {
            Clear();
            IsIdle = false;
            Copy(src, true, true);
            SetFromGridUI(src);
            LockOperation();
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Plays the success clip on the given cell, not on this one; only this cell's data manager
        /// is checked.
        /// </summary>
        public void ChangeToSuccess(PotionGridUI item)
        {
            if (m_DataManager == null)
            {
                return;
            }
            item.PlayAnimation("gild_success");
        }

        /// <summary>
        /// The callback runs only when data is set, the round is not over and the cell is unlocked.
        /// </summary>
        public void OnBtnClickListener()
        {
            if (m_Data == null || m_Data.isOver)
            {
                return;
            }

            if (m_IsLocking)
            {
                return;
            }

            if (m_Callback != null)
            {
                m_Callback(this);
            }
        }

        /// <summary>
        /// Returns the cell to idle: drops the source reference but keeps the stored source index
        /// in the data, unlocks clicks and hides the audio objects.
        /// </summary>
        public void Clear()
        {
            fromPotionGridUI = null;
            IsIdle = true;
            m_IsLocking = false;
            CloseAudioFly();
        }
    }
}
