/*
 * Shows one tile of the break grid. Appear places the tile above its target, fills it as a reward
 * tile or an empty tile, and tweens it down. Break hides the tile and restarts the break effect.
 * For tiles with an item, Break also publishes that item and the tile's world position on
 * EventBreakAct's aggregator.
 */
using DG.Tweening;
using System;
using System.Threading.Tasks;
using UnityEngine;

public class EventBreakBlock : MonoBehaviour
{
    [SerializeField]
    private RewardItemNew reward;

    [SerializeField]
    private GameObject crack;

    [SerializeField]
    private GameObject mask;

    [SerializeField]
    private GameObject fxBreak;

    [SerializeField]
    private RectTransform rectTransform;
    public RectTransform RectTransform => rectTransform;

    private DrillBlockData _blockData;
    private float _fxLiftTime;

    public void Appear(DrillBlockData blockData, float dropHeight, Vector2 endPoint, AnimationCurve easeCurve, float dropTime = 0.5f, float fxLifeTime = 1.0f)
    {
        // The start point sits dropHeight units above endPoint, so the tween always falls straight
        // down; for example, endPoint (0,100) with dropHeight 300 starts at (0,400).
        Vector2 atPoint = endPoint + Vector2.up * dropHeight;
        try
        {
            transform.position = atPoint;
            gameObject.SetActive(true);

            if (blockData.IsEmpty)
            {
                SetEmpty();
            }
            else
            {
                SetReward(blockData.Item);
            }

            transform.DOMove(endPoint, dropTime)
                .SetEase(easeCurve);
            // Stored only after the tween is set up, so an exception above leaves the previous
            // block data and effect lifetime in place.
            _blockData = blockData;
            _fxLiftTime = fxLifeTime;
        }
        catch (Exception e)
        {
            Debug.Log("Block Spawn Error: " + e.Message + ", " + e.StackTrace);
        }
    }

    public void Break()
    {
        PlayBreakFx();
        gameObject.SetActive(false);
        // Empty tiles stop after the effect, so listeners only get events for tiles that carry an
        // item.
        if (_blockData.IsEmpty)
        {
            return;
        }
        EventBreakAct.EventAggregator.Publish(new EventBreakBlockBreak
        {
            BreakPos = transform.position,
            Item = _blockData.Item
        });
    }

    private async void PlayBreakFx()
    {
        try
        {
            // Toggling off and then on restarts the effect even if the previous break's effect is
            // still showing.
            fxBreak.SetActive(false);
            fxBreak.SetActive(true);
            await Task.Delay(TimeSpan.FromSeconds(_fxLiftTime));
            fxBreak.SetActive(false);
        }
        catch (Exception e)
        {
            Debug.Log("[EventBreak]Block Break Fx Error:" + e.Message + "\n" + e.StackTrace, this);
        }
    }

    private void SetReward(GameCore.ItemData item)
    {
        reward.SetData(item);
        reward.gameObject.SetActive(true);
        crack.SetActive(true);
        mask.SetActive(true);
    }

    private void SetEmpty()
    {
        reward.gameObject.SetActive(false);
        crack.SetActive(false);
        mask.SetActive(false);
    }
}
