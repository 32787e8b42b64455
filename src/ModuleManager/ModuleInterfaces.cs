/*
 * Defines the manager and model contracts: both take a per-frame time and delta, and models add a
 * module id plus init, server-data, config, post-analysis and disposal steps.
 */
using System.Collections.Generic;

namespace ModuleManager
{
    public interface IManager
    {
        void DoFrameUpdate(int time, int delta);
    }

    public enum ModuleIdEnum
    {
        SandDig = 0,
    }
}

namespace ModuleModel
{
    public interface IModel
    {
        int ModuleId { get; set; }
        void Init();
        void InitServerData(Dictionary<string, string> userDatas);
        void InitConfig();
        void AfterServerDataAnalysis();
        void DoFrameUpdate(int time, int delta);
        void Dispose();
    }
}
