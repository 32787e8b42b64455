/*
 * Builds the community links panel. On Start it resolves the config tables and player services
 * from the global container and records a footprint that the panel was opened. It then hands each
 * slot a context built from one JoinUs table row. The nested context class bundles one row's link,
 * reward drop id, display name and 1-based position with the shared tables and services the slot
 * needs. Closing destroys the panel through the UI manager.
 */
using cfg;
using GameCore;
using UnityEngine;
using UnityEngine.UI;
using asap.core;

public class CommunityGuidancePanel : MonoBehaviour
{
    /// <summary>
    /// Every field is readonly and set only in the constructor. Index is the 1-based slot position,
    /// which the slot turns into its own claim footprint flag.
    /// </summary>
    public class CommunityGuidanceCtx
    {
        public readonly string Url;
        public readonly int DropId;
        public readonly int Index;
        public readonly TbDrop TableDrop;
        public readonly TbItem TableItem;
        public readonly PlayerItemData PlayerItemData;
        public readonly IFootPrintService FootPrintService;

        public readonly string Name;
        
        public CommunityGuidanceCtx(string url, int dropId, TbDrop drop, TbItem item, PlayerItemData playerItemData, IFootPrintService footPrintService, int idx, string name)
        {
            Url = url;
            DropId = dropId;
            TableDrop = drop;
            TableItem = item;
            PlayerItemData = playerItemData;
            FootPrintService = footPrintService;
            Index = idx;
            Name = name;
        }
    }
    
    
    
    [SerializeField]
    private Button btnClose;

    private Tables _tables;
    private TbJoinUs _tableJoin;
    private TbDrop _tableDrop;
    private TbItem _tableItem;
    private PlayerItemData _playerItemData;
    private IFootPrintService _footPrintService;
    
    [SerializeField]
    private CommunityGuidanceSlot[] communityGuidanceSlots;
    // Start is called before the first frame update
    void Start()
    {
        btnClose.onClick.AddListener(OnClickClose);

        _tables = GContext.container.Resolve<Tables>();
        _tableDrop = _tables.TbDrop;
        _tableJoin = _tables.TbJoinUs;
        _tableItem = _tables.TbItem;
        _playerItemData = GContext.container.Resolve<PlayerItemData>();
        GContext.container.Resolve<FishingEventData>();
        _footPrintService = GContext.container.Resolve<IFootPrintService>();
        var count = _tableJoin.DataList.Count;
        var len = communityGuidanceSlots.Length;
        // The opened footprint is recorded before any slot is initialized, whatever the row and
        // slot counts are.
        _footPrintService.UpdateFootPrint(EFootPrint.HasCommunityGuidancePanelBeenOpened);
        // Stops at the shorter of the table and the slot array. With 4 rows and 3 slots the fourth
        // row is never shown, and with 2 rows and 3 slots the third slot is never initialized.
        for (var i = 0; i < count && i < len; i++)
        {
            // Position is i+1, so the first row gets Index 1 and therefore claim flag 1 << 1 = 2
            // in its slot. Bit 0 is not used by any slot.
            communityGuidanceSlots[i].Init(new CommunityGuidanceCtx(
                _tableJoin.DataList[i].Url,
                _tableJoin.DataList[i].Reward,
                _tableDrop,
                _tableItem,
                _playerItemData,
                _footPrintService,
                i+1,
                _tableJoin.DataList[i].Name
                ));
        }
    }

    private void OnClickClose()
    {
        UIManager.Instance.DestroyUI(UITypes.CommunityGuidancePanel);
    }
}
