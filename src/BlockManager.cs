using System.Collections.Generic;
using System.Linq;
using GameCore;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using asap.core;
using cfg;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;

public class BlockManager : MonoBehaviour
{
    [SerializeField] Transform _focus;
    [SerializeField] private List<Block> _blocks = new List<Block>();
    private cfg.TbConstructionBasicUnits _blockTypesTable;
    private cfg.TbConstructionUnits _blocksTable;
    private cfg.TbConstructionHeightEvent _heightEventTable;
    private InfiniteBuildingConf _cfg;
    private InfiniteBuildingData _data;
    private Dictionary<string, GameObject> _blockPrefabs = new Dictionary<string, GameObject>();
    private EventAggregator _eventAggregator;
    [SerializeField] public Block CurrentBlock;
    private float _blockDestructionTimer = 1000f;
    private List<AsyncOperationHandle> _prefabOps;
    public List<Block> Blocks => _blocks;
    /// <summary>
    ///     Initialize table references and allocate resources.
    /// </summary>
    private void Start()
    {
        _blockTypesTable = asap.core.ContainerExtensions.Resolve<Tables>(asap.core.GContext.container, null).TbConstructionBasicUnits;
        _blocksTable = asap.core.ContainerExtensions.Resolve<Tables>(asap.core.GContext.container, null).TbConstructionUnits;
        _prefabOps = new List<AsyncOperationHandle>();
    }
    /// <summary>
    ///     Clean up prefab references.
    /// </summary>
    private void OnDestroy()
    {
        foreach (var op in _prefabOps)
        {
            Addressables.Release(op);
        }
    }

    #region Init methods
    /// <summary>
    ///     Initialize state variables.
    /// </summary>
    /// <param name="cfg">Configuration set provided by an external designer.</param>
    /// <param name="data">Player saved data.</param>
    /// <param name="ea">Event aggregator provided from the master controller.</param>
    public void Init(InfiniteBuildingConf cfg, InfiniteBuildingData data, EventAggregator ea)
    {
        _cfg = cfg;
        _data = data;
        _eventAggregator = ea;
        _heightEventTable = asap.core.ContainerExtensions.Resolve<Tables>(asap.core.GContext.container, null).TbConstructionHeightEvent;
    }
    /// <summary>
    ///     Randomly generate a script friendly and table friendly ID based on input table.
    /// </summary>
    /// <param name="weightTable">Table of blocks and their corresponding weights.</param>
    /// <returns>The ID of the generated block type.</returns>
    private int GetRandomIDFromWeightTable(Dictionary<int, float> weightTable)
    {
        // Each entry stores the running total of weights up to and including its key, so weights
        // 2, 3, 5 become 2, 5, 10 and a roll of 4.2 lands on the second key.
        Dictionary<int, float> accumWeights = new Dictionary<int, float>();
        float totalWeight = 0f;
        foreach (var weightPair in weightTable)
        {
            totalWeight += weightPair.Value;
            accumWeights.Add(weightPair.Key, totalWeight);
        }

        // Picks a point in [0, totalWeight]; the scan below relies on the dictionary keeping
        // insertion order so the running totals are checked in ascending order.
        float randomValue = Random.Range(0f, totalWeight);
        foreach (var accumPair in accumWeights)
        {
            if (randomValue <= accumPair.Value) return accumPair.Key;
        }

        // Reached when no key's running total covers the roll, for instance with an empty table,
        // where the total is 0 and nothing matches.
        Debug.LogError($"Random ID not available. WeightTable entries count: {weightTable.Count}.");
        return -1;
    }
    /// <summary>
    ///     Instantiate a block to static generation.
    /// </summary>
    /// <param name="spawnPos">Spawning position.</param>
    /// <param name="isFirst">A flag that indicates whether this block is the first block.</param>
    /// <returns>The instance of the generated GameObject with attached Block Component.</returns>
    public async Task<Block> GenerateBlock(Vector3 spawnPos, bool isFirst = false)
    {
        // Generate item type
        Dictionary<int, float> weightTable = new Dictionary<int, float>();
        foreach (var basicData in _blockTypesTable.DataList)
        {
            if (basicData.UnitList.Any(u => _data.Lvl >= _blocksTable[u].UnlockedHeight))
                weightTable.Add(basicData.ID, basicData.Weight);
        }
        int typeID = GetRandomIDFromWeightTable(weightTable);

        // Generate item under a specific type
        weightTable.Clear();
        // Only units whose unlock height is at or below the current level join the second draw; if
        // none qualify the draw returns -1.
        foreach (int unitType in _blockTypesTable[typeID].UnitList)
        {
            if (_data.Lvl >= _blocksTable[unitType].UnlockedHeight)
                weightTable.Add(unitType, _blocksTable[unitType].Weight);
        }
        int unitID = GetRandomIDFromWeightTable(weightTable);

        // Reuse the last hanging block for the first block
        if (isFirst && _data.LastHangingBlock != -1)
        {
            unitID = _data.LastHangingBlock;
            _data.LastHangingBlock = -1;
        }

        // Replace item with initial unit
        var tableInitInf = asap.core.ContainerExtensions.Resolve<Tables>(asap.core.GContext.container, null).TbConstructionInfiniteInit;
        // For low levels, the init table overrides both the random and the saved choice, indexed
        // directly by level.
        if (_data.Lvl < tableInitInf.DataList.Count) unitID = asap.core.ContainerExtensions.Resolve<Tables>(asap.core.GContext.container, null).TbConstructionInfiniteInit.DataList[_data.Lvl].UnitID;

        // Instantiate block GameObject
        string prefabPath = _blocksTable[unitID].Prefab;
        var prefab = await GetBlockPrefab(prefabPath);
        // The spawn point is lowered by the unit's height so its top sits at the requested
        // position.
        Block genBlock = Instantiate(
            prefab,
            spawnPos + _blocksTable[unitID].Height*Vector3.down,
            prefab.transform.rotation,
            transform
            ).GetComponent<Block>();
        genBlock.InitHangingBlock(BlockState.Hanging, unitID, _eventAggregator, _cfg);

        // Drag comes from the height event band that contains the current level.
        genBlock.Rb.angularDrag = GetDataByIBLvl(_data.Lvl, _heightEventTable.DataList).AngularDrag;
        genBlock.Rb.drag = GetDataByIBLvl(_data.Lvl, _heightEventTable.DataList).LinearDrag;

        return genBlock;
    }
    /// <summary>
    ///     Regenerate a block from save data.
    /// </summary>
    /// <param name="record">One line of player save data.</param>
    /// <param name="ea">Event aggregator provided from the master controller.</param>
    /// <returns>Instantiated GameObject with attached Block Component.</returns>
    private async Task<GameObject> GenerateBlock(InfiniteBuildingData.BlockRecord record, IEventAggregator ea)
    {
        var prefab = await GetBlockPrefab(record.PrefabID);
        GameObject genObj = Instantiate(
            prefab,
            new Vector3(record.Pos.x, record.Pos.y, _cfg.blockDepth),
            Quaternion.identity,
            transform);
        // Rebuilt blocks start kinematic and at rest so they do not fall before the filter below
        // decides their state.
        genObj.GetComponent<Rigidbody2D>().isKinematic = true;
        genObj.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        genObj.GetComponent<Block>().Idx = record.ID;
        genObj.GetComponent<Block>().EventAggregator = ea;

        return genObj;
    }
    /// <summary>
    ///     Load a block prefab from Addressables.
    /// </summary>
    /// <param name="id">Block Prefab ID.</param>
    /// <returns>Referenced prefab for instantiation.</returns>
    private async Task<GameObject> GetBlockPrefab(string id)
    {
        if (_blockPrefabs.TryGetValue(id, out var cachedPrefab))
        {
            return cachedPrefab;
        }
        else
        {
            // The handle is kept so OnDestroy can release it; the prefab is cached by path so
            // later requests skip loading.
            _prefabOps.Add(Addressables.LoadAssetAsync<object>(id));
            var handle = _prefabOps[^1];
            GameObject prefab = (GameObject)await handle.Task;
            _blockPrefabs.Add(id, prefab);
            return prefab;
        }
    }
    /// <summary>
    ///     Calculate excellent score of a coming block for UI display.
    /// </summary>
    /// <returns>Excellent score addition.</returns>
    public int GetExcellentScore()
    {
        int typePoint = _blocksTable[CurrentBlock.Idx].FallPoint;
        // The stack bonus comes from the top block already placed, and is 0 when the tower is
        // empty.
        int precisePoint = _blocks?.Count > 0 ? _blocksTable[_blocks[^1].Idx].StackPoint : 0;
        return typePoint + precisePoint;
    }
    /// <summary>
    ///     Snap X position of the coming block.
    /// </summary>
    /// <returns>If there is a valid block top to snap to.</returns>
    public bool TrySnap()
    {
        // With no tower, the block snaps to the focus column instead of to the top block.
        if (_blocks == null || _blocks.Count <= 0)
        {
            // Beyond the threshold no snap happens and the block keeps its x position.
            if (Mathf.Abs(CurrentBlock.Rb.position.x - _focus.position.x) > _cfg.snapThresh) return false;
            CurrentBlock.Rb.MovePosition(new Vector2(_focus.position.x, CurrentBlock.Rb.position.y));
            return true;
        }
        else
        {
            if (Mathf.Abs(CurrentBlock.Rb.position.x - _blocks[^1].Rb.position.x) > _cfg.snapThresh) return false;
            CurrentBlock.Rb.MovePosition(new Vector2(_blocks[^1].Rb.position.x, CurrentBlock.Rb.position.y));
            return true;
        }
    }
    /// <summary>
    ///     Align all the blocks based on save data. (Used on Retry)
    /// </summary>
    /// <param name="ea">Event aggregator provided from the master controller.</param>
    public async void AlignBlocks(IEventAggregator ea)
    {
        // Destroy existing blocks
        for (int i = _blocks.Count - 1; i >= 0; i--)
        {
            Block block = _blocks[i];
            if (block != null) Destroy(block.gameObject);
        }
        
        _blocks.Clear();
        _blocks.AddRange(new Block[_data.Record.Count]);
        // Generate from data
        Vector3 pivot = _focus.position;
        // Records are walked from last to first, each one stacked under the previous one by its
        // height, starting at the focus.
        for (int i = _data.Record.Count - 1; i >= 0; i--)
        {
            var record = _data.Record[i];
            Block block = Instantiate(
                await GetBlockPrefab(record.PrefabID),
                pivot + record.Height*Vector3.down,
                Quaternion.identity,
                transform).GetComponent<Block>();
            pivot += record.Height * Vector3.down;
            // Writes by index, so _blocks must already hold at least as many entries as there are
            // records.
            _blocks[i] = block;
            block.Rb.isKinematic = true;
            block.Rb.velocity = Vector2.zero;
            block.Idx = record.ID;
            block.EventAggregator = ea;
        }

        // Filter unwanted blocks
        for (int i = _blocks.Count - 1; i >= 0; i--)
        {
            Block block = _blocks[i];
            if (block.WorldHeight < _focus.position.y + _cfg.blockDestroyOffset)
            {
                _blocks.RemoveAt(i);
                Destroy(block.gameObject);
            }
            else if (block.WorldHeight < _focus.position.y + _cfg.blockRestingOffset)
            {
                block.Rb.isKinematic = true;
                block.State = BlockState.Locked;
            }
            else
            {
                block.Rb.isKinematic = false;
                block.State = BlockState.Resting;
            }
        }
    }
    #endregion

    #region Update methods

    /// <summary>
    ///     Callback for when the first block rests.
    /// </summary>
    public void BlockFallFixedUpdate()
    {
        float rot = CurrentBlock.Rb.rotation;
        // The timer starts at 1000 and is reset to infinity, so failure by timeout happens only
        // after StartDestroyCountDown sets a finite delay.
        _blockDestructionTimer -= Time.fixedDeltaTime;
        if (_blockDestructionTimer < 0f)
        {
            _eventAggregator.Publish(new EventInfiniteBuildingFail());
            return;
        }
        // Nothing is judged until the block reports it may be frozen and is still.
        if (!CurrentBlock.Freezable || !CurrentBlock.IsCurrentBlockStill) return;

        // Success if the rotation is within the threshold of 0 or of ±180 degrees, so a block
        // landing upside down also counts.
        if ((rot <= _cfg.blockDestroyThreshAngle && rot > -_cfg.blockDestroyThreshAngle)
            || (rot >= (180 - _cfg.blockDestroyThreshAngle) && rot <= 180 || rot >= -180 && rot <= (-180 + _cfg.blockDestroyThreshAngle)))
        {
            _eventAggregator.Publish(new EventInfiniteBuildingSucceed());
        }
        else
        {
            _eventAggregator.Publish(new EventInfiniteBuildingFail());
        }
    }
    /// <summary>
    ///     Start Countdown for when Player Controlled block rests. (Used Together With BlockFallFixedUpdate())
    /// </summary>
    public void StartDestroyCountDown()
    {
        _blockDestructionTimer = _cfg.blockDestroyDelay;
    }
    /// <summary>
    ///     Reset countdown for next time.
    /// </summary>
    public void ResetDestroyCountDown()
    {
        _blockDestructionTimer = Mathf.Infinity;
    }
    /// <summary>
    ///     Adds current block to block list for future use upon fall.
    /// </summary>
    public void AddCurrentBlock()
    {
        _blocks.Add(CurrentBlock);
    }
    /// <summary>
    ///     Called when Retry occurs.
    /// </summary>
    private void CurrentBlockFail()
    {
        Debug.Log("Build failure.");
    }
    /// <summary>
    ///     Lock or clear blocks based on current level height.
    /// </summary>
    /// <param name="isFilterOnly">If set to true, don't lock current blocks.</param>
    public void LockOrClearBlocks(bool isFilterOnly = false)
    {
        // Walks backwards so RemoveAt does not shift entries that have not been visited yet.
        for (int i = _blocks.Count - 1; i >= 0; i--)
        {
            Block block = _blocks[i];
            if (block.WorldHeight < _cfg.blockDestroyOffset + _focus.position.y)
            {
                _blocks.RemoveAt(i);
                Destroy(block.gameObject);
            }
            else if (block.WorldHeight < _cfg.blockRestingOffset + _focus.position.y)
            {
                // Blocks in the lock band are set upright and stopped before turning kinematic so
                // they freeze level.
                block.Rb.velocity = Vector2.zero;
                block.Rb.rotation = 0f;
                block.Rb.angularVelocity = 0f;
                block.Rb.isKinematic = true;
            }
            else if (!isFilterOnly)
            {
                block.Rb.isKinematic = false;
            }
        }
    }
    /// <summary>
    ///     Rebuild all blocks including currently active ones.
    /// </summary>
    public async Task RebuildAllBlocks()
    {
        if (CurrentBlock != null) Destroy(CurrentBlock.gameObject);
        await RebuildBlocks(false);
    }
    /// <summary>
    ///     Rebuild all blocks based on data. (Used on Retry)
    /// </summary>
    /// <param name="doesLockAll">Lock all blocks even resting ones. (For expand / retry).</param>
    public async Task RebuildBlocks(bool doesLockAll = false)
    {
        // Destroy existing blocks
        for (int i = _blocks.Count - 1; i >= 0; i--)
        {
            Block block = _blocks[i];
            _blocks.RemoveAt(i);
            if (block != null) Destroy(block.gameObject);
        }
        // Focus drops to 0 and then rises to the highest rebuilt block, so it ends at the tower
        // top.
        _focus.position = new Vector3(_focus.position.x, 0f, _focus.position.z);
        
        // Generate from data
        foreach (var record in _data.Record)
        {
            var blockMono = (await GenerateBlock(record, _eventAggregator)).GetComponent<Block>();
            blockMono.InitRecordBlock(_cfg);
            blockMono.LitBlock();
            _blocks.Add(blockMono);
            if (_focus.position.y < blockMono.WorldHeight)
                _focus.position = new Vector3(_focus.position.x, blockMono.WorldHeight, _focus.position.z);
        }

        // Filter unwanted blocks
        for (int i = _blocks.Count - 1; i >= 0; i--)
        {
            Block block = _blocks[i];
            if (block.WorldHeight < _focus.position.y + _cfg.blockDestroyOffset)
            {
                _blocks.RemoveAt(i);
                Destroy(block.gameObject);
            }
            else if (block.WorldHeight < _focus.position.y + _cfg.blockRestingOffset | doesLockAll)
            {
                block.Rb.isKinematic = true;
                block.State = BlockState.Locked;
            }
            else
            {
                block.Rb.isKinematic = false;
                block.State = BlockState.Resting;
            }
        }
    }

    private cfg.ConstructionHeightEvent GetDataByIBLvl(int lvl, List<cfg.ConstructionHeightEvent> dataList)
    {
        // Bands are assumed sorted by Height; entry i holds from its Height up to the next entry's
        // Height, and the last entry holds every higher level.
        for (int i = 0; i < dataList.Count - 1; i++)
        {
            if (lvl < dataList[i+1].Height) return dataList[i];
        }
        return dataList[^1];
    }

    #endregion
}
