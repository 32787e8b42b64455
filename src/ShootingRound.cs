/*
 * Runs one round of shooting-range targets. Awake collects the ShootingTarget components on direct
 * children and resolves the shared event data. ShowAsync and Show both hide every target first,
 * then set up each one in child order with its hit state and the current stage index. ShowAsync
 * staggers the unhit targets, while Show sets them all up at once. Hide only deactivates the
 * round.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using asap.core;
using UnityEngine;

public class ShootingRound : MonoBehaviour
{
    private List<ShootingTarget> _targetList;
    private EventShootingRangeData _data;
    private const float TargetPopupDuration = 0.5f;

    private void Awake()
    {
        _targetList = new List<ShootingTarget>();
        // Only direct children are scanned, so the list follows sibling order, and that position
        // is the index passed to IsTargetHit.
        foreach (Transform child in transform)
        {
            var target = child.GetComponent<ShootingTarget>();
            if (target)
            {
                _targetList.Add(target);
            }
        }
        _data = ContainerExtensions.Resolve<EventShootingRangeData>(GContext.container, null);
    }

    public async Task ShowAsync()
    {
        gameObject.SetActive(true);
        foreach (var target in _targetList)
        {
            target.gameObject.SetActive(false);
        }
        if (_targetList.Count <= 0)
        {
            return;
        }
        // The 0.5 s is split across all targets. With 5 targets, each unhit one waits 0.1 s, and
        // hit targets add no wait.
        float delay = TargetPopupDuration / _targetList.Count;
        for (int i = 0; i < _targetList.Count; i++)
        {
            bool isHit = _data.IsTargetHit(i);
            _targetList[i].InitAndPlayAppearAnimation(isHit, _data.CurrentStageIdx, i);
            if (!isHit)
            {
                await Task.Delay(TimeSpan.FromSeconds(delay));
            }
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
        foreach (var target in _targetList)
        {
            target.gameObject.SetActive(false);
        }
        if (_targetList.Count <= 0)
        {
            return;
        }
        for (int i = 0; i < _targetList.Count; i++)
        {
            bool isHit = _data.IsTargetHit(i);
            _targetList[i].InitAndPlayAppearAnimation(isHit, _data.CurrentStageIdx, i);
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private static int ParseTargetIndex(string goName)
    {
        return int.Parse(goName.Split('(', ')')[1]);
    }
}
