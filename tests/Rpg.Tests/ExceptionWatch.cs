using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Rpg.Tests
{
    /// <summary>
    /// Keeps the exceptions logged while a test runs: thrown, or caught and logged by the view that ran the code.
    /// </summary>
    public abstract class ExceptionWatch : IDisposable
    {
        protected readonly List<string> errors = new List<string>();

        protected ExceptionWatch() => Application.logMessageReceived += OnLog;

        public void Dispose() => Application.logMessageReceived -= OnLog;

        private void OnLog(string condition, string stack, LogType type)
        {
            if (IsException(condition, type))
                errors.Add(condition + stack);
        }

        /// <summary>A log of an exception: thrown, or caught and logged as an error.</summary>
        internal static bool IsException(string condition, LogType type) => type == LogType.Exception || type == LogType.Error && condition.Contains("Exception");

        /// <summary>No exception logged so far.</summary>
        protected void NoExceptions() => Assert.True(errors.Count == 0, string.Join("\n", errors));
    }
}
