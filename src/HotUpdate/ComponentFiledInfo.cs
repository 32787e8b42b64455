/*
 * Plain data record holding a name, an element type and two flags, with no behavior of its own.
 */
using System;

namespace HotUpdate
{
    public class ComponentFiledInfo
    {
        public string Name;
        public Type ElementType;
        public bool IsArray;
        public bool IsFixture;
    }
}
