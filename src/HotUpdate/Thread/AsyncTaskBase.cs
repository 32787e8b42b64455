/*
 * Base for work run on a dedicated thread. ThreadModule.CreateTask calls Regist and starts the
 * thread on Execute, which runs Run and, in a finally block, reports its number to
 * ThreadModule.Remove. ThreadModule later calls Close from its update, passing MainThreadCallBack
 * whether Run finished without throwing.
 */
using System.Threading;

namespace HotUpdate.Thread
{
    public abstract class AsyncTaskBase
    {
        protected readonly ThreadModule threadModule;
        private System.Threading.Thread thread;
        private uint num;
        private bool isSuc = false;

        public AsyncTaskBase(ThreadModule threadModule)
        {
            this.threadModule = threadModule;
        }

        public void Regist(uint num, System.Threading.Thread thread)
        {
            this.thread = thread;
            this.num = num;
        }

        public void Execute(object param = null)
        {
            // isSuc stays false if Run throws; the exception still leaves the thread after finally
            // has queued the removal.
            isSuc = false;
            try
            {
                Run();
                isSuc = true;
            }
            finally
            {
                threadModule.Remove((int)num);
            }
        }

        public void Stop()
        {
            // Requires Regist first, since thread is only set there.
            if (thread.IsAlive)
            {
                thread.Abort();
            }
        }

        public abstract void Run();

        protected abstract void MainThreadCallBack(bool isSuc);

        public void Close()
        {
            MainThreadCallBack(isSuc);
        }
    }
}
