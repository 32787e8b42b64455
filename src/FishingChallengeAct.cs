/*
 * Spawns the challenge prefab named by the resolved FishingChallengeCenter, shows the challenge
 * panel shortly after, and removes both on stop; _Obj holds the instance between StartAsync and
 * StopAsync.
 */
using System.Threading.Tasks;
using AIHelp;
using GameCore;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;


public class FishingChallengeAct : AGameAct
{
    private GameObject _Obj;
    private FishingChallengeCenter challengeCenter;
    public override async Task<bool> StartAsync()
    {
        challengeCenter =GContext.container.Resolve<FishingChallengeCenter>();
        _Obj = await Addressables.InstantiateAsync(challengeCenter.PrefabName).Task;
        // Not awaited, so StartAsync returns while the panel is still pending, about 400 ms later.
        GetUI();
       
        return await base.StartAsync();
    }

    private async void GetUI()
    {
        await Task.Delay(400);
        await UIManager.Instance.ShowUI(UITypes.EventChallangePanel);
       
    }

    public override async Task StopAsync()
    {
        if (_Obj != null)
        {
            // Release the instance through Addressables before destroying it, so its loaded assets
            // are released too.
            Addressables.Release(_Obj);
            UnityEngine.Object.DestroyImmediate(_Obj);
        }
        UIManager.Instance.DestroyUI(UITypes.EventChallangePanel);
        await Awaiters.NextFrame;
    }
    
    protected override void OnDestroy()
    {
        
    }
}
