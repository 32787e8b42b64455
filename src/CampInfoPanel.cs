/*
 * Info panel that looks up its close button, price text and reward widget by child path in Awake.
 * In Start, the close button asks UIManager to destroy this panel, the price is filled from table
 * data, and the reward comes from the drop in reward row 1.
 */
using cfg;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CampInfoPanel : MonoBehaviour
{
    private Button _btnClose;
    private TMP_Text _textPrice;
    private RewardItemNew _reward;
    private void Awake()
    {
        _btnClose = transform.Find("btn_close").GetComponent<Button>();

        _textPrice = transform.Find(
            "root/info2/btn_construct2" + "/" +
            "text_cost")
            .GetComponent<TMP_Text>();
        _reward = transform.Find(
            "root/info4" + "/" +
            "reward")
            .GetComponent<RewardItemNew>();
    }

    // Start is called before the first frame update
    void Start()
    {
        _btnClose.onClick.AddListener(() =>
        {
            UIManager.Instance.DestroyUI(UITypes.CampInfoPanel);
        });
        // The cast to int drops the fraction. For example, a cost of 1000 times 1.25 shows 1250.
        _textPrice.text = ((int)(asap.core.ContainerExtensions.Resolve<Tables>(asap.core.GContext.container).TbMapData.DataMap[114].ConstrutionCost 
            * asap.core.ContainerExtensions.Resolve<Tables>(asap.core.GContext.container).TbConstructionInfiniteConfig.CashMagList[0])).ToString();
        _reward.SetData(asap.core.ContainerExtensions.Resolve<PlayerItemData>(asap.core.GContext.container).GetItemDataOne(asap.core.ContainerExtensions.Resolve<Tables>(asap.core.GContext.container).TbConstructionInfiniteReward[1].DropID));
    }

}
