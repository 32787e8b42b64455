/*
 * A popup that lists ArenaData.ArenaRecordList in a looping scroll list each time it is shown.
 * Both the close button and the background mask close it, and the mask is shown only while the
 * popup is visible. OnInitArea reads component, which is assigned only in OnInited.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;

namespace HotUpdate.Play
{
  public class ArenaRecordPopWindow : DoWindow
  {
    private ArenaRecordPopComponent component;
    LoopScrollCellList scrollView;
    ArenaData arenaData;

    public ArenaRecordPopWindow()
    {
      LoadViewPrefab("Arena/ArenaRecordPop.prefab");
    }

    public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
    {
      areas.Add(AreaType.PopArea, component.container.GetComponent<RectTransform>());
    }

    protected override void OnInited()
    {
      base.OnInited();
      component = new ArenaRecordPopComponent(Transform);
      scrollView = component.recordGroup.GetComponent<LoopScrollCellList>();
      scrollView.SetItemLogicDelegate(() => new ArenaRecordItem(this));
      arenaData = ManagedSingleton<ArenaData>.Ins;

      component.closeBtn.OnClickEvent = Close;
      component.mask.OnClickEvent = Close;
    }

    protected override void DoAdapt(float topHeight, float botHeight)
    {
      base.DoAdapt(topHeight, botHeight);
    }

    protected override void OnShow()
    {
      base.OnShow();
      GameObjectUtil.SetActive(component.mask, true);
      scrollView.SetDataList(arenaData.ArenaRecordList);
    }

    protected override void OnHide()
    {
      GameObjectUtil.SetActive(component.mask, false);
      base.OnHide();
    }

    protected override void OnFixedLanguage()
    {
      base.OnFixedLanguage();
      component.titleTxt.text = Singleton<Lang>.Ins.Get("战绩");
    }
  }
}
