/*
 * Computes a combat power value from attribute keys and values. It accepts dictionaries or
 * parallel key/value lists with int or string keys and int or BigInt values. Each GetAttrPower
 * overload sums per-attribute weights from a GetAttrTypePower overload into a float, then floors
 * the total into a long. Every GetAttrTypePower overload returns 1 for any type and ignores the
 * value, so the result equals the number of attributes. For example, three attributes give 3.
 */
using System;
using System.Collections.Generic;
using AOT;

namespace HotUpdate.Play
{
    public class PowerCalculate : SystemSingleton<PowerCalculate>
    {
        public long GetAttrPower(Dictionary<string, BigInt> dic)
        {
            float power = 0;
            foreach (var attr in dic)
            {
                power += GetAttrTypePower(attr.Key, attr.Value);
            }

            return (long)Math.Floor(power);
        }


        public long GetAttrPower(List<string> attrKeys, List<int> attrValues)
        {
            float power = 0;
            // Iterates over attrKeys.Count, so attrValues must have at least as many elements.
            for (int i = 0; i < attrKeys.Count; i++)
            {
                // The cast to float selects the (string, float) overload of GetAttrTypePower.
                power += GetAttrTypePower(attrKeys[i], (float)attrValues[i]);
            }

            return (long)Math.Floor(power);
        }

        public long GetAttrPower(List<string> attrKeys, List<BigInt> attrValues)
        {
            float power = 0;
            for (int i = 0; i < attrKeys.Count; i++)
            {
                power += GetAttrTypePower(attrKeys[i], attrValues[i]);
            }

            return (long)Math.Floor(power);
        }

        public long GetAttrPower(List<int> attrKeys, List<BigInt> attrValues)
        {
            float power = 0;
            for (int i = 0; i < attrKeys.Count; i++)
            {
                // Resolves to the (int, BigInt) overload.
                power += GetAttrTypePower(attrKeys[i], attrValues[i]);
            }

            return (long)Math.Floor(power);
        }

        public long GetAttrPower(Dictionary<int, int> dic)
        {
            float power = 0;
            foreach (var attr in dic)
            {
                // Resolves to the (int, int) overload.
                power += GetAttrTypePower(attr.Key, attr.Value);
            }

            return (long)Math.Floor(power);
        }

        public long GetAttrPower(List<int> attrKeys, List<int> attrValues)
        {
            float power = 0;
            for (int i = 0; i < attrKeys.Count; i++)
            {
                power += GetAttrTypePower(attrKeys[i], attrValues[i]);
            }

            return (long)Math.Floor(power);
        }

        /// <summary>
        /// The switch has only a default branch, so every type maps to weight 1.
        /// </summary>
        public float GetAttrTypePower(int type, float val)
        {
            switch (type)
            {
                default:
                    return 1;
            }
        }

        public float GetAttrTypePower(int type, int val)
        {
            switch (type)
            {
                default:
                    return 1;
            }
        }

        public float GetAttrTypePower(string type, float val)
        {
            switch (type)
            {
                default:
                    return 1;
            }
        }

        public float GetAttrTypePower(string type, BigInt val)
        {
            switch (type)
            {
                default:
                    return 1;
            }
        }

        public float GetAttrTypePower(int type, BigInt val)
        {
            switch (type)
            {
                default:
                    return 1;
            }
        }
    }
}
