/*
 * Instantiates the sand-dig scene prefab through Addressables, awaits its Init child's
 * DiggingGameInit.OnStart, then starts the base act while the event panel appears in the
 * background after a half-second delay, followed by an EndTransition event. StopAsync releases the
 * instance, destroys the panel and waits a frame.
 */
using System;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using asap.core;
using cfg;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using GameCore;
using Script.RuntimeScript;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceProviders;
using UnityEngine.SceneManagement;

namespace game
{
    public class SandDigAct : AGameAct
    {
        private GameObject _buildingObj;

        public override async Task<bool> StartAsync()
        {
            var prefab = await Addressables.InstantiateAsync("SandDigScene").Task;
            _buildingObj = prefab;
            // The prefab must contain a child named Init carrying DiggingGameInit for the start to
            // continue.
            await _buildingObj.transform.Find("Init").GetComponent<DiggingGameInit>().OnStart();
            // GetUI is not awaited, so the base start runs before the panel is shown.
            GetUI();
            return await base.StartAsync();
        }

        private async void GetUI()
        {
            await Task.Delay(500);
            await GameCore.UIManager.Instance.ShowUI(UITypes.EventSandDigPanel);
            GContext.Publish(new EndTransition());
        }

        public override async Task StopAsync()
        {
            if (_buildingObj != null)
            {
                // ReleaseInstance pairs with InstantiateAsync; the null check skips release when
                // no instance was stored.
                Addressables.ReleaseInstance(_buildingObj);
            }

            UIManager.Instance.DestroyUI(UITypes.EventSandDigPanel);
            await Awaiters.NextFrame;
        }

        protected override void OnDestroy()
        {
            _buildingObj = null;
        }
    }
}
