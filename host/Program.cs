using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;

namespace Host
{
    /// <summary>
    /// Does Unity's part for one program: creates its start object, as the scene would, and runs
    /// the engine stand-in's frame loop for a bounded number of frames.
    /// </summary>
    public static class Program
    {
        public const int DefaultFrames = 300;

        public static int Main(string[] args)
        {
            string which = args.Length > 0 ? args[0] : "";
            int frames = args.Length > 1 && int.TryParse(args[1], out int n) ? n : DefaultFrames;
            if (which != "rpg" && which != "fishing")
            {
                Console.Error.WriteLine("usage: host rpg|fishing [frames]");
                return 2;
            }
            var start = Start(which);
            if (start == null)
                return 1;
            EngineLoop.RunFrames(frames);
            Console.WriteLine($"[host] {which}: created {start.GetType().FullName} and ran {frames} frames");
            return 0;
        }

        /// <summary>
        /// Creates the program's start object: the RPG's scene holds an AOT.Launcher; the fishing
        /// game's holds a game.RootCtx. Returns null, after saying so, while the class is not built.
        /// </summary>
        public static Component Start(string which)
        {
            string assembly = which == "rpg" ? "Rpg" : "Fishing";
            string typeName = which == "rpg" ? "AOT.Launcher" : "game.RootCtx";
            var type = Assembly.Load(assembly).GetType(typeName);
            if (type == null)
            {
                Console.Error.WriteLine($"[host] {which}: the start class {typeName} is not in the {assembly} build yet");
                return null;
            }
            var go = new GameObject(type.Name);
            return go.AddComponent(type);
        }
    }
}
