/*
 * Names a few small byte and int values.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 常用数值常量
    /// </summary>
    public static class ValueType
    {
        /// <summary>
        /// Inside HotUpdate.Play the name ValueType finds this class before System.ValueType.
        /// </summary>
        public const byte BYTE_ZERO = 0;
        public const byte BYTE_ONE = 1;
        public const int INT_ONE = 1;
        public const int INT_NEGATIVE_ONE = -1;
    }
}
