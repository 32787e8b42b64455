/*
 * Declares a title bar item type that adds nothing to FriendAddItem.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace game
{
    public class FriendInvitedItemTitleBar : FriendAddItem
    {

    }
}
