using System.Collections.Generic;
using System.Linq;
using cfg;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Fishing.Tests
{
    public class TableTests
    {
        private const string TextRows = @"[
 {""key"":""hello"",""origin_text"":""你好"",""text_zh"":"""",""text_en"":""Hello"",""text_de"":"""",""text_fr"":""Bonjour"",""text_es"":"""",""text_id"":"""",""text_th"":""""}
]";

        /// <summary>
        /// Tables.Init loads every table from its asset under Assets/ (one asset a table, by the
        /// table's name), reporting progress up to 1; a table gives its rows by key, and a text row
        /// gives the asked language, Chinese falling back to the original text and any other
        /// language to English.
        /// </summary>
        [Fact]
        public void TablesLoadFromAssetsAndGiveRowsByKey()
        {
            var progress = new List<float>();
            var tables = Session.Run(() => Tables.Init(p => progress.Add(p)));
            Assert.Equal(1f, progress.Last());
            Assert.Equal(progress.OrderBy(p => p), progress);
            Assert.Equal("en", tables.TbGlobalConfig.LanguageSetting);
            Assert.Contains("en", tables.TbGlobalConfig.LanguageList);

            var withText = new Tables(key => SimpleJSON.JSON.Parse(key == "tbtext" ? TextRows : Assets.Load<TextAsset>(key).text));
            var hello = withText.TbText.Get("hello");
            Assert.Equal("Bonjour", hello.GetText("fr"));
            Assert.Equal("你好", hello.GetText("zh"));
            Assert.Equal("Hello", hello.GetText("de"));
            Assert.Null(withText.TbText.GetOrDefault("goodbye"));
        }
    }
}
