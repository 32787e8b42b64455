/*
 * Home-screen build button that shows red-point badges and opens one of two building acts. On
 * enable it registers itself with RedPointManager under a key chosen by whether skyscraper mode is
 * available, and it unregisters on disable. A click blocks raycasts on the home canvas and loads
 * the needed resources. It then publishes a transition to the act, or, if loading fails, shows a
 * cloud transition panel whose button publishes that transition. Raycasts are restored afterwards.
 */
using asap.core;
using Game;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using GameCore;

// ReSharper disable once CheckNamespace
public class HomeBuildBtn : MonoBehaviour, IUIRedPoint
{
    private string key;

    public GameObject redPoint;
    public GameObject redpoint_big;

    public GameObject bubble_tips;
    public TMP_Text text_redpoint_big;

    public Button btn_building;

    public CanvasGroup homeCanvasGroup;
    
    private CampData campData ;

    private void Awake()
    {
        campData = GContext.container.Resolve<CampData>();
    }

    private void Start()
    {
        btn_building.onClick.AddListener(OnBuildingClick);
    }

    private void OnEnable()
    {
        if (campData.IsCanSkyscraper)
        {
            SetKey("Home.Skyscraper");
        }
        else
        {
            SetKey("Home.Build");
        }
    }

    private void OnDisable()
    {
        if (!string.IsNullOrEmpty(key))
        {
            RedPointManager.Instance.RemoveRedPoint(key);
            key = "";
        }
    }

    /// <summary>
    /// Any previous key is unregistered first, so the button is registered under only one key at a
    /// time, and the current state is applied immediately.
    /// </summary>
    public void SetKey(string _key)
    {
        if (!string.IsNullOrEmpty(key))
        {
            RedPointManager.Instance.RemoveRedPoint(key);
        }

        key = _key;
        RedPointManager.Instance.AddRedPoint(key, this);
        SetRedPointState(RedPointManager.Instance.GetRedPointState(key));
    }

    /// <summary>
    /// A count above 1 shows the large badge with the number capped as 99+ (e.g. 150 shows 99+, 5
    /// shows 5) and turns the small dot off. Otherwise the large badge is hidden and the dot
    /// follows state.
    /// </summary>
    public void SetRedPointState(bool state)
    {
        int count = RedPointManager.Instance.GetRedPointCount(key);
        if (count > 1)
        {
            redpoint_big.SetActive(true);
            if (count > 99)
            {
                text_redpoint_big.text = "99+";
            }
            else
            {
                text_redpoint_big.text = count.ToString();
            }

            state = false;
        }
        else
        {
            redpoint_big.SetActive(false);
        }

        redPoint.SetActive(state);
        
        
        // The bubble tip is only updated while the small dot is on and skyscraper mode is off.
        if (state && !campData.IsCanSkyscraper)
        {
            bubble_tips.SetActive(campData.GoBuilding());
        }
    }

    private void OnBuildingClick()
    {
        // Raycasts stay blocked until the async act method finishes, so repeated clicks cannot
        // start a second load.
        homeCanvasGroup.blocksRaycasts = false;
        if (campData.IsCanSkyscraper)
        {
            InfiniteBuildingAct();
        }
        else
        {
            InBuildAct();
        }
    }

    private async void InfiniteBuildingAct()
    {
        ILoadResourceService loadResourceService = GContext.container.Resolve<ILoadResourceService>();

        // On success, the transition to the act is published right away.
        bool result = await loadResourceService.Load("InfiniteBuildingAct");

        if (result)
        {
            GContext.Publish(new game.UnloadActToNextAct("InfiniteBuildingAct", null, 0.5f));
        }
        else
        {
            // On load failure, a cloud transition panel is shown and its button publishes the same
            // transition later.
            GameObject cloudTransitionPanel = await GameCore.UIManager.Instance.ShowUI(UITypes.CloudTransitionPanel);

            CloudTransitionPanel cloudTransitionPanelComp = cloudTransitionPanel.GetComponent<CloudTransitionPanel>();
            cloudTransitionPanelComp.SetBtn(true, () =>
            {
                GContext.Publish(new game.UnloadActToNextAct("InfiniteBuildingAct", null, 0.5f));
            });
        }

        // Raycasts are restored after either branch; on failure that happens as soon as the panel
        // is shown, not when its button is pressed.
        homeCanvasGroup.blocksRaycasts = true;
    }

    private async void InBuildAct()
    {
        ILoadResourceService loadResourceService = GContext.container.Resolve<ILoadResourceService>();

        // Every prefab listed by campData is loaded before BuildAct is entered.
        bool result = await loadResourceService.Loads(campData.AllPrefabs);

        if (result)
        {
            GContext.Publish(new game.UnloadActToNextAct("BuildAct", null, 0.5f));
        }
        else
        {
            GameObject cloudTransitionPanel = await GameCore.UIManager.Instance.ShowUI(UITypes.CloudTransitionPanel);

            CloudTransitionPanel cloudTransitionPanelComp = cloudTransitionPanel.GetComponent<CloudTransitionPanel>();
            cloudTransitionPanelComp.SetBtn(true, () => { GContext.Publish(new game.UnloadActToNextAct("BuildAct", null, 0.5f)); });
        }

        homeCanvasGroup.blocksRaycasts = true;
    }
}
