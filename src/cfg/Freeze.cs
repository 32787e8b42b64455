/*
 * Builds a configuration record of eight fields from a JSON node, checking each field's JSON type
 * and throwing SerializationException at the first mismatch. The base constructor reads its own
 * part of the same node first. The node itself is kept once parsing finishes. A second constructor
 * sets the same eight fields directly with no checks, and Resolve and TranslateText only pass
 * through to the base class.
 */
using SimpleJSON;
using System;
using System.Collections.Generic;
using Bright.Serialization;

namespace cfg
{
    public sealed partial class Freeze :  FishSpSkillLabel 
    {
        /// <summary>
        /// Set only by the JSON constructor after every field has been read; objects made with the
        /// value constructor leave it null.
        /// </summary>
        public SimpleJSON.JSONNode json;
        /// <summary>
        /// Fixed type identifier, returned by GetTypeId.
        /// </summary>
        public const int __ID__ = 2112431799;
        public Freeze(SimpleJSON.JSONNode _json)  : base(_json)
        {
            // IsNumber is checked before the cast, so a missing key or a string value throws
            // instead of quietly becoming a number.
            if (!_json["ClickCount"].IsNumber) { throw new SerializationException(); } ClickCount = (int)_json["ClickCount"]; 
            // Each string field needs a real JSON string; a number or null in the data fails here
            // and is not converted.
            if (!_json["FxScreen"].IsString) { throw new SerializationException(); } FxScreen = (string)_json["FxScreen"]; 
            if (!_json["FxBtn"].IsString) { throw new SerializationException(); } FxBtn = (string)_json["FxBtn"]; 
            if (!_json["FxClick"].IsString) { throw new SerializationException(); } FxClick = (string)_json["FxClick"]; 
            if (!_json["FxBreak"].IsString) { throw new SerializationException(); } FxBreak = (string)_json["FxBreak"]; 
            if (!_json["AudioScreen"].IsString) { throw new SerializationException(); } AudioScreen = (string)_json["AudioScreen"]; 
            if (!_json["AudioClick"].IsString) { throw new SerializationException(); } AudioClick = (string)_json["AudioClick"]; 
            if (!_json["AudioBreak"].IsString) { throw new SerializationException(); } AudioBreak = (string)_json["AudioBreak"]; 
            json = _json;
        }

        /// <summary>
        /// Uses the parameterless base constructor and validates nothing, so null strings are
        /// stored as given.
        /// </summary>
        public Freeze(int ClickCount, string FxScreen, string FxBtn, string FxClick, string FxBreak, string AudioScreen, string AudioClick, string AudioBreak ) : base() 
        {
            this.ClickCount = ClickCount;
            this.FxScreen = FxScreen;
            this.FxBtn = FxBtn;
            this.FxClick = FxClick;
            this.FxBreak = FxBreak;
            this.AudioScreen = AudioScreen;
            this.AudioClick = AudioClick;
            this.AudioBreak = AudioBreak;
        }

        /// <summary>
        /// Static factory that only wraps the JSON constructor, so it has the same exceptions.
        /// </summary>
        public static Freeze DeserializeFreeze(JSONNode _json)
        {
            return new Freeze(_json);
        }

        /// <summary>
        /// 技能次数
        /// </summary>
        public int ClickCount { get; private set; }
        /// <summary>
        /// 全屏特效名称
        /// </summary>
        public string FxScreen { get; private set; }
        /// <summary>
        /// 按钮特效。填对应按钮下的特效名称
        /// </summary>
        public string FxBtn { get; private set; }
        /// <summary>
        /// 开枪触发特效。因为不需要求位置，所以只要取特效名称。
        /// </summary>
        public string FxClick { get; private set; }
        /// <summary>
        /// 解除冰冻特效。因为不需要求位置，所以只要取特效名称。
        /// </summary>
        public string FxBreak { get; private set; }
        /// <summary>
        /// 全屏音效名称
        /// </summary>
        public string AudioScreen { get; private set; }
        /// <summary>
        /// 开枪触发音效名称
        /// </summary>
        public string AudioClick { get; private set; }
        /// <summary>
        /// 解除冰冻音效名称
        /// </summary>
        public string AudioBreak { get; private set; }
        public override int GetTypeId() => __ID__;

        /// <summary>
        /// None of this class's own fields refer to other tables, so only the base part takes part
        /// in resolution.
        /// </summary>
        public override void Resolve(Dictionary<string, object> _tables)
        {
            base.Resolve(_tables);
        }

        /// <summary>
        /// None of this class's string fields are passed to the translator; only the base part is
        /// translated.
        /// </summary>
        public override void TranslateText(Func<string, string, string> translator)
        {
            base.TranslateText(translator);
        }

        public override string ToString()
        {
            // Produces text such as { ClickCount:3,FxScreen:a,...,AudioBreak:h,}, with a comma
            // after every field including the last; a null string prints as nothing.
            return "{ "
            + "ClickCount:" + ClickCount + ","
            + "FxScreen:" + FxScreen + ","
            + "FxBtn:" + FxBtn + ","
            + "FxClick:" + FxClick + ","
            + "FxBreak:" + FxBreak + ","
            + "AudioScreen:" + AudioScreen + ","
            + "AudioClick:" + AudioClick + ","
            + "AudioBreak:" + AudioBreak + ","
            + "}";
        }
    }
}
