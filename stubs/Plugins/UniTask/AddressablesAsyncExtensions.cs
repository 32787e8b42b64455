// Stand-in for UniTask: the Addressables extension that lets await take an AsyncOperationHandle<T> itself (its Result when it completes).
using System.Runtime.CompilerServices;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace Cysharp.Threading.Tasks
{
    public static class AddressablesAsyncExtensions
    {
        public static TaskAwaiter<T> GetAwaiter<T>(this AsyncOperationHandle<T> handle) => handle.Task.GetAwaiter();
    }
}
