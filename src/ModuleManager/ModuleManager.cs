/*
 * Holds a set of IModel modules, drives them through per-frame updates, a two-pass server data
 * import and disposal, and lets callers look one up by ModuleIdEnum. Registered modules sit in two
 * collections: an ordered list that every pass walks, and a map keyed by ModuleId for lookup.
 */
using System;
using System.Collections.Generic;
using ModuleModel;

namespace ModuleManager
{
    public class ModuleManager : IManager
    {
        private Dictionary<int, IModel> _allModules = new Dictionary<int, IModel>();
        private List<IModel> _updateModules = new List<IModel>();

        public ModuleManager()
        {
            RegisterAllManager();
            RegisterAllModel();
        }

        public void DoFrameUpdate(int time, int delta)
        {
            foreach (var model in _updateModules)
            {
                model.DoFrameUpdate(time, delta);
            }
        }

        /// <summary>
        /// This is async void, so callers cannot await it. Every module gets InitServerData before
        /// the await, so AfterServerDataAnalysis runs in a later pass with all modules' data
        /// already imported.
        /// </summary>
        public async void ImportFromServer(Dictionary<string, string> userDatas)
        {
            foreach (var model in _updateModules)
            {
                model.InitServerData(userDatas);
            }

            await Awaiters.NextFrame;

            foreach (var model in _updateModules)
            {
                model.AfterServerDataAnalysis();
            }
        }

        private void RegisterMoudle(IModel module)
        {
            module.Init();
            _updateModules.Add(module);
            // A second module with the same ModuleId is still initialised and updated, but lookup
            // keeps returning the first one.
            if (!_allModules.TryGetValue(module.ModuleId, out var model))
            {
                _allModules.Add(module.ModuleId, module);
            }
        }

        public IModel FindModule(ModuleIdEnum moduleId)
        {
            IModel result = null;
            // An id that was never registered leaves result null, so the caller gets null.
            _allModules.TryGetValue((int)moduleId, out result);
            return result;
        }

        public void DisposeData()
        {
            foreach (var model in _updateModules)
            { 
                model.Dispose(); 
            }
        }

        public void RegisterAllManager()
        {

        }

        public void RegisterAllModel()
        {
           
        }
    }
}
