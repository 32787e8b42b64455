/*
 * Data holders: a named Addressables load handle, and an event reporting download progress, total
 * size and outcome.
 */
using UnityEngine.ResourceManagement.AsyncOperations;

public class LoadResourceData
{
    public string name;
    public AsyncOperationHandle downloadOp;
}

public class LoadProgressEvent
{
    public string name;
    public float progress;
    public float totalDownloadSize;

    public bool isSucceeded;
    public bool isFailed;
}
