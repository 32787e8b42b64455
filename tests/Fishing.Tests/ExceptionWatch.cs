using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Fishing.Tests
{
    /// <summary>Keeps the exceptions logged while a test runs; the test fails on one when it ends.</summary>
    public abstract class ExceptionWatch : IDisposable
    {
        private readonly List<string> exceptions = new List<string>();

        protected ExceptionWatch() => Application.logMessageReceived += OnLog;

        private void OnLog(string condition, string stack, LogType type)
        {
            if (type == LogType.Exception)
                exceptions.Add(condition + "\n" + stack);
        }

        /// <summary>No exception was logged while the test ran.</summary>
        public void Dispose()
        {
            Application.logMessageReceived -= OnLog;
            Assert.Empty(exceptions);
        }
    }
}
