/*
 * Game act that sets up and tears down mini-game scenes according to the stage data registered in
 * the container. StartAsync opens the panel for the stage type and id; for id 12 it also spawns a
 * bomb prefab through Addressables and listens for target changes. StopAsync undoes what
 * StartAsync created for the same stored type and id. The spawned object's name holds its prefab
 * key, which ChangeSmallGameTargetEvent compares to avoid reloading the same prefab.
 */
using System;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using asap.core;
using cfg;
using GameCore;
using UniRx;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using Random = UnityEngine.Random;

/// <summary>
/// Plain IStageData holding an id, a stage type and the settlement flag.
/// </summary>
public class FishingStageData : IStageData
{
    public int Id { get; set; }
    public StageType Type { get; set; }
    public bool IsRewardSettlement { get; set; }
}

public class SmallGameAct : asap.core.AGameAct
{
    public const string EventPokerLabel = "EventPoker";
    public int gameId;
    private StageType stageType;
    private GameObject cannon;
    private IDisposable disposable;

    public override async Task<bool> StartAsync()
    {
        var stageData = GContext.container.Resolve<IStageData>();
        gameId = stageData.Id;
        stageType = stageData.Type;

        if (stageType == StageType.SmallGame)
        {
            if (gameId == 11)
            {
                GContext.container.Resolve<SmallGameData>().GetBankHeistOpponent(game.EnemyType.Heist);
                await UIManager.Instance.GetUIAsync(UITypes.EventBankHeistPanel);
            }
            else if (gameId == 12)
            {
                OpponentItemData data = GContext.container.Resolve<SmallGameData>().GetBankHeistOpponent(game.EnemyType.Bomb);
                // Subscribed before the prefab loads; StopAsync disposes this subscription.
                disposable = GContext.OnEvent<ChangeSmallGameTargetEvent>()
                        .Subscribe(ChangeSmallGameTargetEvent);

                var bombID = data.BombID;
                var bombPrefab = await GetBombPrefab(bombID);
                cannon = await Addressables.InstantiateAsync(bombPrefab).Task;
                // The instance is named after its prefab key so later target changes can detect an
                // unchanged prefab.
                cannon.name = bombPrefab;
                await UIManager.Instance.GetUIAsync(UITypes.EventIslandBombHeistPanel);
            }
            // Runs for every SmallGame id, after the mode panel is open.
            UIManager.Instance.DestroyUI(UITypes.EventGamePlayPanel);
        }
        else if (stageType == StageType.EventSmallGame)
        {
            await UIManager.Instance.GetUIAsync(UITypes.EventShowDownPanel);
        }

        return await base.StartAsync();
    }
    private async Task<string> GetBombPrefab(int bombID)
    {
        var tables = GContext.container.Resolve<Tables>();
        var curMapItem = tables.TbMapData.GetOrDefault(GContext.container.Resolve<PlayerData>().lastMapId);
        var bombList = curMapItem.BombList;
        
        // An id missing from the current map's BombList is replaced by a random entry of that
        // list.
        if (!bombList.Contains(bombID))
        {
            bombID = bombList[UnityEngine.Random.Range(0, bombList.Count)];
        }
        
        var loadresourceService = GContext.container.Resolve<ILoadResourceService>();
        var bombItem = tables.TbConstruction.GetOrDefault(bombID);
        var bombPrefab = bombItem.BombPrefab;
        var resLoaded = await loadresourceService.Load(bombPrefab);
        // If the prefab fails to load, the construction for the CampData id supplies the prefab
        // instead.
        if (!resLoaded)
        {
            bombID = GContext.container.Resolve<CampData>().Id;
            var camp = tables.TbConstruction.DataMap[bombID];
            bombPrefab = camp.BombPrefab;
        }
        
        // The id actually used is written back so the opponent data matches the spawned bomb.
        GContext.container.Resolve<SmallGameData>().opponentData.BombID = bombID;
        return bombPrefab;
    }

    public async void ChangeSmallGameTargetEvent(ChangeSmallGameTargetEvent changeSmallGameTargetEvent)
    {
        await UIManager.Instance.ShowUI(UITypes.CloudTransitionPanel);
        // The swap starts only after the cloud transition is shown and 500 ms pass. Either way, ts
        // receives whether the object was replaced, and EndTransition is published.
        await Task.Delay(500);
        
        var bombID = changeSmallGameTargetEvent.opponentItemData.BombID;
        var bombPrefab = await GetBombPrefab(bombID);
        // Same prefab key: nothing is reloaded, and ts gets false.
        if (cannon.name == bombPrefab)
        {
            changeSmallGameTargetEvent.ts.SetResult(false);
            GContext.Publish(new EndTransition());
            return;
        }
        
        // The old instance is released from Addressables and destroyed before the new one is
        // created.
        Addressables.ReleaseInstance(cannon);
        GameObject.DestroyImmediate(cannon);
        cannon = await Addressables.InstantiateAsync(bombPrefab).Task;
        cannon.name = bombPrefab;
        changeSmallGameTargetEvent.ts.SetResult(true);
        GContext.Publish(new EndTransition());
    }

    public override async Task StopAsync()
    {
        // Relies on stageType and gameId stored by StartAsync.
        if (stageType == StageType.SmallGame)
        {
            disposable?.Dispose();
            disposable = null;
            if (gameId == 11)
            {
                UIManager.Instance.DestroyUI(UITypes.EventBankHeistPanel);
            }
            else if (gameId == 12)
            {
                UIManager.Instance.DestroyUI(UITypes.EventIslandBombHeistPanel);
                Addressables.ReleaseInstance(cannon);
                GameObject.DestroyImmediate(cannon);
            }
        }
        else if (stageType == StageType.EventSmallGame)
        {
            UIManager.Instance.DestroyUI(UITypes.EventShowDownPanel);
        }
        await Awaiters.NextFrame;
    }

    /// <summary>
    /// Empty override, so the base OnDestroy does not run.
    /// </summary>
    protected override void OnDestroy()
    {
    }
}
