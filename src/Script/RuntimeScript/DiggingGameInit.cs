/*
 * Connects a scene object to the DiggingGameManager resolved from GContext.container. Awaiting
 * OnStart hands the serialized camera, containers and prop display point to InitGame. After that,
 * Update forwards every frame, and OnDestroy calls Destroy.
 */
using System;
using System.Threading.Tasks;
using asap.core;
using Cinemachine;
using UnityEngine;


namespace Script.RuntimeScript
{
    public class DiggingGameInit : MonoBehaviour
    {

        [SerializeField] public GameObject BroadContainer;
        [SerializeField] public GameObject GridContianer;
        [SerializeField] public GameObject GridPropContianer;
        [SerializeField] public GameObject PropContainer;
        [SerializeField] public Texture2D CursorImg;
        [SerializeField] public CinemachineVirtualCamera CameraVir;
        [SerializeField] public GameObject ShowPropPositon;
        private bool isStart = false;
      
        public async Task OnStart()
        {
            // Set before the await, so frames that arrive while InitGame is still running already
            // reach the manager's Update.
            isStart = true;
            await GContext.container.Resolve<DiggingGameManager>().InitGame(this,CameraVir,BroadContainer,GridContianer,GridPropContianer,PropContainer, ShowPropPositon);
        }

        public void Update()
        {
            if(isStart) GContext.container.Resolve<DiggingGameManager>().Update();
        }
        public void OnDestroy()
        {
            // Not gated by isStart, so Destroy is called even when OnStart never ran.
            GContext.container.Resolve<DiggingGameManager>().Destroy();
        }



    }

   
 }
