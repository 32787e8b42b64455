/*
 * Formats a double with a fixed number of decimals through the standard "F" format. For example,
 * 3.14159 with accuracy 2 gives "3.14", and the decimal separator follows the current culture.
 */
using System;
using AOT;
using UnityEngine;
using Object = UnityEngine.Object;

namespace HotUpdate
{
    public static class DoubleExtensions
    {
        /// <summary>
        /// 转换导小数点后指定位数
        /// </summary>
        /// <param name="value">要转换的数</param>
        /// <param name="accuracy">保留小数点位数</param>
        public static string ToString(this double value, int accuracy)
        {
            return value.ToString("F" + accuracy);
        }
    }
}
