/*
 * Registers the meditation system under id 90 and loads its five data tables. Once they are loaded
 * it adds the socket responder, then initialises MeditationData and the requester. The GameStatus
 * setter turns state changes into server requests.
 */
using AOT;
using HotUpdate.Socket;
using UnityEngine;

namespace HotUpdate.Play
{
    public class MeditationModule:SystemSingleton<MeditationModule>
    {
        private MeditationGameState gameStatus;
        private bool winStarted = false;

        public MeditationGameState GameStatus
        {
            get => gameStatus;
            // Conditions compare the new value with the old field, so gameStatus is assigned last.
            // GameOver sends EndGame; leaving Pause for Playing sends an unpause; entering Playing
            // from Wait or GameOver sends StartGame; entering Pause from any other state sends a
            // pause.
            set 
            {
                if (value == MeditationGameState.GameOver)
                {
                    BaseRequester<MeditationRequester>.Ins.EndGame();
                }
                else if (value == MeditationGameState.Playing && gameStatus == MeditationGameState.Pause)
                {
                    BaseRequester<MeditationRequester>.Ins.PauseGame(false);
                }
                if (gameStatus == MeditationGameState.Wait || gameStatus == MeditationGameState.GameOver)
                {
                    if (value == MeditationGameState.Playing)
                    {
                        BaseRequester<MeditationRequester>.Ins.StartGame();
                    }
                }
                else if (value == MeditationGameState.Pause && gameStatus != MeditationGameState.Wait)
                {
                    BaseRequester<MeditationRequester>.Ins.PauseGame(true);
                }
                gameStatus = value;
            }
        }

        public override void Initialize()
        {
            base.Initialize();
            systemId = 90;
            InitSystem();
        }

        public override void Clean()
        {
            RemoveEventOnSystemFunctionOpen();
            base.Clean();
        }

        protected override void LoadDB()
        {
            LoadDB<MeditationDB>("Db/meditation.bytes", true);
            LoadDB<MeditationLayoutDB>("Db/meditationLayout.bytes");
            LoadDB<MeditationScorePrizeDB>("Db/meditationScorePrize.bytes");
            LoadDB<MeditationStagePrizeDB>("Db/meditationStagePrize.bytes");
            LoadDB<MeditationPropsDB>("Db/meditationProps.bytes");
        }

        protected override void FinishDBLoaded()
        {
            Singleton<SocketModule>.Ins.AddResponser<MeditationResponser>();
            // MeditationData.Initialize reads the tables through DB, so it runs here after
            // loading; the requester's Initialize then asks the server for meditation info.
            ManagedSingleton<MeditationData>.Ins.Initialize();
            BaseRequester<MeditationRequester>.Ins.Initialize();
        }
        
        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            LoadDB();
        }


    }
}
