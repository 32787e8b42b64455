/*
 * Starts a repeating 30-unit timer on a Connected event, which sends a tick request through
 * ConnRequester. It also registers ConnResponser with the socket module. isTimer stops repeated
 * connect events from adding a second loop, and Clear stops the loop so the next connection starts
 * it again.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.Play;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class Ticker : Singleton<Ticker>
    {
        private bool isTimer;

        public override void Initialize()
        {
            if (inited)
                return;

            base.Initialize();
            Singleton<EventModule>.Ins.WatchEvent(SocketEvent.Connected, OnConnnected);
            Singleton<HotUpdate.Socket.SocketModule>.Ins.AddResponser<ConnResponser>();
        }

        public void Clear()
        {
            if (!isTimer)
                return;

            isTimer = false;
            Timer.Clear(OnTimer);
        }

        private void OnConnnected()
        {
            if (isTimer)
                return;

            isTimer = true;
            Timer.Loop(30, OnTimer);
        }

        private void OnTimer()
        {
            BaseRequester<ConnRequester>.Ins.Tick();
        }
    }
}
