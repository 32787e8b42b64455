using System;
using UnityEngine;

namespace HotUpdate
{
    /// <summary>
    /// 部件组件的功能接口
    /// </summary>
    public interface IFixtureComponent
    {
        ComponentFixture Fixture 
        { 
            get; 
            set;
        }

        /// <summary>
        /// FixtureComponent 被添加到 Fixture 上的回调
        /// </summary>
        void OnAssign();
        /// <summary>
        /// 获取 Fixture 所有的字段信息
        /// </summary>
        ComponentFiledInfo[] GetAllFiledInfos();

        /// <summary>
        /// forInspector tells an inspector write apart from a runtime write.
        /// </summary>
        void SetValueArray(ComponentFiledInfo info, Array array, bool forInspector);
    }
}
