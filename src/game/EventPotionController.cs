/*
 * Drives a potion scene that its own camera renders into a RawImage on a UI panel, and swaps
 * between fountain objects by level. On Awake it hides the camera, shows the fountain for the
 * current stage and opens the panel. It then sizes the camera's aspect to the image and projects
 * the center point and each operating point into the image's local space for the panel. Next it
 * creates a RenderTexture that the camera draws into and the image shows. Only after that does it
 * set the shared ready flag and subscribe CloseCamera; OnDestroy frees the texture it created.
 */
namespace game
{
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class EventPotionController : MonoBehaviour
    {
        public Camera potionCamera;
        public GameObject centerPointGameObject;
        /// <summary>
        /// World transforms that Awake projects into panel positions, appended in list order to the
        /// panel's operatingPointTransformList.
        /// </summary>
        public List<Transform> operatingPointList = new List<Transform>();

        //水壶列表
        public List<GameObject> fountainList = new List<GameObject>();
        //水壶变身特效列表
        public List<GameObject> changingFountainEffectList = new List<GameObject>();

        private RenderTexture renderTexture;

        /// <summary>
        /// Scans every fountain and keeps the index of the last active one as a 1-based level: with
        /// entries 0 and 2 active the result is 3, and with none active it is 0.
        /// </summary>
        public int GetFountainLevel()
        {
            int fountainLevel = -1;
            int count = fountainList.Count;
            for (int i = 0; i < count; i++)
            {
                if (fountainList[i].activeSelf)
                {
                    fountainLevel = i;
                }
            }
            return fountainLevel + 1;
        }

        /// <summary>
        /// Shows only the fountain at index fountainLevel - 1 and hides the rest, so a level of 0
        /// or above the list count hides them all. Only a positive waitTime starts the coroutine
        /// that later hides the change effects; otherwise they stay on.
        /// </summary>
        public void ChangeFountain(int fountainLevel, bool showEffect, float waitTime)
        {
            int fountainIndexInList = fountainLevel - 1;
            int count = fountainList.Count;
            for (int i = 0; i < count; i++)
            {
                if (i == fountainIndexInList)
                {
                    fountainList[i].SetActive(true);
                }
                else
                {
                    fountainList[i].SetActive(false);
                }
            }

            if (showEffect)
            {
                foreach (var item in changingFountainEffectList)
                {
                    // Turning each effect off before on means an effect that is already active is
                    // enabled again, so it starts over.
                    item.SetActive(false);
                    item.SetActive(true);
                }
            }

            if (waitTime > 0)
            {
                StartCoroutine(StopChangingFountainEffect(waitTime));
            }
        }

        /// <summary>
        /// Hides every change effect after the given delay; ChangeFountain starts it only when
        /// waitTime is positive.
        /// </summary>
        public IEnumerator StopChangingFountainEffect(float time)
        {
            yield return new WaitForSeconds(time);
            foreach (var item in changingFountainEffectList)
            {
                item.SetActive(false);
            }
        }

        public void OpenCamera()
        {
            if (potionCamera == null)
            {
                return;
            }
            potionCamera.gameObject.SetActive(true);
        }

        public void InitEvent()
        {
            FishingPotionAct.Subscribe<EventPotionCloseCameraData>(CloseCamera);
        }

        /// <summary>
        /// Handler for the close-camera event; Awake also calls it with null, which works because
        /// the data is never read.
        /// </summary>
        void CloseCamera(EventPotionCloseCameraData data)
        {
            if (potionCamera == null)
            {
                return;
            }

            potionCamera.gameObject.SetActive(false);
        }

        async void Awake()
        {
            CloseCamera(null);
            EventPotionDataManager Manager = GContext.container.Resolve<EventPotionDataManager>();
            cfg.EventPotionStage currentData = Manager.GetCurrentPotionLevel();
            // Shows the saved stage's fountain without the effect and with no delay.
            ChangeFountain(currentData.FountainLevel, false, 0);

            // The panel is awaited before any layout math, since the RawImage sizes used below
            // come from it.
            var go = await GameCore.UIManager.Instance.ShowUI(Manager.GetUIPanel());
            EventPotionPanel eventPotionPanel = go.transform.GetComponent<EventPotionPanel>();
            eventPotionPanel.SetEventPotionController(this);

            // For a RectTransform, rect.height minus sizeDelta.y is the height its anchors span in
            // the parent, and scaleRatio is the image's height as a share of that. Example:
            // anchors spanning 1920 and an image 960 tall give 0.5.
            RectTransform gameResultPanelTrans = go.transform.GetComponent<RectTransform>();
            // 计算实际的高度差
            float actualHeightDifference = gameResultPanelTrans.rect.height - gameResultPanelTrans.sizeDelta.y;
            RectTransform canvasResultPanelTrans = eventPotionPanel.ScenePotionRawImage.transform.GetComponent<RectTransform>();
            // 计算缩放比例：canvasResultPanelTrans的高度除以实际的高度差
            float scaleRatio = canvasResultPanelTrans.rect.height / actualHeightDifference;
            // The camera is opened and its viewport set to the full target before the aspect and
            // projections are computed.
            this.OpenCamera();
            //调整相机大小
            this.potionCamera.rect = new Rect
            {
                x = 0,
                y = 0,
                width = 1,
                height = 1
            };

            // The aspect matches the image's shape relative to the screen: on a 1080x1920 screen
            // with scaleRatio 0.5 it is 1080 / 960 = 1.125.
            float width = Screen.width;
            float height = Screen.height * scaleRatio;
            potionCamera.aspect = width / height;

            //要显示RenderTecture的RawImage的中心点
            var rawImageCenterPoint = eventPotionPanel.ScenePotionRawImage.rectTransform.pivot;
            // pivot is in 0 to 1 units, while width and height are in the image's local units.
            float rawImageSizeX = eventPotionPanel.ScenePotionRawImage.rectTransform.rect.width;
            float rawImageSizeY = eventPotionPanel.ScenePotionRawImage.rectTransform.rect.height;

            //找到中间点物体在相机中的位置
            Vector3 centerPointInCameraPos = potionCamera.WorldToScreenPoint(centerPointGameObject.transform.position);

            //计算中间点物体与Renderture图像的偏移
            float offsetX = centerPointInCameraPos.x / Screen.width;
            // The projection runs before targetTexture is set, so dividing screen pixels by the
            // screen size gives a 0 to 1 position across the camera view.
            float offsetY = centerPointInCameraPos.y / Screen.height;

            //设置中间点物体应该在的位置
            float ResultPointPosX = eventPotionPanel.ScenePotionRawImage.rectTransform.localPosition.x + rawImageSizeX * (offsetX - rawImageCenterPoint.x);
            float ResultPointPosY = eventPotionPanel.ScenePotionRawImage.rectTransform.localPosition.y + rawImageSizeY * (offsetY - rawImageCenterPoint.y);

            var panelPos = new Vector2(ResultPointPosX, ResultPointPosY);
            eventPotionPanel.centerPointPosition = panelPos;

            //设置水泵的初始操作位置
            int count = operatingPointList.Count;
            // Each operating point goes through the same projection as the center point, adding
            // one panel position per transform.
            for (int i = 0; i < count; i++)
            {
                var item = operatingPointList[i];
                Vector3 poiontPosInCameraPos = potionCamera.WorldToScreenPoint(item.position);

                //计算中间点物体与Renderture图像的偏移
                offsetX = poiontPosInCameraPos.x / Screen.width;
                offsetY = poiontPosInCameraPos.y / Screen.height;

                //设置中间点物体应该在的位置
                ResultPointPosX = eventPotionPanel.ScenePotionRawImage.rectTransform.localPosition.x + rawImageSizeX * (offsetX - rawImageCenterPoint.x);
                ResultPointPosY = eventPotionPanel.ScenePotionRawImage.rectTransform.localPosition.y + rawImageSizeY * (offsetY - rawImageCenterPoint.y);

                panelPos = new Vector2(ResultPointPosX, ResultPointPosY);
                eventPotionPanel.operatingPointTransformList.Add(panelPos);
            }

            //摄像机输出目标纹理的大小
            var renturePNGWidth = (int)canvasResultPanelTrans.rect.width;
            var returePNGHeight = (int)canvasResultPanelTrans.rect.height;
            var RT = new RenderTexture(renturePNGWidth, returePNGHeight, 24);
            renderTexture = RT;
            potionCamera.targetTexture = RT;
            eventPotionPanel.ScenePotionRawImage.texture = RT;
            // Set only after the texture is wired to both the camera and the image.
            FishingPotionAct.IsInitControllerComplete = true;

            // Subscribing last means close-camera events are not handled until setup has finished.
            InitEvent();
        }

        /// <summary>
        /// Detaches the texture only if the camera still targets it, then releases and destroys it;
        /// when no texture was created there is nothing to do.
        /// </summary>
        void OnDestroy()
        {
            if (renderTexture == null)
            {
                return;
            }
            if (potionCamera != null && potionCamera.targetTexture == renderTexture)
            {
                potionCamera.targetTexture = null;
            }
            renderTexture.Release();
            Destroy(renderTexture);
            renderTexture = null;
        }

        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
