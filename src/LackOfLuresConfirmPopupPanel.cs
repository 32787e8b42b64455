/*
 * Confirmation popup that, on confirm, loads the camp's prefabs and switches to the "BuildAct"
 * act, either directly or behind a cloud transition panel, and then closes itself; cancel just
 * closes it.
 */
using UnityEngine;
using UnityEngine.UI;
using GameCore;
using asap.core;

public class LackOfLuresConfirmPopupPanel : MonoBehaviour
{
    private Button confirmButton;
    private Button cancelButton;

    void Awake()
    {
        // 初始化按钮引用
        confirmButton = transform.Find("root/btn_confrim/btn_green").GetComponent<Button>();
        cancelButton = transform.Find("btn_close").GetComponent<Button>();

    }

    private void Start()
    {
        // 添加按钮点击事件
        confirmButton.onClick.AddListener(OnConfirmButtonClick);
        cancelButton.onClick.AddListener(OnCancelButtonClick);
    }

    // 确定按钮点击事件
    private async void OnConfirmButtonClick()
    {
        var campData = GContext.container.Resolve<CampData>();
        // Awaits loading of every camp prefab; a true result publishes the act change at once,
        // otherwise the cloud transition panel's button is set to publish it.
        bool b = await GContext.container.Resolve<ILoadResourceService>().Loads(campData.AllPrefabs);

        if (b)
        {
            GContext.Publish(new game.UnloadActToNextAct("BuildAct"));
        }
        else
        {
            var cloud = await UIManager.Instance.ShowUI(UITypes.CloudTransitionPanel);
            cloud.GetComponent<CloudTransitionPanel>().SetBtn(true, () =>
            {
                GContext.Publish(new game.UnloadActToNextAct("BuildAct"));
            });

        }

        // Runs only after the awaits above, so the popup stays open until either branch has been
        // set up.
        UIManager.Instance.DestroyUI(UITypes.LackOfLuresConfirmPopupPanel);

    }

    // 取消按钮点击事件
    private void OnCancelButtonClick()
    {
        UIManager.Instance.DestroyUI(UITypes.LackOfLuresConfirmPopupPanel);
    }
}
