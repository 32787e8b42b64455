/*
 * Base singleton for game systems gated by a system id. InitSystem registers the system at once if
 * it is already open; otherwise it waits for System_Function_Open carrying that id. Table loads
 * started through LoadDB and LoadGroupDB are counted, and FinishDBLoaded runs once as many
 * callbacks have arrived as loads were started. Clean unregisters and resets the counters and
 * flags.
 */
using HotUpdate;
using HotUpdate.Event;
using HotUpdate.Play;
using UnityEngine;

public class SystemSingleton<T> : ManagedSingleton<T> where T : class, new()
{
    protected int systemId;
    protected bool systemOpened;
    protected bool dbLoaded;
    private float time;

    private int loadedCount;
    private int totalCount;

    protected virtual void InitSystem()
    {
        // If the system is not yet open, it initializes in the closed state, so its entry is set
        // up as not open until the event arrives.
        if (SystemOpener.Ins.IsOpened(systemId, false))
        {
            OnInitSystem();
        }
        else
        {
            EventModule.Ins.WatchEvent(EventId.System_Function_Open, OnSystemFunctionOpen);
            OnInitialize();
        }
    }

    protected virtual void OnInitSystem()
    {
        systemOpened = true;
        OnRegister();
    }

    public override void OnInitialize()
    {
        base.OnInitialize();
        // A systemId of 0 or below skips the entry setup, and Module_Initialized is raised with
        // the id either way.
        if (systemId > 0)
        {
            if (systemOpened)
            {
                SystemOpener.Ins.OpenSystemEnter(systemId);
            }
            else
            {
                SystemOpener.Ins.InitSystemEnter(systemId);
            }
        }
        EventModule.Ins.TriggerEvent(EventId.Module_Initialized, null, systemId, false);
    }

    public override void Clean()
    {
        base.Clean();
        OnUnRegister();
        loadedCount = 0;
        totalCount = 0;
        systemOpened = false;
        dbLoaded = false;
    }

    protected virtual void RemoveEventOnSystemFunctionOpen()
    {
        // After opening, the handler has already been removed by OnSystemFunctionOpen or was never
        // added, so removal is needed only while the system is closed.
        if (!systemOpened)
        {
            EventModule.Ins.RemoveEvent(EventId.System_Function_Open, OnSystemFunctionOpen);
        }
    }

    protected virtual void RemoveEventOnDailyResetSystem()
    {
        if (systemOpened)
        {
            EventModule.Ins.RemoveEvent(EventId.DailyReset_System, OnDailyResetSystem);
        }
    }

    protected void RemoveEventOnWeeklyResetSystem()
    {
        if (systemOpened)
        {
            EventModule.Ins.RemoveEvent(EventId.WeeklyReset_System, OnWeeklyResetSystem);
        }
    }

    // A table loaded without saying so is parsed whole, as its module's DB.GetAll needs
    // (SkillInfoDB, ArenaDB, TrainDB, HireCellDB, DailySignDB, TeamMountainDB).
    protected void LoadDB<T0>(string path, bool analyseAtUse = false, int size = 10) where T0 : IDB, new()
    {
        // Counted before the async load starts, so the total includes this load when its callback
        // arrives.
        totalCount++;
        DB.LoadDBAsync<T0, DefaultDBS<T0>>(path, analyseAtUse, size, OnDBLoaded);
    }

    protected void LoadGroupDB<T0, T1>(string path, bool analyseAtUse = false, int size = 10) where T0 : IDB, new() where T1 : T0, new()
    {
        totalCount++;
        DB.LoadGroupDBAsync<T0, T1, DefaultDBS<T1>>(path, analyseAtUse, size, OnDBLoaded);
    }

    void OnDBLoaded(bool success)
    {
        // Failures count the same as successes. For example, with two loads, the second callback
        // triggers FinishDBLoaded whether it succeeded or not.
        loadedCount++;
        if (loadedCount >= totalCount)
        {
            FinishDBLoaded();
        }
    }

    protected virtual void LoadDB()
    {
        time = Time.realtimeSinceStartup;
    }

    protected virtual void FinishDBLoaded()
    {
        dbLoaded = true;
    }

    protected virtual void OnSystemFunctionOpen(object data)
    {
        // Open events for other systems are ignored. A match unsubscribes first and then
        // registers.
        if ((int)data == systemId)
        {
            EventModule.Ins.RemoveEvent(EventId.System_Function_Open, OnSystemFunctionOpen);
            OnInitSystem();
        }
    }

    protected virtual void OnRegister()
    {
    }

    protected virtual void OnUnRegister()
    {
    }

    protected virtual void OnDailyResetSystem() { }

    protected virtual void OnWeeklyResetSystem() { }
}
