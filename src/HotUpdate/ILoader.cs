/*
 * Contract for a loading step with a type, progress, a loaded flag and a completion callback,
 * driven by Start, Update, End and ModuleFinished.
 */
using System;

namespace HotUpdate
{
    public interface ILoader
    {
        LoaderType Type { get; set; }

        float Progress { get; }

        bool Loaded { get; set; }

        Action LoadedCallback { get; set; }

        void Start();

        void End(int scale);

        bool Update();

        void ModuleFinished();
    }
}
