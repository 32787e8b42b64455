using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The bar under a fishing box that lists what the box can give: one RewardItemInfo a possible
/// reward (FishingBoxDataProvier.GetRewardsInfo fills them).
/// </summary>
public class FishingBoxInfoBar : MonoBehaviour
{
    /// <summary>One reward slot: its root, icon, name and amount (with its chance).</summary>
    public class RewardItemInfo
    {
        public Transform Tran;
        public Image Img;
        public TMP_Text TextName;
        public TMP_Text TextCount;

        public RewardItemInfo(Transform tran, Image img, TMP_Text textName, TMP_Text textCount)
        {
            Tran = tran;
            Img = img;
            TextName = textName;
            TextCount = textCount;
        }

        public void Reset(string name, string count)
        {
            if (TextName != null)
                TextName.text = name;
            if (TextCount != null)
                TextCount.text = count;
        }
    }
}
