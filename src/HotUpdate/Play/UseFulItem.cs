/*
 * Holds one chat phrase with its slot number and writes it to local storage.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 聊天常用语：序号和内容（内容按序号存在本地）
    /// </summary>
    public class UseFulItem
    {
        public int index;
        public string str;

        /// <summary>
        /// 把内容按序号存到本地（ChatOtherData.OnLoad 按同一键读回）
        /// </summary>
        public void Save()
        {
            // The key is the prefix plus index, e.g. index 3 gives chat_useful_3; saving again
            // with the same index overwrites the earlier phrase.
            AttrSaveMGR.SetString("chat_useful_" + index, str);
        }
    }
}
