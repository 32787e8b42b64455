/*
 * Fills the first two FishAttribute rows with a fish card's weight bonus (row 0) and damage bonus
 * (row 1) from the card table, so at least two rows are required. SetFishAttribute shows the
 * current and next values, or only the capped value at max level. SetRewardShowData shows a
 * supplied starting value against the value for the current level.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using asap.core;
using cfg;
using GameCore;

public class MapFishAttribute : MonoBehaviour
{
    public FishAttribute[] fishAttributes;

    private void Reset()
    {
        // Rows are taken in hierarchy order, which decides which row shows weight and which shows
        // damage.
        fishAttributes = GetComponentsInChildren<FishAttribute>();
    }

    public void SetFishAttribute(FishData data)
    {
        int level = GContext.container.Resolve<PlayerFishData>().GetDataLevel(data.ID);          //当前等级
        FishCard fishCard = GContext.container.Resolve<Tables>().TbFishCard[data.FishCardID];            //图鉴配置
        if (level >= fishCard.MaxLevel)     //满级
        {
            // Hiding text_num_before also hides text_num_after nested under it, so only the max
            // text shows.
            fishAttributes[0].text_num_max.gameObject.SetActive(true);
            fishAttributes[0].text_num_before.gameObject.SetActive(false);
            fishAttributes[0].text_num_max.text = fishCard.WeightMagList[fishCard.MaxLevel - 1].ToPercentageString();

            fishAttributes[1].text_num_max.gameObject.SetActive(true);
            fishAttributes[1].text_num_before.gameObject.SetActive(false);
            fishAttributes[1].text_num_max.text = fishCard.DamageMagList[fishCard.MaxLevel - 1].ToPercentageString();

        }
        else
        {
            fishAttributes[0].text_num_max.gameObject.SetActive(false);
            fishAttributes[0].text_num_before.gameObject.SetActive(true);
            // The entry at level - 1 is the bonus already earned; level 0 has none and shows "0%".
            // E.g. level 2 shows WeightMagList[1] before and WeightMagList[2] after.
            fishAttributes[0].text_num_before.text = level == 0 ? "0%" : fishCard.WeightMagList[level - 1].ToPercentageString();
            fishAttributes[0].text_num_after.text = fishCard.WeightMagList[level].ToPercentageString();

            fishAttributes[1].text_num_max.gameObject.SetActive(false);
            fishAttributes[1].text_num_before.gameObject.SetActive(true);
            fishAttributes[1].text_num_before.text = level == 0 ? "0%" : fishCard.DamageMagList[level - 1].ToPercentageString();
            fishAttributes[1].text_num_after.text = fishCard.DamageMagList[level].ToPercentageString();
        }
    }

    public void SetRewardShowData(FishData data, float startAtrribute1, float startAtrribute2)
    {
        int level = GContext.container.Resolve<PlayerFishData>().GetDataLevel(data.ID);          //当前等级
        FishCard fishCard = GContext.container.Resolve<Tables>().TbFishCard[data.FishCardID];            //图鉴配置
        fishAttributes[0].text_num_before.text = startAtrribute1.ToPercentageString();
        // Indexes level - 1, so the fish must be at least level 1; the after value is the bonus
        // for the level the fish now has.
        fishAttributes[0].text_num_after.text = fishCard.WeightMagList[level - 1].ToPercentageString();

        fishAttributes[1].text_num_before.text = startAtrribute2.ToPercentageString();
        fishAttributes[1].text_num_after.text = fishCard.DamageMagList[level - 1].ToPercentageString();
    }
}
