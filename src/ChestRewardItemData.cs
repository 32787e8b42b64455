/*
 * Per-row state that ClubChestPopupPanel builds and ChestRewardItem reads to draw one grade.
 */
using cfg;

public class ChestRewardItemData
{
    public Account account;
    public int nextIndex;
    public float fillAmount;
    public bool next;
    public bool bar = true;
}
