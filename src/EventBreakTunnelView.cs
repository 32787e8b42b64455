/*
 * Runs one drill tunnel: a row of blocks dropped into place, a drill button, and a drill that
 * sweeps to endPivot and breaks the blocks it passes. Init records each block's scene position as
 * its landing point, copies timings from the init info and calls SetTunnel to drop the blocks. The
 * button calls StartDrilling, which asks the drill system to run this tunnel's job. On success it
 * plays the drill tween, breaking blocks in range on each update, and later rebuilds the tunnel
 * from the model's job list. Input Block and Unblock events bracket each stage.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DG.Tweening;
using Game;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class EventBreakTunnelView : MonoBehaviour
{
    #region Private Variables

    [SerializeField] private EventBreakBlock[]        blocks;
    [SerializeField] private Button                   btnDrill;
    [SerializeField] private Transform                endPivot;
    [SerializeField] private Transform                drillStartPivot;
    [SerializeField] private EventBreakDrillDisplay   drillDisplay;
    [SerializeField] private GameObject               fxButtonGlitter;
    [SerializeField] private TMP_Text                 textCost;
    [SerializeField] private Animator                 aniBtnDrill;

    /// <summary>
    /// Defaults only; Init overwrites all of these from the init info.
    /// </summary>
    private float               _spawnInterval       = 0.1f;
    private float               _dropDuration        = 0.5f;
    private float               _drillDuration       = 0.8f;
    private float               _dropHeight          = 1680f;
    private float               _drillReadyDuration  = 0.5f;
    private float               _resetTunnelDelay    = 10f;
    private float               _btnPressedDuration  = 0.3f;
    /// <summary>
    /// A block breaks once its y is at most this far above the drill's y.
    /// </summary>
    private float               _drillDetectionRange = 50f;
    private float               _blockDropSfxDelay   = 0.1f;
    private AnimationCurve      _easeCurve;
    private int                 _tunnelIdx;
    /// <summary>
    /// Captured once in Init from the blocks' scene positions, so Init must run before SetTunnel.
    /// </summary>
    private List<Vector3>       _blockEndPoints;

    #endregion



    #region Unity Methods

    private void Start()
    {
        btnDrill.onClick.AddListener(async () => await StartDrilling());
    }

    #endregion



    #region Public Methods

    public void Init(EventBreakTunnelViewInitInfo info)
    {
        _blockEndPoints = new List<Vector3>();
        
        foreach (var block in blocks)
        {
            // Blocks stay hidden until Appear drops them.
            block.gameObject.SetActive(false);
            _blockEndPoints.Add(block.transform.position);
        }
        
        drillDisplay.Init();

        this._spawnInterval = info.SpawnInterval;
        this._dropDuration  = info.DropDuration;
        this._drillDuration = info.DrillDuration;
        this._tunnelIdx     = info.Idx;
        this._dropHeight    = info.DropHeight;
        textCost.text       = info.Job.Cost.ToString();
        _easeCurve          = info.EaseCurve;
        _drillReadyDuration = info.DrillReadyDuration;
        _resetTunnelDelay   = info.ResetTunnelDelay;
        _btnPressedDuration = info.ButtonPressedDuration;
        _drillDetectionRange = info.DrillDetectionRange;
        _blockDropSfxDelay   = info.BlockDropSfxDelay;

        SetTunnel(info.Job);
    }

    /// <summary>
    /// Expects job.Blocks to have at least as many entries as blocks, since both are indexed by i.
    /// </summary>
    public async void SetTunnel(DrillJobModel job)
    {
        try
        {
            EventBreakAct.EventAggregator.Publish(
                new EventBreakBlockInput(EEventBreakBlockInputOepration.Block));

            aniBtnDrill.Play("Normal");

            drillDisplay.PlayEnter(drillStartPivot.position);

            // Not awaited; the sound fires after its delay while the blocks are falling.
            PlayBlockFallSfx(_blockDropSfxDelay);
            // Drops go from the last index to the first, each started _spawnInterval after the
            // previous one.
            for (int i = blocks.Length - 1; i >= 0; i--)
            {
                var visual  = blocks[i];
                var dataBlk = job.Blocks[i];

                visual.Appear(
                    dataBlk,
                    _dropHeight,
                    _blockEndPoints[i],
                    _easeCurve,
                    _dropDuration,
                    1);

                await Task.Delay(TimeSpan.FromSeconds(_spawnInterval));
            }

            // Waits out the last drop plus 0.1 s. With 5 blocks, a 0.1 s interval and a 0.5 s
            // drop, Unblock comes about 0.5 + 0.6 = 1.1 s after the loop starts.
            await Task.Delay(TimeSpan.FromSeconds(_dropDuration + 0.1f));
            
            EventBreakAct.EventAggregator.Publish(
                new EventBreakBlockInput(EEventBreakBlockInputOepration.Unblock));
        }
        catch (Exception e)
        {
            Debug.Log($@"[EventBreak] TunnelInitiationError: {e.Message}
{e.StackTrace}");
        }
    }

    private async void PlayBlockFallSfx(float delay = 0)
    {
        try
        {
            await Task.Delay(TimeSpan.FromSeconds(delay));
            asap.core.GContext.Publish(new EventUISound("audio_ui_drill_brick_falling", 0f));
        }
        catch (Exception e)
        {
            Debug.Log($@"[EventBreak] SFX error: {e.Message}
{e.StackTrace}");
        }
    }

    public async Task StartDrilling()
    {
        // DoDrillJob decides whether this tunnel may drill; on false, only the insufficient-ticket
        // event is published.
        if (EventBreakAct.DrillSystem.DoDrillJob(_tunnelIdx))
        {
            EventBreakAct.EventAggregator.Publish(
                new EventBreakBlockInput(EEventBreakBlockInputOepration.Block));

            PlayBtnPressed();
            drillDisplay.PlayDrill();

            await Task.Delay(TimeSpan.FromSeconds(_drillReadyDuration));

            // The tween is not awaited, so StartDrilling returns once the callbacks are attached.
            // Breaking and the reset happen in the tween callbacks.
            drillDisplay.GetDrillTween(endPivot.transform.position, _drillDuration)
                        .OnUpdate(DrillBlocks)
                        .OnComplete(OnDrillComplete);
        }
        else
        {
            EventBreakAct.EventAggregator.Publish(new EventBreakInsufficientTicket());
        }
    }

    /// <summary>
    /// After _resetTunnelDelay, the tunnel is rebuilt from whatever job the model holds at
    /// _tunnelIdx at that time.
    /// </summary>
    private async void OnDrillComplete()
    {
        try
        {
            await Task.Delay(TimeSpan.FromSeconds(_resetTunnelDelay));
            SetTunnel(EventBreakAct.DrillModel.DrillJobList[_tunnelIdx]);

            // Published right after SetTunnel starts. SetTunnel has already published its own
            // Block, and it publishes Unblock again when its drops finish.
            EventBreakAct.EventAggregator.Publish(
                new EventBreakBlockInput(EEventBreakBlockInputOepration.Unblock));
        }
        catch (Exception e)
        {
            Debug.Log($@"[EventBreak] ResetTunnelError: {e.Message}
{e.StackTrace}");
        }
    }

    /// <summary>
    /// Drills without calling DoDrillJob, without blocking input and without the ready delay, and
    /// rebuilds the tunnel as soon as the tween ends.
    /// </summary>
    public void StartDrillingTest()
    {
        drillDisplay.PlayDrill(0);

        drillDisplay.GetDrillTween(endPivot.transform.position, _drillDuration)
                    .OnUpdate(DrillBlocks)
                    .OnComplete(() => { SetTunnel(EventBreakAct.DrillModel.DrillJobList[_tunnelIdx]); });
    }

    private void DrillBlocks()
    {
        foreach (var block in blocks)
        {
            if (!block.gameObject.activeSelf) continue;
            // Blocks below the drill give a negative difference, so they always break. With a
            // range of 50, a block at y 620 breaks when the drill reaches y 570.
            if (block.transform.position.y - drillDisplay.Y > _drillDetectionRange) continue;

            block.Break();
        }
    }

    /// <summary>
    /// Shows the glitter and a white cost, or hides the glitter and turns the cost red.
    /// </summary>
    public void SetAvailabilityDisplay(bool doesShow)
    {
        fxButtonGlitter.SetActive(doesShow);
        textCost.color = doesShow ? Color.white : Color.red;
    }

    private async void PlayBtnPressed()
    {
        // Saves the glitter state before hiding it, so the release restores it as it was.
        bool isFxOn = fxButtonGlitter.activeInHierarchy;
        try
        {
            aniBtnDrill.Play("Pressed");
            fxButtonGlitter.SetActive(false);

            await Task.Delay(TimeSpan.FromSeconds(_btnPressedDuration));

            aniBtnDrill.Play("Normal");
            fxButtonGlitter.SetActive(isFxOn);
        }
        catch (Exception e)
        {
            Debug.Log($@"[EventBreak] Button Error: {e.Message}
{e.StackTrace}");
        }
    }

    #endregion
}

/// <summary>
/// Settings passed to Init. Idx picks this tunnel's entry in the model's job list, and Job supplies
/// the cost and the first block set.
/// </summary>
public class EventBreakTunnelViewInitInfo
{
    public DrillJobModel   Job             { get; set; }
    public float           SpawnInterval   { get; set; }
    public float           DropDuration    { get; set; }
    public float           DrillDuration   { get; set; }
    public float           DropHeight      { get; set; }
    public float           DrillReadyDuration { get; set; }
    public float           ResetTunnelDelay { get; set; }
    public float           ButtonPressedDuration { get; set; }
    public float           DrillDetectionRange { get; set; }
    public float           BlockDropSfxDelay { get; set; }
    public int             Idx             { get; set; }
    public AnimationCurve  EaseCurve       { get; set; }
}
