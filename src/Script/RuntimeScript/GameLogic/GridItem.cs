/*
 * Drives one diggable grid cell in the scene. A mouse-click raycast in Update calls OnClick, which
 * checks the DiggingGameManager's state and dig count and spends a dig. It then either records a
 * first hit on a double-click cell or opens the cell and publishes EventGridClick. PassiveClick
 * opens or cracks the cell without spending a dig, and PlayPassClampEffect only plays an effect.
 * Every path sets GridEffectType and then starts IEPlayEffect, which picks timings, FX and mesh
 * changes by that type; every branch except DoubleClick deactivates the object at the end. During
 * a manual dig the manager's IsCanClick flag is cleared and restored after a fixed wait, so
 * OnClick ignores further clicks until then.
 */
using System;
using System.Collections;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using asap.core;
using cfg;
using DG.Tweening;
using Game;
using Script.RuntimeScript.model.Data;
using UnityEngine;
using Random = System.Random;

namespace Script.RuntimeScript.GameLogic
{
    public class GridItem : MonoBehaviour
    {
        /// <summary>
        /// Shake clip names; the passive bomb and clear branches pick one at random each time.
        /// </summary>
        private string[] _moveEffectNames = new[] { "gridshake1", "gridshake2", "gridshake3" };

        private string _moveEffctName = string.Empty;

        /// <summary>
        /// Effect type in force when a double-click cell took its first hit; the DoubleClick branch
        /// of IEPlayEffect reads it to choose its wait.
        /// </summary>
        private GridEffectType Passive = GridEffectType.Normal;

        public GridData Data { get; set; }

        public GridEffectType GridEffectType { get; set; } = GridEffectType.Normal;
        private LayerMask _clickableLayer;

        private GameObject _baseObj;
        private Animation _baseAni;
        private Transform fx_root;

            
        private GameObject _mesh1;
        private GameObject _mesh2;

        public void Awake()
        {
            // Only colliders on the Default layer are hit by the click raycast in Update.
            _clickableLayer = LayerMask.GetMask("Default");
            // Find child nodes
            var res = transform.Find("AnimationRoot");
            _baseObj = res?.gameObject;
            // Meshes are looked up only when AnimationRoot exists; otherwise both stay null and
            // SetMash does nothing.
            if (_baseObj)
            {
                _mesh1 = _baseObj.FindChildGameObject("Mesh1");
                _mesh2 = _baseObj.FindChildGameObject("Mesh2");
            }
            _baseAni = GetComponent<Animation>();
            fx_root = transform.Find("fx_root");
            // fx_root starts hidden; the effect coroutines switch it on at the right moment.
            if (fx_root != null)
            {
                fx_root.gameObject.SetActive(false);
            }
            // Every cell starts showing Mesh1; the DoubleClick effect swaps to Mesh2.
            SetMash(GridMeshType.Mesh1);
        }

        public void Update()
        {
            // Opened cells ignore clicks, and Data must be assigned before any click is handled.
            if (Data != null && !Data.IsOpen && Input.GetMouseButtonDown(0))
            {
                var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                // The ray must hit this very object first, so a nearer collider on the Default
                // layer blocks the click.
                if (Physics.Raycast(ray, out RaycastHit hit, Mathf.Infinity, _clickableLayer) &&
                    hit.collider.gameObject == this.gameObject)
                {
                    OnClick();
                }
            }
        }

        public async void OnClick()
        {
            DiggingGameManager diggingGameManager = GContext.container.Resolve<DiggingGameManager>();
            // Leaves without spending a dig unless the game is running and no other dig holds the
            // click lock.
            if (diggingGameManager.GameState != SandDigGameState.Going)
            {
                return;
            }
            if (!diggingGameManager.IsCanClick)
            {
                return;
            }
            // With no digs left nothing else happens, except that a positive activity prop id
            // shows a toast naming that item.
            if (diggingGameManager.DataModel.GetDigCount() <= 0)
            {
                int activityId = diggingGameManager.GetActivityPropId();
                if(activityId > 0)
                {
                    string itemName = GameCore.LocalizationMgr.GetText(GContext.container.Resolve<Tables>().GetItemData(activityId).Name_l10n_key);
                    ToastPanel.Show(GameCore.LocalizationMgr.GetFormatTextValue("UI_ToastPanel_75", itemName));

                }
                return;
            }
            // The dig is spent before the border check, so a click on a border cell uses a dig but
            // leaves the cell and IsCanClick unchanged.
            diggingGameManager.DataModel.UseDig();
            if (Data.IsBorder)
            {
                return;
            }
            // From here IsCanClick stays false until the wait below ends, so every path after this
            // must reach the reset at the end.
            diggingGameManager.IsCanClick = false;
            
            // First hit on a double-click cell: the cell stays closed, its hit count becomes 1 and
            // the state is saved, so the next hit, manual or passive, takes the opening path.
            if (Data.DoubleClick && Data.hasClickCount < 1)
            {
                int cur = diggingGameManager.GetCurLevel();
                int clickcount = diggingGameManager.DataModel.GetClickCount();
                diggingGameManager.SandDigPoint(GridType.None, cur, clickcount);
                Data.IsOpen = false;
                Data.hasClickCount++;
                // With Passive set to DoubleClick, the DoubleClick effect uses its default 0.5 s
                // wait.
                Passive = GridEffectType.DoubleClick;
                GridEffectType = GridEffectType.DoubleClick;
                diggingGameManager.DataModel.SaveAll();
                diggingGameManager.ShowDigEffect(ClickDigType.Smail, Data.LocalPos);
                PlayEffect();
                await Task.Delay(750);
            }
            else
            {
                Data.IsOpen = true;
                var ev = new EventGridClick(Data, false);
                GContext.Publish(ev);
                // IsBigDig is read back after publishing, so it reflects whatever the event
                // carries once Publish returns.
                bool isBig = ev.IsBigDig;
                this.GridEffectType = isBig ? GridEffectType.ClickBigDig : GridEffectType.Normal;
                
                PlayEffect();
                // A big dig holds the click lock for 1166 + 2000 = 3166 ms, a normal one for 750
                // ms.
                if (isBig)
                {
                    await Task.Delay(1166);
                }
                else
                {
                    await Task.Delay(750);
                }

                if (isBig)
                {
                    await Task.Delay(2000);
                }
            }
            
            diggingGameManager.IsCanClick = true;
        }

        /// <summary>
        /// Opens or cracks this cell without spending a dig or touching IsCanClick, skipping
        /// inactive and border cells. Whatever GridEffectType holds when this is called decides the
        /// effect; on a double-click cell's first hit that type moves into Passive and the
        /// DoubleClick effect runs instead.
        /// </summary>
        public void PassiveClick()
        {
            if (!this.gameObject.activeSelf)
            {
                return;
            }
            if (Data.IsBorder)
            {
                return;
            }
            
            if (Data.DoubleClick && Data.hasClickCount < 1)
            {
                Data.IsOpen = false;
                Data.hasClickCount++;
                Passive = GridEffectType;
                GridEffectType = GridEffectType.DoubleClick;
                PlayEffect();
                GContext.container.Resolve<DiggingGameManager>().DataModel.SaveAll();
                return;
            }

            Data.IsOpen = true;
            PlayEffect();
            // True marks this opening as passive, unlike the false sent by OnClick.
            var ev = new EventGridClick(Data, true);
            GContext.Publish(ev);
        }

        /// <summary>
        /// Changes no Data; it only plays the PassClamp effect, which hides the cell after 0.2 s.
        /// </summary>
        public void PlayPassClampEffect()
        {
            GridEffectType = GridEffectType.PassClamp;
            PlayEffect();
        }
        private void PlayEffect()
        {
            StartCoroutine(IEPlayEffect());
        }

        /// <summary>
        /// Takes milliseconds: 500 shows fx_root after 0.5 s.
        /// </summary>
        IEnumerator PlayBigEffect(int EffectTime)
        {
            yield return new WaitForSeconds(EffectTime * 0.001f);
            fx_root.gameObject.SetActive(true);
        }

        /// <summary>
        /// Takes milliseconds, then plays the disappear clip if an Animation component exists.
        /// </summary>
        IEnumerator PlayBigAni(int BigShovelBlockAnimTime)
        {
            yield return new WaitForSeconds(BigShovelBlockAnimTime * 0.001f);
            _baseAni?.Play("griddisappear");
        }
        
        IEnumerator IEPlayEffect()
        {
            var diggingGameManager = GContext.container.Resolve<DiggingGameManager>();
            var effectData = diggingGameManager.DataModel.digActivityConfig;
            if (GridEffectType == GridEffectType.Normal)
            {
                diggingGameManager.ShowFX(this.GridEffectType, fx_root);
                // Normal timeline: fx_root appears at 0.5 s, the disappear clip starts at 0.533 s
                // and the cell hides at 1.033 s.
                StartCoroutine(PlayBigEffect(500));
                StartCoroutine(PlayBigAni(533));
                yield return new WaitForSeconds(1.033f);
                this.gameObject.SetActive(false);
            }
            else if(GridEffectType == GridEffectType.ClickBigDig)
            { 
                diggingGameManager.ShowFX(this.GridEffectType, fx_root);
                // Same pattern shifted later: 0.833 s, 0.866 s, hidden at 1.366 s.
                StartCoroutine(PlayBigEffect(833));
                StartCoroutine(PlayBigAni(866));
                yield return new WaitForSeconds(1.366f);
                this.gameObject.SetActive(false);
            }
            else if (GridEffectType == GridEffectType.DoubleClick)
            {
                diggingGameManager.ShowFX(this.GridEffectType, fx_root);
                // The cell is not hidden here: after the wait it switches to Mesh2, shows fx_root
                // for 1 s and stays closed for its second hit.
                var blockAnimTime = 0.5f;
                // If the first hit came from a bomb or clear effect, the wait is the configured
                // BombBlockAniTime instead of 0.5 s.
                if (this.Passive == GridEffectType.PassiveBomb)
                {
                    blockAnimTime = effectData.BombBlockAniTime;
                }
                else if (this.Passive == GridEffectType.PassiveClear)
                {
                    blockAnimTime = effectData.BombBlockAniTime;
                }
                yield return new WaitForSeconds(blockAnimTime);
                fx_root.gameObject.SetActive(true);
                SetMash(GridMeshType.Mesh2);
                yield return new WaitForSeconds(1);
                fx_root.gameObject.SetActive(false);
            }
            else if (GridEffectType == GridEffectType.PassiveBomb)
            {
                yield return new WaitForSeconds(effectData.BombBlockAniTime);
                System.Random random = new Random();
                // Next(0, 3) returns 0, 1 or 2, one index per clip name.
                int randomNumber = random.Next(0, _moveEffectNames.Length);
                _moveEffctName = _moveEffectNames[randomNumber];
                _baseAni?.Play(_moveEffctName);
                diggingGameManager.ShowFX(this.GridEffectType, fx_root);
                fx_root.gameObject.SetActive(true);
                yield return new WaitForSeconds(1.666f);
                _baseAni.Stop();
                fx_root.gameObject.SetActive(false);
                this.gameObject.SetActive(false);
            }
            else if (GridEffectType == GridEffectType.PassiveClear)
            {
                // Same as the bomb branch, but waits ClearBlockAniTime and runs 1.366 s before
                // hiding.
                yield return new WaitForSeconds(effectData.ClearBlockAniTime);
                System.Random random = new Random();
                int randomNumber = random.Next(0, _moveEffectNames.Length);
                _moveEffctName = _moveEffectNames[randomNumber];
                _baseAni?.Play(_moveEffctName);
                diggingGameManager.ShowFX(this.GridEffectType, fx_root);
                fx_root.gameObject.SetActive(true);
                yield return new WaitForSeconds(1.366f);
                _baseAni.Stop();
                fx_root.gameObject.SetActive(false);
                this.gameObject.SetActive(false);
            }
            else if (GridEffectType == GridEffectType.PassClamp)
            {
                diggingGameManager.ShowFX(this.GridEffectType, fx_root);
                fx_root.gameObject.SetActive(true);
                yield return new WaitForSeconds(0.2f);
                this.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// Hides both meshes, then shows the requested one; any other type leaves both hidden, and
        /// a missing mesh is skipped.
        /// </summary>
        public void SetMash(GridMeshType type)
        {
            _mesh1?.SetActive(false);
            _mesh2?.SetActive(false);
            if (type == GridMeshType.Mesh1)
            {
                _mesh1?.SetActive(true);
            }
            else if (type == GridMeshType.Mesh2)
            {
                _mesh2?.SetActive(true);
            }
        }
    }
}
