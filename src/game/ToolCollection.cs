/*
 * Holds an inspector-assigned list of tools and has no behaviour of its own.
 */
using System.Collections.Generic;
using UnityEngine;

namespace game
{
    /// <summary>
    /// 工具集
    /// </summary>
    public class ToolCollection : MonoBehaviour
    {
        public List<OperatingToolsBase> Tools = new List<OperatingToolsBase>();
    }
}
