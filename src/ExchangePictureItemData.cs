/*
 * Plain data for one tile: its position index, its picture, and whether it is selected, which
 * starts out false.
 */
using cfg;

public class ExchangePictureItemData
{
    public int index;
    public Picture data;
    public bool isSelect;

    /// <summary>
    /// 初始化
    /// </summary>
    public ExchangePictureItemData(int index, Picture data)
    {
        this.index = index;
        this.data = data;
    }
}
