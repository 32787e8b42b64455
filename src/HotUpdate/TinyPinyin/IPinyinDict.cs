/*
 * Dictionary contract: the pinyin for a word, and the list of words it holds.
 */
using System.Collections.Generic;


namespace HotUpdate.TinyPinyin
{
    public interface IPinyinDict
    {
        string[] ToPinyin(string word);
        List<string> Words();
    }
}
