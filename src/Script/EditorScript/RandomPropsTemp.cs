/*
 * Declares an edit-mode MonoBehaviour, RandomPropsTemp, and a plain class, PropTemp, both with no
 * members.
 */
using UnityEngine;

namespace Script.EditorScript
{
    /// <summary>
    /// 暂弃用
    /// </summary>
    [ExecuteInEditMode]
    public class RandomPropsTemp: MonoBehaviour
    {
      
    }

    public class PropTemp
    { 
    }
}
