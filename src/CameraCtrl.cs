/*
 * Positions the camera and a looping sky backdrop from the focus transform, using per-level camera
 * depth and vertical offset taken from the height-event table. Init must run first: it builds
 * three parallel lists from the table rows and places the camera and sky. FollowFocus then tweens
 * the camera toward the focus height. Once the focus passes the sky-loop trigger height, it also
 * moves the sky with the camera and scrolls the sky material's offset.
 */
using System.Collections.Generic;
using cfg;
using UnityEngine;
using DG.Tweening;
using asap.core;

public class CameraCtrl : MonoBehaviour
{
    #region Init methods

    private readonly string MatOffsetKey = "_Offset";
    // Initialization constants
    private Transform _focus;
    private float _blockDepth;
    private float _skyLoopTriggerheight;
    private float _skyLoopOffsetDelta;
    private MeshRenderer _sky;
    private Material _skyMat;
    private InfiniteBuildingConf _cfg;
    private InfiniteBuildingData _data;
    /// <summary>
    /// Reads the current level from the saved data on every access, so it follows level changes
    /// without calling Init again.
    /// </summary>
    public float CamDepth => GetDataByIBLvl(_data.Lvl, _lvlThresh, _depth);
    private List<int> _lvlThresh;
    private List<float> _depth;
    private List<float> _yOffset;
    private cfg.TbConstructionHeightEvent _tableHeightEvent;
    public void Init(Transform focus, InfiniteBuildingConf cfg, MeshRenderer sky, InfiniteBuildingData data)
    {
        _tableHeightEvent = asap.core.ContainerExtensions.Resolve<cfg.Tables>(asap.core.GContext.container, null).TbConstructionHeightEvent;
        _focus = focus;
        _blockDepth = cfg.blockDepth;
        _sky = sky;
        _skyMat = sky.sharedMaterial;
        _skyLoopTriggerheight = cfg.skyLoopTriggerHeight;
        _skyLoopOffsetDelta = cfg.skyLoopOffsetDelta;
        // This check runs before the camera is moved below, so the sky takes the camera's old
        // height. The later check then replaces it with the new height.
        if (focus.position.y >= cfg.skyLoopTriggerHeight)
        {
            Vector3 pos = _sky.transform.position;
            _sky.transform.position = new Vector3(
                pos.x,
                transform.position.y,
                pos.z);
        }
        _cfg = cfg;
        _data = data;
        _lvlThresh = new List<int>();
        _depth = new List<float>();
        _yOffset = new List<float>();
        // Row i of the table fills index i of all three lists, which keeps them the same length
        // for the lookup helper.
        foreach (var eventData in _tableHeightEvent.DataList)
        {
            _lvlThresh.Add(eventData.Height);
            _depth.Add(eventData.CameraDepth);
            _yOffset.Add(eventData.CameraYOffest);
        }
        // The camera sits CamDepth units behind the focus on z. x is forced to 0.
        transform.position = new Vector3(0f, focus.position.y + GetDataByIBLvl(_data.Lvl, _lvlThresh, _yOffset), focus.position.z - CamDepth);
        if (_focus.position.y >= _skyLoopTriggerheight)
        {
            _sky.transform.position = new Vector3(
                0f, transform.position.y, _sky.transform.position.z);
        }
        // Scrolling always starts from a zero texture offset after Init.
        _skyMat.SetVector(MatOffsetKey, Vector4.zero);
    }

    #endregion

    #region ActionWrappers

    /// <summary>
    ///     Move camera to current focus point.
    /// </summary>
    /// <param name="duration">Seconds until move complete.</param>
    public void FollowFocus(float duration = 0.5f)
    {
        transform.DOMove(
            new Vector3(
                0f,
                _focus.position.y + GetDataByIBLvl(_data.Lvl, _lvlThresh, _yOffset),
                transform.position.z),
            duration
        );
        // Below the trigger height only the camera moves. The sky and its texture stay still.
        if (_focus.position.y < _skyLoopTriggerheight) return;
        _sky.transform.DOMove(
            new Vector3(
                0f,
                _focus.position.y + GetDataByIBLvl(_data.Lvl, _lvlThresh, _yOffset),
                _sky.transform.position.z),
            duration
        );
        // The offset is captured once, so each tween update sets offset plus the current delta.
        // Updates do not build on one another.
        Vector2 offset = _skyMat.GetVector(MatOffsetKey);
        float delta = 0f;
        DOTween.To(() => delta, x => delta = x, _skyLoopOffsetDelta, duration).OnUpdate(
            () =>
            {
                _skyMat.SetVector(MatOffsetKey, offset + delta * Vector2.up);
            }).OnComplete(
                () =>
                {
                    // Wraps y back into the range -0.5 to 0.5 in whole steps, so repeated
                    // scrolling keeps the value small. For example, 1.3 becomes 0.3 and -0.7
                    // becomes 0.3.
                    Vector4 currentOffset = _skyMat.GetVector(MatOffsetKey);
                    while (currentOffset.y > .5f) currentOffset.y--;
                    while (currentOffset.y < -.5f) currentOffset.y++;
                    _skyMat.SetVector(MatOffsetKey, currentOffset);
                });
    }
    #endregion

    #region Helper Methods
    
    /// <summary>
    /// Picks entry i where level i is below the next threshold. With thresholds [0,10,20], level 15
    /// gives index 1 and level 25 gives the last entry. A level below the second threshold gives
    /// index 0. If the list lengths differ, it logs an error and returns default, which is 0 for
    /// float.
    /// </summary>
    private T GetDataByIBLvl<T>(int lvl, List<int> lvlThresh, List<T> dataList)
    {
        if (lvlThresh.Count != dataList.Count)
        {
            Debug.LogError($"lvlTresh count {lvlThresh.Count} does not" +
                $"match dataList count {dataList.Count}");
            return default;
        }
        for (int i = 0; i < lvlThresh.Count - 1; i++)
        {
            if (lvl < lvlThresh[i+1]) return dataList[i];
        }
        return dataList[^1];
    }
    #endregion
}
