using System.Collections.Generic;
using UnityEngine;

namespace game
{
    /// <summary>
    /// 小游戏集合
    /// </summary>
    public class WashingGameCollection : MonoBehaviour
    {
        /// <summary>
        /// Games of one step's prefab, assigned in the inspector.
        /// </summary>
        public List<WashingGameBase> GameList = new List<WashingGameBase>();
    }
}
