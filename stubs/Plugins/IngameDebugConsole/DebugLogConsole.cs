// Stand-in for In-game Debug Console (yasirkula's on-screen log and command console): keeps the registered commands; there is no on-screen console to type them into.
using System;
using System.Collections.Generic;

namespace IngameDebugConsole
{
    public static class DebugLogConsole
    {
        private struct Command
        {
            public string Description;
            public Delegate Method;
        }

        private static readonly Dictionary<string, Command> s_Commands = new Dictionary<string, Command>();

        public static void AddCommand(string command, string description, Action method)
        {
            Add(command, description, method);
        }

        public static void AddCommand<T1>(string command, string description, Action<T1> method)
        {
            Add(command, description, method);
        }

        public static void AddCommand<T1, T2>(string command, string description, Action<T1, T2> method)
        {
            Add(command, description, method);
        }

        public static void AddCommand<TResult>(string command, string description, Func<TResult> method)
        {
            Add(command, description, method);
        }

        public static void AddCommand<T1, TResult>(string command, string description, Func<T1, TResult> method)
        {
            Add(command, description, method);
        }

        private static void Add(string command, string description, Delegate method)
        {
            if (string.IsNullOrEmpty(command) || method == null)
                return;
            // Here a repeated name replaces the earlier command whatever its parameters, and an
            // empty name is dropped silently. The real console keeps overloads that have different
            // parameter counts and logs an error for an empty name.
            s_Commands[command] = new Command { Description = description, Method = method };
        }
    }
}
