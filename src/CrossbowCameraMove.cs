using System.Collections.Generic;
using Cinemachine;
using DG.Tweening;
using asap.core;
using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif
using Game;
using GameCore;

/// <summary>
/// 相机移动
/// </summary>
public class CrossbowCameraMove : MonoBehaviour
{
    private LayerMask layerMask;
    private GameObject target; //选中的目标

    private float dragCameraScale = 0.03f;

    private Vector3 _curMousePos;
    private Vector3 _offsetEuler;
    private Quaternion targetRotation;
    private Vector3 initialRotation;
    private bool isFinish;
    private Transform handRoot;
    private HandController HandController;

    private GameObject handAB;
    private Crossbow crossbow;
    private CrossbowArrow crossbowArrow;
    private AquariumCameraManager manager;
    private ShooterFishAct shooterFishAct;
    List<ParabolaHarmonicSimulation> vector3s = new List<ParabolaHarmonicSimulation>();

    private float lineChengeTime = 1f;

    public float maxSegmentLength = 0.5f; // 每两个点之间最大允许距离
    private int state = 0;
    private FishMovement fish; //锁定到的鱼
    private Vector2 cameraOffset;
    bool isGuide;

    private void Awake()
    {
        layerMask = LayerMask.NameToLayer("fish");
        crossbow = GetComponentInChildren<Crossbow>();
        crossbowArrow = GetComponentInChildren<CrossbowArrow>();
    }

    public void Init(ShooterFishAct shooterFishAct, AquariumCameraManager aquariumCameraManager, Transform handRoot,
        Vector2 cameraOffset)
    {
        this.shooterFishAct = shooterFishAct;
        this.manager = aquariumCameraManager;
        this.cameraOffset = cameraOffset;
        this.handRoot = handRoot;
        LoadHand();
    }

    public void LoadHand()
    {
        PlayerFishData pd = GContext.container.Resolve<PlayerFishData>();
        var handData = pd.GetGloveData;
        InitRodHandAsync(handData);
    }

    private async void InitRodHandAsync(cfg.GloveData gloveData)
    {
        string path = gloveData.Fbx;
        if (handAB != null)
        {
            UnityEngine.AddressableAssets.Addressables.ReleaseInstance(handAB);
        }

        GameObject bgObj =
            await UnityEngine.AddressableAssets.Addressables.InstantiateAsync(path, handRoot, false, true).Task;
        handAB = bgObj;
        if (handAB != null)
        {
            HandController = handAB.GetComponent<HandController>();
            if (crossbow != null)
            {
                this.HandController.SetHandTargets(crossbow.RightHandTargets, crossbow.LeftHandTargets, null);
            }
        }
    }

    public float CheckAngle(float value)
    {
        float angle = value - 180;
        if (angle > 0)
        {
            return angle - 180;
        }

        return angle + 180;
    }
    asap.core.Sound soundLine;
    AudioClip lineAudio;

    private async void PlaySoundLine(string audioName)
    {
        StopSoundLine();
        AudioClip clip = await UnityEngine.AddressableAssets.Addressables.LoadAssetAsync<AudioClip>(audioName).Task;
        lineAudio = clip;
        if (lineAudio)
        {
            soundLine = GContext.container.Resolve<ISoundService>()
                .GetNewFishingSound(lineAudio, false, 128, 0f);
            soundLine.audioSource.Play();
            soundLine.audioSource.loop = true;
        }
    }

    void StopSoundLine()
    {
        if (soundLine)
        {
            soundLine.audioSource.Stop();
            soundLine.ReturnPool();
            soundLine = null;
        }
    }


    public async void Shoot(float[] FxScale, Dictionary<string, GameObject> fx_hunt_prefab, bool isRob,
        float cameraToFishDis,
        float shootTime, float shootDelay)
    {
        crossbow.animator.SetTrigger("Shoot");
        var targetPos = fish.targetPos;
        manager.crossbowCamera.gameObject.SetActive(false);
        var crossPos = manager.crossbowCamera.transform.position;
        var originalmagnitude = (fish.AvoidRadius * cameraToFishDis);
        var curmagnitude = 1f - originalmagnitude / (targetPos - crossPos).magnitude;
        if (curmagnitude < 0f) curmagnitude = 0;
        Vector3 modifiedStart = Vector3.Lerp(crossPos, targetPos, curmagnitude);

        var pos = manager.followArrowCamera.transform.parent;
        pos.DOMove(modifiedStart, shootTime - shootDelay).SetEase(Ease.Linear).SetDelay(shootDelay);
        GContext.Publish(new EventFishingSound("audio_huntingfish_shoot"));
        await Awaiters.Seconds(shootDelay);
        PlaySoundLine("audio_huntingfish_airflow");
        manager.cameraVirtual.gameObject.SetActive(false);
        await Awaiters.NextFrame;
        manager.followArrowCamera.transform.eulerAngles = manager.cameraVirtual.eulerAngles;
        crossbowArrow.transform.parent.position = manager.followArrowCamera.transform.parent.position;
        crossbowArrow.transform.parent.rotation = manager.followArrowCamera.transform.parent.rotation;


        manager.crossbowCamera.gameObject.SetActive(true);
        transform.rotation = Quaternion.LookRotation(targetPos - transform.position);
        crossbow.root.SetActive(false);
        handRoot.gameObject.SetActive(false);
        crossbowArrow.transform.parent.DOLocalMove(Vector3.zero, shootTime - shootDelay).SetEase(Ease.Linear);
        await Awaiters.Seconds(shootTime - shootDelay);

        {
            state = 1;
            AddLinePos();
            crossbowArrow.animator.SetTrigger("Shoot");

            if (fish.fish != null)
            {
                int index = fish.slotData.aquariumFishID - ((int)AquariumConfig.max_player_fish_num);
                var percentage = (FxScale[index] / transform.localScale.x);
                var trans = isRob ? fish.fish.mouthPos : fish.fish.Tail;
                if (fish.fish.Root && fx_hunt_prefab.TryGetValue("fx_aquarium_hunt_fishhitbig",
                    out GameObject fx_hunt_obj_hit))
                {
                    var fx = GameObject.Instantiate(fx_hunt_obj_hit, fish.fish.Root);
                    fx.transform.localScale = Vector3.one * percentage;
                }

                if (trans && fx_hunt_prefab.TryGetValue("fx_aquarium_hunt_fishhitsmall",
                    out GameObject fx_hunt_obj_hitsmall))
                {
                    var fx = GameObject.Instantiate(fx_hunt_obj_hitsmall, trans);
                    fx.transform.localScale = Vector3.one * percentage;
                }

                if (trans && fx_hunt_prefab.TryGetValue("fx_aquarium_hunt_fishhurt",
                    out GameObject fx_hunt_obj_capture))
                {
                    var fx = GameObject.Instantiate(fx_hunt_obj_capture, trans);
                    fx.transform.localScale = Vector3.one * percentage;
                }

                if (isRob)
                {
                    if (fish.fish.Root && fx_hunt_prefab.TryGetValue("fx_aquarium_hunt_capture",
                        out GameObject fx_hunt_obj_capture2))
                    {
                        var fx = GameObject.Instantiate(fx_hunt_obj_capture2, fish.fish.Root);
                        fx.transform.localScale = Vector3.one * percentage;
                    }
                }
                else
                {
                    if (fx_hunt_prefab.TryGetValue("fx_aquarium_hunt_escape",
                        out GameObject fx_hunt_obj_escape))
                    {
                        var fx = GameObject.Instantiate(fx_hunt_obj_escape, fish.fish.Root);

                        fx.transform.localScale = Vector3.one * percentage;
                    }
                }


                crossbowArrow.transform.parent = trans;
                crossbowArrow.transform.localPosition = Vector3.zero;
                if (isRob)
                {
                    GContext.Publish(new EventFishingSound("audio_huntingfish_hitbig"));
                }
                else
                {
                    GContext.Publish(new EventFishingSound("audio_huntingfish_hitsmall"));
                }
            }

            StopSoundLine();
            crossbow.animator.SetTrigger("Capture");
        }
    }

    public void Escape(float arrowEscapeTime)
    {
        GContext.Publish(new EventFishingSound("audio_huntingfish_escape"));
        crossbowArrow.animator.SetTrigger("Escape");
        crossbow.animator.SetTrigger("Escape");
        crossbowArrow.transform.parent = crossbow.transform.parent;
        crossbowArrow.transform.DOMoveY(-5,arrowEscapeTime).OnComplete(() =>
        {
            state = 2;
            vector3s.Clear();
        });
        state = 1;
        AddLinePos();
    }


    public FishMovement Target()
    {
        if (fish != null)
        {
            isFinish = true;
            return fish;
        }

        return null;
    }

    public float Capture(float fishToCameraDistance, float lineDrawMinTime, float cameraToFishDis,
        float lineDrawSpeed, FishMovement targetMovement)
    {
        manager.followArrowCamera.transform.position = manager.cameraVirtual.position;
        manager.followArrowCamera.transform.rotation = manager.cameraVirtual.rotation;
        manager.followArrowCamera.LookAt = targetMovement.transform;


        crossbow.root.SetActive(true);
        handRoot.gameObject.SetActive(true);
        crossbowArrow.animator.SetTrigger("Capture");
        PlaySoundLine(("audio_huntingfish_capture"));
        state = 2;
        vector3s.Clear();

        var targetPos = fish.targetPos;
        var crossPos = crossbow.transform.position;
        var originalmagnitude = (fish.AvoidRadius * cameraToFishDis);
        var curmagnitude = 1f - originalmagnitude / (targetPos - crossPos).magnitude;
        if (curmagnitude < 0f) curmagnitude = 0;
        Vector3 modifiedStart = Vector3.Lerp(targetPos, crossPos, curmagnitude);

        Vector3 bulletTargetPos = modifiedStart;
        bulletTargetPos.z = bulletTargetPos.z + fishToCameraDistance;

        var moveSpaceTime = (crossbowArrow.transform.position - bulletTargetPos).magnitude / lineDrawSpeed;
        if (moveSpaceTime < lineDrawMinTime)
        {
            moveSpaceTime = lineDrawMinTime;
        }

        fish.transform.DOMove(bulletTargetPos, moveSpaceTime)
            .SetEase(Ease.Linear).OnComplete(() =>
            {
                crossbow.animator.SetTrigger("CaptureEnd");
            });
        return moveSpaceTime;
    }

    public void Captureed()
    {
        StopSoundLine();
        crossbowArrow.transform.parent = crossbow.transform.parent;
        crossbowArrow.transform.DOMoveY(-5, 2);
    }

    async void AddLinePos()
    {
        var duration = 1f;
        float Acc = duration;
        float elapsed = 0f;
        vector3s.Clear();
        var frame = 0.02f;
        while (Acc > 0)
        {
            frame =
                Time.deltaTime;
            elapsed += frame;
            await Awaiters.Seconds(frame);
            Acc -= frame;
            ParabolaHarmonicSimulation parabolaHarmonicSimulation = new ParabolaHarmonicSimulation();
            parabolaHarmonicSimulation.startPos = crossbowArrow.EndLine.position;
            parabolaHarmonicSimulation.starTime = elapsed;
            parabolaHarmonicSimulation.curTime = elapsed;
            parabolaHarmonicSimulation.allTime = duration;
            vector3s.Add(parabolaHarmonicSimulation);
        }
    }

    private Vector3 GetCurPos(ParabolaHarmonicSimulation data, out float zeroTime)
    {
        data.curTime += Time.deltaTime;
        float startTime = data.starTime;
        float cur = data.curTime - startTime;
        zeroTime = cur / data.allTime;

        Vector3 targetPos = (crossbow.TopLine.position + crossbowArrow.EndLine.position) / 2;
        if (zeroTime < 1)
        {
            Vector3 zeroPoint = Vector3.Lerp(data.startPos, crossbowArrow.EndLine.position, zeroTime);
            float zero2 = cur / lineChengeTime;
            if (zero2 < 1)
            {
                return Vector3.Lerp(zeroPoint, targetPos, zero2);
            }

            else return targetPos;
        }
        else return targetPos;
    }

    List<Vector3> CalculateBezierPoint(List<Vector3> curPoints)
    {
        List<Vector3> points = new List<Vector3>();
        points.Add(curPoints[0]);
        for (int i = 1; i < curPoints.Count - 1; i++)
        {
            points.Add(CalculateBezierPoint(curPoints[i - 1], curPoints[i], curPoints[i + 1], 0.4f));
        }

        points.Add(curPoints[curPoints.Count - 1]);
        return points;
    }

    private Vector3 CalculateBezierPoint(Vector3 start, Vector3 midPoint, Vector3 end, float t)
    {
        Vector3 p0 = start;
        Vector3 p1 = midPoint;
        Vector3 p2 = end;

        float u = 1 - t; // 1 - t
        float uu = t * t; // t 的平方

        return u * u * p0 + 2 * u * t * p1 + uu * p2; // 应用贝塞尔曲线公式
    }


    private void OnGuide()
    {
        Quaternion temQuaternion = Quaternion.LookRotation(target.transform.position - transform.position);
        temQuaternion = Quaternion.Slerp(this.transform.rotation, temQuaternion, Time.deltaTime * 2);
        this.transform.eulerAngles = new Vector3(temQuaternion.eulerAngles.x, temQuaternion.eulerAngles.y, 0);
    }

    private void LateUpdate()
    {
        if (crossbow != null && crossbow.fishingLineRenderer != null)
        {
            var linePositions = new List<Vector3>();
            linePositions.Add(crossbow.EndLine.position);

            for (int i = 0; i < crossbow.LineList.Count; i++)
            {
                linePositions.Add(crossbow.LineList[i].position);
            }

            linePositions.Add(crossbow.TopLine.position);
            if (state == 1)
            {
                List<Vector3> Vector3s = new List<Vector3>();

                for (int i = 0; i < vector3s.Count; i++)
                {
                    var vector3 = GetCurPos(vector3s[i], out var zeroTime);
                    if (zeroTime < 1)
                    {
                        Vector3s.Add(vector3);
                    }
                }


                List<Vector3> vector3Points = new List<Vector3>();
                if (Vector3s.Count > 0)
                {
                    vector3Points.Add(Vector3s[0]);
                    for (int i = 1; i < Vector3s.Count; i++)
                    {
                        // 添加当前点到插值列表
                        Vector3 start = vector3Points[vector3Points.Count - 1];
                        Vector3 end = Vector3s[i];
                        float distance = Vector3.Distance(start, end);
                        if (distance > maxSegmentLength)
                        {
                            int segmentCount = Mathf.FloorToInt(distance / maxSegmentLength);
                            // 插入中间点
                            for (int j = 1; j <= segmentCount; j++)
                            {
                                float t = (float)j / segmentCount;
                                Vector3 interpolatedPoint = Vector3.Lerp(start, end, t);
                                vector3Points.Add(interpolatedPoint);
                            }
                        }
                        else
                        {
                            vector3Points.Add(end);
                        }
                    }
                }

                vector3Points.Add(crossbowArrow.EndLine.position);

                for (int i = 0; i < crossbowArrow.LineList.Count; i++)
                {
                    vector3Points.Add(crossbowArrow.LineList[i].position);
                }

                linePositions.AddRange(CalculateBezierPoint(vector3Points));
            }
            else
            {
                linePositions.Add(crossbowArrow.LineList[crossbowArrow.LineList.Count - 1].position);
            }


            crossbow.fishingLineRenderer.positionCount = linePositions.Count;
            crossbow.fishingLineRenderer.SetPositions(linePositions.ToArray());
        }

        if (isFinish)
        {
            return;
        }

        if (isGuide)
        {
            OnGuide();
            return;
        }
        else
        {
            if (Input.GetMouseButtonDown(0))
            {
                _curMousePos = Input.mousePosition;
                _offsetEuler = Vector3.zero;

                initialRotation = transform.rotation.eulerAngles;
                initialRotation.x = CheckAngle(initialRotation.x);
                initialRotation.y = CheckAngle(initialRotation.y);

                targetRotation = transform.rotation;
            }
            else if (Input.GetMouseButton(0))
            {
                Vector3 offsetDelta = (Input.mousePosition - _curMousePos);
                if (offsetDelta.magnitude > 5)
                {
                    _offsetEuler.x -= offsetDelta.y * dragCameraScale;
                    _offsetEuler.y += offsetDelta.x * dragCameraScale;




                    Vector3 clampedRot = initialRotation + _offsetEuler;

                    clampedRot.x = Mathf.Clamp(clampedRot.x, -cameraOffset.x, cameraOffset.x);
                    clampedRot.y = Mathf.Clamp(clampedRot.y, -cameraOffset.y, cameraOffset.y);
                    clampedRot.z = 0;

                    _offsetEuler = clampedRot - initialRotation;

                    targetRotation = Quaternion.Euler(clampedRot);

                    _curMousePos = Input.mousePosition;
                }

                transform.rotation = Quaternion.Angle(targetRotation, transform.rotation) > .1f
                    ? Quaternion.Lerp(transform.rotation, targetRotation, .2f)
                    : targetRotation;

                target = SelectTarget();
                if (target != null)
                {
                    fish = target.GetComponentInParent<FishMovement>();
                    shooterFishAct.OnTargetChange(fish);
                }
                else
                {
                    fish = null;
                    shooterFishAct.OnTargetChange(null);
                }
            }
            else
            {
                if (SelectTarget() != null)
                {
                    target = SelectTarget();
                    fish = target.GetComponentInParent<FishMovement>();
                    shooterFishAct.OnTargetChange(fish);
                }

                if (target != null)
                {
                    var temQuaternion = Quaternion.LookRotation(target.transform.position - transform.position);
                    temQuaternion = Quaternion.Slerp(this.transform.rotation, temQuaternion, Time.deltaTime * 2);
                    this.transform.eulerAngles = new Vector3(temQuaternion.eulerAngles.x, temQuaternion.eulerAngles.y,
                        0);
                }
                else
                {
                    transform.rotation = Quaternion.Angle(targetRotation, transform.rotation) > .1f
                        ? Quaternion.Lerp(transform.rotation, targetRotation, .2f)
                        : targetRotation;
                }
            }
        }

        crossbow?.icon_nml?.SetActive(target != null);
        crossbow?.icon_notarget?.SetActive(target == null);
    }

    public void SetTarget(FishMovement localTarget)
    {
        if (localTarget == null) return;
        fish = localTarget;
        target = localTarget.gameObject;
        shooterFishAct.OnTargetChange(fish);
        isGuide = true;
        crossbow?.icon_nml?.SetActive(true);
        crossbow?.icon_notarget?.SetActive(false);
    }

    GameObject SelectTarget()
    {
        var ray = new Ray(transform.position, transform.forward);
        if (Physics.Raycast(ray, out var hit) &&
            hit.collider.gameObject.layer == layerMask)
        {
            return hit.collider.gameObject;
        }

        return null;
    }
}
