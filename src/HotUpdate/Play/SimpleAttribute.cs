/*
 * Pairs an integer attribute type with a BigInt value, built from a BigInt or from a BigIntProto
 * wrapped in a new BigInt, and renders both through AttrUtils as a name followed by a colored
 * value string.
 */
using Proto;

namespace HotUpdate.Play
{
    public class SimpleAttribute
    {
        //属性类型
        public int Type { get; set; }
        //属性值
        public BigInt Value { get; set; }

        public SimpleAttribute(int type, BigInt value)
        {
            Type = type;
            Value = value;
        }
        
        public SimpleAttribute(int type, BigIntProto value)
        {
            Type = type;
            Value = new BigInt(value);
        }

        public override string ToString()
        {
            return AttrUtils.GetAttrName(Type) + "<color=#FF8e32>" + AttrUtils.GetAttrValueStr(Type, Value, false) + "</color>";
        }
    }
}
