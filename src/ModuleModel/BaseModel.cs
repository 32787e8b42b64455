/*
 * Base for modules: the frame update, post-analysis and dispose hooks do nothing by default, while
 * each subclass must supply Init, InitServerData and InitConfig; ModuleId is the manager's lookup
 * key.
 */
using System.Collections.Generic;

namespace ModuleModel
{
    public abstract class BaseModel : IModel
    {
        public int ModuleId { get; set; }
        private IModel _modelImplementation;

        
        public  virtual void AfterServerDataAnalysis()
        {
            
        }

        public virtual void DoFrameUpdate(int time, int delta)
        {
        }

       

        public virtual void Dispose()
        {
        }

        public abstract void Init();
        public abstract void InitServerData(Dictionary<string, string> userDatas);
        public abstract void InitConfig();
    }
}
