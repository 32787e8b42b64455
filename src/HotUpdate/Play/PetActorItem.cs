/*
 * Runs one team cell: it wires the cell's add and lock buttons and its pointer area to callbacks,
 * shows the lock, add or info widgets from a PetInfo and the cell's open state, and holds a UIUnit
 * model taken from UnitFactory. The asset id of the loaded model is cached so that a repeated
 * SetInfo with the same pet does not reload it. Clear hands the unit back to the factory and
 * resets that cache.
 */
using System;
using AOT;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play {
    public class PetActorItem {
        public PetActorItemComponent component;
        private UIUnit unit;
        private UnitRocker rocker;
        private DateTime time;
        private int cell;
        /// <summary>
        /// -1 means no model is loaded. RefreshModel compares against this value, so Clear sets it
        /// back to force a fresh load.
        /// </summary>
        private int unitAsset = -1;
        private float arrowInitPosY = -194f;

        public Action OnClickAdd;
        public Action OnClickTeamCell;

        public PetActorItem(Transform transform, int cell) {
            this.cell = cell;
            component = new PetActorItemComponent(transform);
            // The lambda reads OnClickAdd when the click happens, so callers may assign it after
            // construction. An unassigned callback does nothing.
            component.add_Btn.OnClickEvent = () => {
                OnClickAdd?.Invoke();
            };
            component.lockBtn.OnClickEvent = () => {
                // Passes true where SetInfo passes false, and the returned value is discarded
                // here.
                ManagedSingleton<PetAbsData>.Ins.CellIsOpen(cell, true);
            };
            PointEvent pointEvent = component.pointResponser.GetComponent<PointEvent>();
            pointEvent.OnClickEvent += OnPointerClick;
            rocker = new UnitRocker(pointEvent, component.pointResponser);
            ShowArrow(false);
        }

        private void OnPointerClick() {
            OnClickTeamCell?.Invoke();
        }

        public void SetInfo(PetInfo info) {
            bool isOpen = ManagedSingleton<PetAbsData>.Ins.CellIsOpen(cell, false);
            GameObjectUtil.SetActive(component.mTransform, true);
            GameObjectUtil.SetActive(component.lockBtn, !isOpen);
            // For example, an open cell with a null info shows only the add button. A closed cell
            // shows the lock whatever info holds.
            GameObjectUtil.SetActive(component.add_Btn, info == null && isOpen);
            GameObjectUtil.SetActive(component.infoGroup, info != null);
            if (info != null) {
                component.lv_Txt.text = info.Level.ToString();
                component.lv_Txt.color = info.IsMaxLevel ? Color.yellow : Color.white;
                component.name_Txt.text = Singleton<Lang>.Ins.DBGet(info.DB.name);
                RefreshModel(info.DB.model);
                ShowModel(true);
            } else {
                // This only hides the model and keeps it loaded. Only Clear returns the unit to
                // the factory.
                ShowModel(false);
            }
        }

        public void RefreshModel(int asset) {
            // An unchanged asset id skips all work. Passing -1 while no unit exists also does
            // nothing.
            if (unitAsset != asset) {
                unitAsset = asset;
                // An existing unit is reused: only its model is swapped and the rocker angle is
                // checked again.
                if (unit != null) {
                    unit.LoadUnitMode(asset);
                    rocker.ValidateAngle();
                    return;
                }

                unit = Singleton<UnitFactory>.Ins.Take<UIUnit>(UnitType.Player);
                unit.SetParent(component.modelParent.transform);
                unit.LoadUnitMode(unitAsset);
                unit.doShow = true;
                unit.Body.SetPostion(new Vector3(0, -75, -600));
                unit.Body.SetActive(true);
                rocker.SetUnit(unit);
            }
        }

        public void ShowModel(bool isActive) {
            unit?.Body.SetActive(isActive);
        }

        public void ShowArrow(bool isActive) {
            GameObjectUtil.SetActive(component.arrow.gameObject, isActive);
            if (!isActive) {
                component.arrow.transform.localPosition = new Vector2(component.arrow.transform.localPosition.x, arrowInitPosY);
            }
        }

        public void Clear() {
            if (unit != null) {
                unit.Release();
                // The rocker is detached before the unit goes back to the factory, so it keeps no
                // reference to a recovered unit.
                rocker.SetUnit(null);
                Singleton<UnitFactory>.Ins.Recover(unit);
                unit = null;
                unitAsset = -1;
            }
        }
    }
}
