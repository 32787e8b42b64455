/*
 * Names long-lived worker threads; the only member is thread1, with value 0.
 */
using UnityEngine;

namespace HotUpdate.Thread
{
    public enum ForeverThread
    {
        thread1 = 0
    }
}
