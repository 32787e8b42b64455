/*
 * Drives the aquarium cameras. PlayAquarium adds an AquariumCameraMove for drag rotation. The
 * FollowFishCamera overloads cycle through a pool of virtual cameras to frame a fish or an egg.
 * PlayCrossbow enables the crossbow rig and adds a CrossbowCameraMove, which Target, Shoot,
 * Capture, Captureed and Escape all forward to, so PlayCrossbow must run before any of them. Both
 * rotation modes take their limits from SetRotationAngle.
 */
using Cinemachine;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class AquariumCameraManager : MonoBehaviour
{
    public Transform cameraVirtual;
    public CinemachineVirtualCamera[] followFishCameras;
    private CinemachineVirtualCamera followFishCamera;
    private int showCameraIndex;
    public GameObject crossbowGo;
    public CinemachineVirtualCamera followArrowCamera;
    public Camera crossbowCamera;
    public Vector2 cameraOffset = Vector2.zero;
    public float startPosZ = -2f;
    public float moveTimeZ = 0.5f;
    public float cameraToFishDis = 3f;
    public float zoomFishExtraDistance = 1.5f;
    public Transform handRoot;
    private CrossbowCameraMove crossbowCameraMove;
    private AquariumCameraMove aquariumCameraMove;
    public RenderTexture rt;
    private FishMovement followFish;

    private void Awake()
    {
        // Awake hides every follow camera and the crossbow objects, so nothing is shown until a
        // Play or Follow call turns it on.
        cameraVirtual.localPosition = new Vector3(0, -0.01f, 0);
        for (int i = 0; i < followFishCameras.Length; i++)
        {
            followFishCameras[i].gameObject.SetActive(false);
        }
        crossbowGo.SetActive(false);
        crossbowCamera.gameObject.SetActive(false);
    }

    /// <summary>
    /// 初始化鱼缸视角
    /// </summary>
    public Vector2 SetRotationAngle()
    {
        float offsetY = 30;
        // The components swap places in the result: the returned x comes from cameraOffset.y and y
        // from the converted cameraOffset.x. For example, offset.y 45 gives max(0, 45 - 30) = 15,
        // and offset.y 20 gives 0.
        float convertCameraOffsetY = Mathf.Max(0f, cameraOffset.y - offsetY);
        float convertCameraOffsetX = ConvertTools.CalculateActualRotationAngle(cameraOffset.x);
        return new Vector2(convertCameraOffsetY, convertCameraOffsetX);
    }

    public void PlayAquarium(FishingAquariumAct fishingAquariumAct)
    {
        // AddComponent runs on every call, so calling this twice leaves two AquariumCameraMove
        // instances on the object.
        aquariumCameraMove = gameObject.AddComponent<AquariumCameraMove>();
        Vector2 cameraRotationRange = SetRotationAngle();
        aquariumCameraMove.Init(cameraRotationRange, fishingAquariumAct);
        transform.position = new Vector3(0, 0, startPosZ);
    }

    /// <summary>
    /// 跟随鱼相机(选中鱼)
    /// </summary>
    public void FollowFishCamera(FishMovement fish)
    {
        // The fish is stored before the null check, so a null argument also stops Update from
        // moving a camera.
        followFish = fish;
        if (fish == null)
        {
            StopFollowFishCamera();
            return;
        }
        NextCamera();
        followFishCamera.gameObject.SetActive(true);
    }

    /// <summary>
    /// 切换相机
    /// </summary>
    private void NextCamera()
    {
        if (followFishCamera != null)
        {
            followFishCamera.gameObject.SetActive(false);
        }
        // The index is incremented before use, so the first camera shown is index 1 when the pool
        // holds more than one. With an empty array the modulo throws DivideByZeroException.
        showCameraIndex++;
        showCameraIndex %= followFishCameras.Length;
        followFishCamera = followFishCameras[showCameraIndex];
    }

    /// <summary>
    /// 跟随蛋
    /// </summary>
    public void FollowFishCamera(FishEgg egg)
    {
        // Clearing followFish keeps Update from moving the camera, so the egg camera is placed
        // once here and then stays put.
        followFish = null;
        if (egg == null)
        {
            StopFollowFishCamera();
            return;
        }
        NextCamera();

        followFishCamera.gameObject.SetActive(true);
        Vector3 pos = egg.transform.position;
        float disZ = zoomFishExtraDistance;
        // For example, an egg at z 1 with the default zoomFishExtraDistance of 1.5 puts the camera
        // at z -0.5.
        pos.z -= disZ;
        followFishCamera.transform.position = pos;
    }

    public void StopFollowFishCamera()
    {
        for (int i = 0; i < followFishCameras.Length; i++)
        {
            followFishCameras[i].gameObject.SetActive(false);
        }
        followFish = null;
    }

    private void Update()
    {
        //设置跟随鱼相机位置
        if (followFish != null)
        {
            Vector3 pos = followFish.transform.position;
            // Distance grows with the fish's AvoidRadius: a radius of 0.5 with the defaults 3 and
            // 1.5 gives 0.5 * 3 + 1.5 = 3 units toward -Z.
            float fishDis = followFish.AvoidRadius * cameraToFishDis + zoomFishExtraDistance;
            pos.z -= fishDis;
            followFishCamera.transform.position = pos;
        }
    }

    /// <summary>
    /// 相机移动动画
    /// </summary>
    public void MoveCamera()
    {
        // Tweens the rig from startPosZ (set in PlayAquarium, -2 by default) to z 0 over moveTimeZ
        // seconds, after a 0.66-second delay.
        transform.DOMoveZ(0, moveTimeZ, false).SetDelay(0.66f);
    }

    //弓
    public void PlayCrossbow(ShooterFishAct shooterFishAct, FishMovement guide)
    {
        PlayCrossbow(shooterFishAct);
        // This runs after the overload above has created crossbowCameraMove, so the guide target
        // has somewhere to go.
        crossbowCameraMove.SetTarget(guide);
    }

    public void PlayCrossbow(ShooterFishAct shooterFishAct)
    {
        crossbowGo.SetActive(true);
        crossbowCamera.gameObject.SetActive(true);
        // The crossbow view renders into rt rather than straight to the screen.
        crossbowCamera.targetTexture = rt;
        crossbowCameraMove = gameObject.AddComponent<CrossbowCameraMove>();
        Vector2 cameraRotationRange = SetRotationAngle();
        crossbowCameraMove.Init(shooterFishAct, this, handRoot, cameraRotationRange);
    }

    public FishMovement Target()
    {
        return crossbowCameraMove.Target();
    }

    /// <summary>
    /// 发射
    /// </summary>
    public void Shoot(float[] FxScale, Dictionary<string, GameObject> fx_hunt_prefab, bool isRob, float shootTime, float shootDelay)
    {
        // cameraToFishDis from this manager is passed through so the shot uses the same spacing as
        // the follow camera.
        crossbowCameraMove.Shoot(FxScale, fx_hunt_prefab, isRob, cameraToFishDis, shootTime, shootDelay);
    }

    /// <summary>
    /// 捕获
    /// </summary>
    public float Capture(float fishToCameraDistance, float lineDrawMinTime, float lineDrawSpeed, FishMovement targetMovement)
    {
        return crossbowCameraMove.Capture(fishToCameraDistance, lineDrawMinTime, cameraToFishDis, lineDrawSpeed, targetMovement);
    }

    /// <summary>
    /// 弓箭已经捕获了鱼
    /// </summary>
    public void Captureed()
    {
        crossbowCameraMove.Captureed();
    }

    /// <summary>
    /// 逃跑
    /// </summary>
    public void Escape(float arrowEscapeTime)
    {
        crossbowCameraMove.Escape(arrowEscapeTime);
    }
}
