using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace game
{
    /// <summary>
    /// Header row in the recommended list; adds nothing to FriendAddItem.
    /// </summary>
    public class FriendRecommendedItemTitleBar : FriendAddItem
    {

    }
}
