/*
 * Holds a number as a long mantissa A scaled by 10^B, keeping A inside Int32 range so that the
 * product of two mantissas still fits in a long, and giving up low-order digits to the exponent
 * when a value grows. Constructors, setters and most arithmetic pass through Normalize, which
 * moves digits between A and B. Addition, subtraction and most comparisons first call an
 * AlignExponents overload, which brings both sides to the larger exponent and drops the digits the
 * other side has below it. Instance methods such as Add, Multiply and Divide change and return
 * this, while the operators build their result on a clone or a new instance. Values go to and from
 * a ByteBuf as an Int64 followed by an Int32, and are printed either as full grouped digits or as
 * a short mantissa with a letter suffix for each three powers of ten.
 */
using System;
using System.Collections.Generic;
using System.Text;
using AOT;
using HotUpdate.Socket;

namespace HotUpdate
{
    public class BigInt
    {
        /// <summary>
        /// Turns the suffix bytes built by ToNumberPercentStr and the static ToString into text.
        /// </summary>
        private static readonly ASCIIEncoding encoding = new ASCIIEncoding();

        private const int DI = 10;

        /// <summary>
        /// Throughout the class the number represented is A × 10^B. After Normalize, A lies within
        /// Int32 range, which is what lets Multiply form A × A in a long.
        /// </summary>
        public long A;
        /// <summary>
        /// For a normalized value with B &gt; 0, |A| is at least MAX_LIMIT, because Normalize only
        /// leaves exponent behind once the mantissa has no room for another digit.
        /// </summary>
        public int B;

        /// <summary>
        /// Int32.MaxValue / 10 rounded toward zero: a mantissa no larger than this can take one
        /// more digit and still fit in an int.
        /// </summary>
        private static int MAX_LIMIT = 214748364;
        /// <summary>
        /// Int32.MinValue / 10 rounded toward zero, the negative counterpart of MAX_LIMIT.
        /// </summary>
        private static int MIN_LIMIT = -214748364;

        public BigInt(Proto.BigIntProto proto)
        {
            this.Set(proto);
        }

        public BigInt(long a)
        {
            this.Set(a);
        }

        public BigInt(long a, int b)
        {
            this.Set(a, b);
        }

        public BigInt(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                this.Set(0, 0);
                return;
            }

            // Accepts a plain long such as "1500", or a mantissa and exponent joined by '=', so
            // "12=3" means 12 × 10^3, which Set normalizes to A = 12000, B = 0. An empty left side
            // reads as 0.
            var split = s.Split('=');
            //单纯的没有b值
            if (split.Length < 2)
            {
                if (long.TryParse(s, out var value))
                {
                    this.Set(value, 0);
                }
                else
                {
                    // An unparsable string is only logged, and the instance stays at A = 0, B = 0.
                    LogUtil.LogError($"BigInt转换错误：字符串格式不符：{s}");
                }
            }
            else
            {
                // long.Parse and int.Parse throw on a malformed part instead of logging; text
                // after a second '=' is ignored.
                this.Set(split[0].Length > 0 ? long.Parse(split[0]) : 0L, int.Parse(split[1]));
            }
        }

        public BigInt Clone()
        {
            // Goes through the (long, int) constructor, so the copy is normalized even if this
            // instance's fields were written directly.
            return new BigInt(this.A, this.B);
        }

        public void Set(Proto.BigIntProto proto)
        {
            this.A = proto.A;
            this.B = proto.B;
            this.Normalize();
        }

        public void Set(BigInt bingInt)
        {
            this.A = bingInt.A;
            this.B = bingInt.B;
            this.Normalize();
        }

        public BigInt Set(long a, int b = 0)
        {
            this.A = a;
            this.B = b;
            this.Normalize();
            return this;
        }

        public int ToInt()
        {
            var a = this.A;
            var b = this.B;
            // Moves exponent into the mantissa while a * 10 stays below MAX_LIMIT, then casts; for
            // A = 5, B = 2 this gives 50 and then 500.
            while (a * 10 < MAX_LIMIT && b > 0)
            {
                a *= 10;
                b--;
            }

            return (int) a;
        }

        public long ToLong()
        {
            var a = this.A;
            var b = this.B;
            const long maxValue = long.MaxValue / 10;
            // Same approach as ToInt with long.MaxValue / 10 as the limit, so A = 300000000, B = 2
            // returns 30000000000.
            while (a * 10 < maxValue && b > 0)
            {
                a *= 10;
                b--;
            }

            return a;
        }

        /// <summary>
        /// 数字转换为展示的字符串，负数也进行千分位展示
        /// </summary>
        /// <param name="interval">几位进行展示，为0时不展示</param>
        /// <returns>格式化字符串</returns>
        public string ToNumberStr(int interval = 3)
        {
            return ToNumberStr(this.A, this.B, interval);
        }

        /// <summary>
        /// 输出百分比数值，保留小数并进行千分位展示
        /// </summary>
        /// <param name="accuracy">小数精度</param>
        /// <returns>格式化字符串</returns>
        public string ToPercent(int accuracy = 2)
        {
            this.Normalize();
            // A is read as hundredths of a percent: A = 1234, B = 0 gives 12.34, which
            // ToNumberPercentStr shifts to 1.234 with b = 1 and back to 12.34 because b % 3 = 1,
            // then a trailing % is added.
            return $"{ToNumberPercentStr(this.A / 100.0, this.B, accuracy, true, 3)}%";
        }

        /// <summary>
        /// 输出百分比数值
        /// </summary>
        /// <param name="isBig">是否使用ToString的显示方式，否则进行千分位展示</param>
        /// <param name="accuracy">小数精度</param>
        /// <returns></returns>
        public string ToPercent(bool isBig, int accuracy = 2)
        {
            this.Normalize();
            if (isBig)
            {
                // isBig selects the letter-suffixed static ToString, which applies no thousands
                // grouping.
                return $"{ToString(this.A / 100.0, this.B, accuracy, true)}%";
            }

            return $"{ToNumberPercentStr(this.A / 100.0, this.B, accuracy, true, 3)}%";
        }

        public string ToString(int accuracy = 2, bool hasDecimal = false)
        {
            // When no suffix is needed, hasDecimal decides whether accuracy decimals are printed;
            // once a suffix is added, any accuracy above 0 prints decimals.
            return ToString((double) this.A, this.B, accuracy, hasDecimal);
        }

        public static string ToNumberStr(long a, int b = 0, int interval = 3)
        {
            if (a == 0)
            {
                return "0";
            }

            // Writes the full value rather than a suffix form: the digits of a followed by b
            // zeros, with a negative b ignored. For a = -12345, b = 1 the text is "-123450"; the
            // loop inserts a comma at index 4 and stops at index 1, because signLength keeps a
            // separator from following the minus sign, giving "-123,450".
            var intValueStr = a.ToString();
            var sb = new StringBuilder(intValueStr);
            if (b > 0)
            {
                sb.Append('0', b);
            }

            if (interval == 0)
            {
                return sb.ToString();
            }

            var signLength = a < 0 ? 1 : 0;
            for (var i = sb.Length - interval; i > signLength; i -= interval)
            {
                sb.Insert(i, ",");
            }

            return sb.ToString();
        }

        public static string ToNumberPercentStr(double a, int b, int accuracy = 2, bool hasDecimal = false, int interval = 3)
        {
            // Shifts a value of 10 or more below 10 while raising b, then puts back b % 3 powers
            // so that b / 3 counts whole thousands. For a = 12345, b = 0: a becomes 1.2345 with b
            // = 4, mod = 1 turns it into 12.345, and n = 1. A negative a skips this loop.
            while (a >= 10)
            {
                a /= 10;
                b++;
            }

            var mod = b % 3;
            if (mod > 0)
            {
                a *= Math.Pow(10, mod);
            }

            var n = b / 3;
            var result = string.Empty;
            if (n > 0)
            {
                // The suffix comes from n - 1 written with letters in base 26: n = 1 gives A, n =
                // 26 gives Z, n = 27 gives AA and n = 53 gives BA.
                var bytes = new List<byte>();
                n--;
                while (n >= 26)
                {
                    var val = n / 26;
                    if (val > 0)
                    {
                        bytes.Add((byte) (val - 1 + 'A'));
                    }

                    n %= 26;
                }

                bytes.Add((byte) (n + 'A'));
                if (accuracy > 0)
                    result = $"{a.ToString(accuracy)}{encoding.GetString(bytes.ToArray())}";
                else
                    result = $"{a:0}{encoding.GetString(bytes.ToArray())}";
            }
            else if (hasDecimal)
            {
                result = $"{a.ToString(accuracy)}";
            }
            else
            {
                result = $"{a:0}";
            }

            // Splitting on '.' keeps the fraction and any suffix after the point out of the
            // grouping, which only touches parts[0].
            var parts = result.Split('.');
            if (interval == 0)
            {
                return string.Join(".", parts);
            }

            var integerPart = new StringBuilder(parts[0]);
            // Because the shrinking loop only handles a >= 10, a negative a keeps all its integer
            // digits and receives separators here, so -12345 prints as -12,345.
            var signLength = parts[0].StartsWith("-") ? 1 : 0;
            for (var i = parts[0].Length - interval; i > signLength; i -= interval)
            {
                integerPart.Insert(i, ",");
            }

            parts[0] = integerPart.ToString();
            return string.Join(".", parts);
        }

        public static string ToPercent(double a, int b = 0, int accuracy = 2, bool hasDecimal = false)
        {
            // a is divided by 100 first, so callers pass hundredths of a percent, as with the
            // instance overloads.
            return $"{ToNumberPercentStr(a / 100, b, accuracy, hasDecimal, 3)}%";
        }

        public static string ToPercent(bool isBig, double a, int b = 0, int accuracy = 2, bool hasDecimal = false)
        {
            if (isBig)
            {
                return $"{ToString(a / 100, b, accuracy, hasDecimal)}%";
            }

            return $"{ToNumberPercentStr(a / 100, b, accuracy, hasDecimal, 3)}%";
        }

        public static BigInt Abs(BigInt num)
        {
            if (num < new BigInt(0))
            {
                // Goes through operator *(BigInt, long), which clones, so num itself keeps its
                // sign.
                return num * -1;
            }

            // Zero or positive input is returned as the same instance, so changing the result also
            // changes num.
            return num;
        }

        public static string ToString(double a, int b = 0, int accuracy = 2, bool hasDecimal = false)
        {
            // Same scaling and letter suffix as ToNumberPercentStr, but the text is returned
            // without thousands grouping.
            while (a >= 10)
            {
                a /= 10;
                b++;
            }

            var mod = b % 3;
            if (mod > 0)
            {
                a *= Math.Pow(10, mod);
            }

            var n = b / 3;
            if (n > 0)
            {
                var bytes = new List<byte>();
                n--;
                while (n >= 26)
                {
                    var val = n / 26;
                    if (val > 0)
                    {
                        bytes.Add((byte) (val - 1 + 'A'));
                    }

                    n %= 26;
                }

                bytes.Add((byte) (n + 'A'));
                if (accuracy > 0)
                    return $"{a.ToString(accuracy)}{encoding.GetString(bytes.ToArray())}";
                return $"{a:0}{encoding.GetString(bytes.ToArray())}";
            }

            if (hasDecimal)
            {
                return $"{a.ToString(accuracy)}";
            }

            return $"{a:0}";
        }

        public override bool Equals(object o)
        {
            return true;
        }

        public override int GetHashCode()
        {
            return 0;
        }

        /// <summary>
        /// Gives the real quotient whenever rhs is nonzero, with the exponent difference d applied
        /// to the result. A zero divisor is logged and returns 0.
        /// </summary>
        public static double DividerToDouble(BigInt lhs, BigInt rhs)
        {
            if (rhs.A != 0)
            {
                // Example: lhs A = 6, B = 2 over rhs A = 3, B = 0 gives 2.0, and d = 2 then scales
                // it to 200.
                var a = (double) lhs.A / rhs.A;
                var d = lhs.B - rhs.B;
                while (d > 0)
                {
                    a *= 10;
                    d--;
                }

                while (d < 0)
                {
                    a /= 10;
                    d++;
                }

                return a;
            }

            LogUtil.LogError($"BigInt除法错误，出现除数为0");
            return 0;
        }
#region 传递相关接口
        public static void EmptyRead(ByteBuf buf)
        {
            // Consumes one encoded value without building an object, keeping the buffer position
            // in step with the layout Encode writes.
            SocketByteUtil.ReadInt64(buf);
            SocketByteUtil.ReadInt32(buf);
        }

        public static BigInt Decode(ByteBuf buf)
        {
            // C# evaluates arguments left to right, so the Int64 mantissa is read before the Int32
            // exponent, matching Encode, and the constructor normalizes what was read.
            return new BigInt(SocketByteUtil.ReadInt64(buf), SocketByteUtil.ReadInt32(buf));
        }

        public static void Decode(BigInt bigInt, ByteBuf buf)
        {
            bigInt.Set(SocketByteUtil.ReadInt64(buf), SocketByteUtil.ReadInt32(buf));
        }

        public void Encode(ByteBuf buf)
        {
            // Writes the fields as they stand; Decode normalizes them on the reading side.
            SocketByteUtil.WriteInt64(buf, this.A);
            SocketByteUtil.WriteInt32(buf, this.B);
        }
#endregion

#region 计算相关接口
        public BigInt Add(BigInt value)
        {
            // AlignExponents divides whichever mantissa has the smaller exponent, so digits below
            // the larger exponent are lost. Adding 3 × 10^10 (normalized to A = 300000000, B = 2)
            // to 5 turns this into A = 0, B = 2 before the sum, leaving 300000000 × 10^2.
            var a = this.AlignExponents(value);
            this.A += a;
            this.Normalize();

            return this;
        }

        public BigInt Add(long a, int b = 0)
        {
            // The (long, int) overload also handles a zero side: a zero argument adds nothing, and
            // a zero this takes the argument's exponent.
            a = AlignExponents(a, b);
            this.A += a;
            this.Normalize();
            return this;
        }

        public BigInt Subtract(BigInt value)
        {
            // Same alignment as Add, so the same low digits are dropped before subtracting.
            var a = this.AlignExponents(value);
            this.A -= a;
            this.Normalize();

            return this;
        }

        public BigInt Subtract(long a, int b = 0)
        {
            a = AlignExponents(a, b);
            this.A -= a;
            this.Normalize();
            return this;
        }

        public BigInt Multiply(BigInt value)
        {
            if (this.A == 0 || value.A == 0)
            {
                this.A = 0;
                this.B = 0;
            }
            else
            {
                // With both mantissas in Int32 range the product stays below 2^62 in magnitude and
                // fits in a long; Normalize then moves the excess into B, so 200000 × 300000 =
                // 6e10 becomes A = 600000000, B = 2.
                this.A *= value.A;
                this.B += value.B;
                this.Normalize();
            }

            return this;
        }

        public BigInt Multiply(long a, int b = 0)
        {
            if (this.A == 0 || a == 0)
            {
                this.A = 0;
                this.B = 0;
            }
            else
            {
                // The argument is normalized first so that it is also in Int32 range before the
                // product is formed.
                Normalize(ref a, ref b);
                this.A *= a;
                this.B += b;
                Normalize();
            }

            return this;
        }

        public BigInt Multiply(double a, int b = 0)
        {
            if (this.A == 0 || a == 0)
            {
                this.A = 0;
                this.B = 0;
            }
            else
            {
                Normalize(ref a, ref b);
                // The product is cast to long, which drops any fraction toward zero: A = 7 times
                // 0.5 stores 3.
                this.A = (long) (this.A * a);
                this.B += b;
                Normalize();
            }

            return this;
        }

        public BigInt Divide(BigInt value)
        {
            // value == 0 resolves to operator ==(BigInt, long), which compares through CompareTo.
            if (value == 0)
            {
                LogUtil.LogError($"BigInt除法错误：除数为0");
                this.A = 0;
                this.B = 0;
            }
            else if (this.A == 0)
            {
                this.A = 0;
                this.B = 0;
            }
            else
            {
                // A divisor of exactly 1 × 10^0 leaves this untouched.
                if (value.A == 1 & value.B == 0)
                {
                    return this;
                }

                double result;
                // The quotient is kept as a double so its fraction survives while a negative
                // exponent is folded in; Normalize(ref double, ...) then pulls any remaining
                // exponent into it, and the cast truncates. For 10 / 4 this gives 2.5 with B = 0,
                // stored as A = 2.
                result = (double) this.A / value.A;
                this.B -= value.B;
                // A larger divisor exponent makes B negative; each step divides the double by 10
                // until B is back at 0, so a quotient below 1 ends up as 0.
                while (this.B < 0)
                {
                    result /= 10;
                    this.B++;
                }

                Normalize(ref result, ref this.B);
                this.A = (long) result;
            }

            return this;
        }

        /// <summary>
        /// 除法，除数固定位数的情况下比较有用
        /// </summary>
        /// <param name="value">除数实际值</param>
        /// <param name="b">实际值乘10#e多少倍的放大比例</param>
        /// <returns></returns>
        public BigInt Divide(long value, int b = 0)
        {
            if (value == 0)
            {
                LogUtil.LogError($"BigInt除法错误：除数为0");
                this.A = 0;
                this.B = 0;
            }
            else if (this.A == 0)
            {
                this.A = 0;
                this.B = 0;
            }
            else
            {
                double result;
                // The divisor is used as given, without normalizing; b is taken from this exponent
                // and handled as in Divide(BigInt). For A = 1000, B = 0 divided by value 5 with b
                // = 2, the double 200 is divided twice while B climbs from -2, giving A = 2.
                result = (double) this.A / value;
                this.B -= b;
                while (this.B < 0)
                {
                    result /= 10;
                    this.B++;
                }

                Normalize(ref result, ref this.B);
                this.A = (long) result;
            }

            return this;
        }

        /// <summary>
        /// The remainder is taken only when |this| is at least |value|. In that case the remainder
        /// of the full value is taken and B is set to the divisor's exponent. A smaller dividend is returned
        /// unchanged.
        /// </summary>
        public BigInt Remainder(BigInt value)
        {
            if (value.A == 0)
            {
                LogUtil.LogError($"BigInt除法错误：除数为0");
                this.A = 0;
                this.B = 0;
            }
            else if (this.A == 0)
            {
                this.A = 0;
                this.B = 0;
            }
            else
            {
                this.Normalize();
                // The argument is normalized in place as well, so the caller's divisor may have
                // its fields rewritten.
                value.Normalize();
                if (Abs(this) >= Abs(value))
                {
                    this.A = ScaledRemainder(this.A, this.B - value.B, value.A);
                    this.B = value.B;
                    this.Normalize();
                }
            }

            return this;
        }

        /// <summary>
        /// 求余运算，实际值放在第一个参数位置
        /// </summary>
        /// <param name="a">实际值</param>
        /// <param name="b">除数的指数</param>
        /// <returns></returns>
        public BigInt Remainder(long a, int b = 0)
        {
            if (a == 0)
            {
                LogUtil.LogError($"BigInt除法错误：除数为0");
                this.A = 0;
                this.B = 0;
            }
            else if (this.A == 0)
            {
                this.A = 0;
                this.B = 0;
            }
            else
            {
                this.Normalize();
                Normalize(ref a, ref b);
                // Runs only when this exponent is at least the divisor's; otherwise this is
                // returned unchanged. For A = 700, B = 0 and a = 6, ScaledRemainder(700, 0, 6)
                // gives 4, stored with B = 0.
                if (this.B - b >= 0)
                {
                    this.A = ScaledRemainder(this.A, this.B - b, a);
                    this.B = b;
                    this.Normalize();
                }
            }

            return this;
        }

        /// <summary>
        /// 取反运算
        /// </summary>
        /// <returns></returns>
        public BigInt Negate()
        {
            // Only the sign of A changes; B is left as it is and Normalize is not called.
            this.A = -this.A;
            return this;
        }

        public BigInt Zero()
        {
            this.A = 0;
            this.B = 0;
            return this;
        }
#endregion
        
#region 静态方法
        public static BigInt operator +(BigInt lhs, BigInt rhs)
        {
            // Zero operands short-circuit to a new zero or a clone, so the result never shares
            // identity with an operand.
            if (lhs.A == 0 && rhs.A == 0)
            {
                return new BigInt(0);
            }

            if (lhs.A == 0)
            {
                return rhs.Clone();
            }

            if (rhs.A == 0)
            {
                return lhs.Clone();
            }

            var result = lhs.Clone();
            // Alignment changes only the clone; rhs is read into locals and left as it was.
            var a = result.AlignExponents(rhs);
            result.A += a;
            result.Normalize();
            return result;
        }

        public static BigInt operator +(BigInt lhs, long rhs)
        {
            if (lhs.A == 0)
            {
                // A zero lhs returns rhs as a new value with exponent 0.
                return new BigInt(rhs);
            }

            if (rhs == 0)
            {
                return lhs.Clone();
            }

            var result = lhs.Clone();
            var a = rhs;
            a = result.AlignExponents(a);
            result.A += a;
            result.Normalize();
            return result;
        }

        public static BigInt operator +(long lhs, BigInt rhs)
        {
            // Delegates to the (BigInt, long) overload, since addition commutes.
            return rhs + lhs;
        }

        public static BigInt operator -(BigInt rhs)
        {
            // Builds the result through the constructor, so unlike Negate the result is
            // normalized.
            return new BigInt(-rhs.A, rhs.B);
        }

        public static BigInt operator -(BigInt lhs, BigInt rhs)
        {
            if (lhs.A == 0 && rhs.A == 0)
            {
                return new BigInt(0);
            }

            if (lhs.A == 0)
            {
                // 0 - rhs is a negated copy of rhs.
                return new BigInt(rhs.A * -1, rhs.B);
            }

            if (rhs.A == 0)
            {
                return lhs.Clone();
            }

            var result = lhs.Clone();
            var a = result.AlignExponents(rhs);
            result.A -= a;
            result.Normalize();
            return result;
        }

        public static BigInt operator -(BigInt lhs, long rhs)
        {
            if (lhs.A == 0 && rhs == 0)
            {
                return new BigInt(0);
            }

            if (lhs.A == 0)
            {
                return new BigInt(rhs * -1);
            }

            if (rhs == 0)
            {
                return lhs.Clone();
            }

            var result = lhs.Clone();
            var a = rhs;
            a = result.AlignExponents(a);
            result.A -= a;
            result.Normalize();
            return result;
        }

        public static BigInt operator -(long lhs, BigInt rhs)
        {
            if (lhs == 0)
            {
                return new BigInt(rhs.A * -1, rhs.B);
            }

            if (rhs.A == 0)
            {
                return new BigInt(lhs);
            }

            // Computes lhs - rhs as (-rhs) + lhs on a clone: the clone's mantissa is negated
            // before lhs is aligned to it.
            var result = rhs.Clone();
            var a = lhs;
            result.A = -rhs.A;
            a = result.AlignExponents(a);
            result.A += a;
            result.Normalize();
            return result;
        }

        public static BigInt operator *(BigInt lhs, BigInt rhs)
        {
            if (lhs.A == 0 || rhs.A == 0)
            {
                return new BigInt(0);
            }

            // Multiplying by exactly 1 × 10^0 returns a clone of the other side.
            if (lhs.A == 1 && lhs.B == 0)
            {
                return rhs.Clone();
            }

            if (rhs.A == 1 && rhs.B == 0)
            {
                return lhs.Clone();
            }

            var result = lhs.Clone();
            result.A *= rhs.A;
            result.B += rhs.B;
            result.Normalize();
            return result;
        }

        public static BigInt operator *(BigInt lhs, long rhs)
        {
            if (lhs.A == 0 || rhs == 0)
            {
                return new BigInt(0);
            }

            if (lhs.A == 1 && lhs.B == 0)
            {
                return new BigInt(rhs);
            }

            if (rhs == 1)
            {
                return lhs.Clone();
            }

            var b = 0;
            // A long factor above Int32.MaxValue is cut down to int range by dropping trailing
            // digits, each counted in b, so that its product with an int-range mantissa fits in a
            // long: 5000000000 becomes 500000000 with b = 1.
            while (rhs > Int32.MaxValue)
            {
                rhs /= 10;
                b++;
            }

            var result = lhs.Clone();
            result.A *= rhs;
            result.B += b;
            result.Normalize();
            return result;
        }

        public static BigInt operator *(long lhs, BigInt rhs)
        {
            return rhs * lhs;
        }

        public static BigInt operator *(BigInt lhs, double rhs)
        {
            if (lhs.A == 0 || rhs == 0)
            {
                return new BigInt(0);
            }

            if (lhs.A == 1 && lhs.B == 0)
            {
                // With lhs equal to one, rhs is cast to long and its fraction dropped, so 2.7
                // gives 2.
                return new BigInt((long) rhs);
            }

            if (rhs == 1)
            {
                return lhs.Clone();
            }

            var b = 0;
            while (rhs > Int32.MaxValue)
            {
                rhs /= 10;
                b++;
            }

            var result = lhs.Clone();
            // Multiplies in double and truncates toward zero before Normalize, so 7 × 1.5 stores
            // 10.
            result.A = (long) (result.A * rhs);
            result.B += b;
            result.Normalize();
            return result;
        }

        public static BigInt operator *(double lhs, BigInt rhs)
        {
            return rhs * lhs;
        }

        public static BigInt operator /(BigInt lhs, BigInt rhs)
        {
            if (rhs.A == 0)
            {
                LogUtil.LogError($"BigInt除法错误：除数为0");
                return new BigInt(0);
            }

            if (lhs.A == 0)
            {
                return new BigInt(0);
            }

            var result = lhs.Clone();
            double a;
            // Follows Divide(BigInt) step for step, but on a clone, leaving lhs unchanged.
            a = (double) result.A / rhs.A;
            result.B -= rhs.B;
            while (result.B < 0)
            {
                a /= 10;
                result.B++;
            }

            Normalize(ref a, ref result.B);

            result.A = (long) a;
            return result;
        }

        public static BigInt operator /(BigInt lhs, long rhs)
        {
            if (rhs == 0)
            {
                LogUtil.LogError($"BigInt除法错误：除数为0");
                return new BigInt(0);
            }

            if (lhs.A == 0)
            {
                return new BigInt(0);
            }

            var result = lhs.Clone();
            result.Normalize();
            // Only the mantissa is divided, with integer truncation toward zero, and the exponent
            // is kept: 7 / 2 gives 3, and A = 300000000, B = 2 divided by 7 gives 42857142 before
            // Normalize turns it into A = 428571420, B = 1.
            result.A = result.A / rhs;
            result.Normalize();
            return result;
        }

        /// <summary>
        /// This operator normalizes both operands in place even though it returns a new value. A
        /// result from the mantissas takes the divisor's exponent.
        /// </summary>
        public static BigInt operator %(BigInt lhs, BigInt rhs)
        {
            if (rhs.A == 0)
            {
                LogUtil.LogError($"BigInt求余错误：除数为0");
                return new BigInt(0);
            }

            if (lhs.A == 0)
            {
                return new BigInt(0);
            }

            lhs.Normalize();
            rhs.Normalize();
            // Example: lhs A = 700, B = 0 with rhs A = 6, B = 0 gives ScaledRemainder(700, 0, 6) =
            // 4 with B = 0. When lhs has the smaller exponent, a clone of lhs is returned instead.
            if (lhs.B - rhs.B >= 0)
            {
                return new BigInt(ScaledRemainder(lhs.A, lhs.B - rhs.B, rhs.A), rhs.B);
            }

            return lhs.Clone();
        }

        public static BigInt operator %(BigInt lhs, long rhs)
        {
            if (rhs == 0)
            {
                LogUtil.LogError($"BigInt求余错误：除数为0");
                return new BigInt(0);
            }

            if (lhs.A == 0)
            {
                return new BigInt(0);
            }

            // Moves the exponent into the mantissa of a copy so that % acts on the real integer
            // value. lhs itself is not changed by this call.
            lhs = lhs.Clone();
            if (lhs.B > 0)
            {
                var maxValue = long.MaxValue / 10;
                var absA = Math.Abs(lhs.A);
                while (lhs.B > 0 && absA * 10 <= maxValue)
                {
                    absA *= 10;
                    lhs.A *= 10;
                    lhs.B--;
                }
            }

            // C# % keeps the sign of the dividend, so a negative lhs gives a zero or negative
            // result, and the result has exponent 0.
            return new BigInt(lhs.A % rhs);
        }

        public static bool operator ==(BigInt lhs, BigInt rhs)
        {
            // == and != compare by value through CompareTo, which also accepts null operands.
            return CompareTo(lhs, rhs) == 0;
        }

        public static bool operator ==(BigInt lhs, long rhs)
        {
            return CompareTo(lhs, rhs) == 0;
        }

        public static bool operator ==(long lhs, BigInt rhs)
        {
            return CompareTo(rhs, lhs) == 0;
        }

        public static bool operator !=(BigInt lhs, BigInt rhs)
        {
            return CompareTo(lhs, rhs) != 0;
        }

        public static bool operator !=(BigInt lhs, long rhs)
        {
            return CompareTo(lhs, rhs) != 0;
        }

        public static bool operator !=(long lhs, BigInt rhs)
        {
            return CompareTo(rhs, lhs) != 0;
        }

        public static bool operator >(BigInt lhs, BigInt rhs)
        {
            return CompareTo(lhs, rhs) > 0;
        }

        public static bool operator >(BigInt lhs, long rhs)
        {
            return CompareTo(lhs, rhs) > 0;
        }

        public static bool operator >(long lhs, BigInt rhs)
        {
            // With the long on the left, the operands are swapped into CompareTo, so the sign test
            // is reversed.
            return CompareTo(rhs, lhs) < 0;
        }

        public static bool operator <(BigInt lhs, BigInt rhs)
        {
            return CompareTo(lhs, rhs) < 0;
        }

        public static bool operator <(BigInt lhs, long rhs)
        {
            return CompareTo(lhs, rhs) < 0;
        }

        public static bool operator <(long lhs, BigInt rhs)
        {
            return CompareTo(rhs, lhs) > 0;
        }

        public static bool operator >=(BigInt lhs, BigInt rhs)
        {
            return CompareTo(lhs, rhs) >= 0;
        }

        public static bool operator >=(BigInt lhs, long rhs)
        {
            return CompareTo(lhs, rhs) >= 0;
        }

        public static bool operator >=(long lhs, BigInt rhs)
        {
            return CompareTo(rhs, lhs) <= 0;
        }

        public static bool operator <=(BigInt lhs, BigInt rhs)
        {
            return CompareTo(lhs, rhs) <= 0;
        }

        public static bool operator <=(BigInt lhs, long rhs)
        {
            return CompareTo(lhs, rhs) <= 0;
        }

        public static bool operator <=(long lhs, BigInt rhs)
        {
            return CompareTo(rhs, lhs) >= 0;
        }
#endregion

#region 私有方法
        private void Normalize()
        {
            Normalize(ref this.A, ref this.B);
        }

        private static long ScaledRemainder(long a, int d, long m)
        {
            // Computes (a × 10^d) mod m without forming a × 10^d: each step multiplies the running
            // remainder by 10 and reduces it again, so r stays below |m| and r * 10 cannot
            // overflow for an int-range m. For a = 7, d = 2, m = 6: r = 1, then 10 % 6 = 4, then
            // 40 % 6 = 4, matching 700 % 6. A negative d runs no steps.
            var r = a % m;
            while (d-- > 0)
            {
                r = r * 10 % m;
            }

            return r;
        }

        private static void Normalize(ref long a, ref int b)
        {
            // Every zero gets B = 0, so all zeros have the same form.
            if (a == 0)
            {
                b = 0;
            }
            else if (a > 0)
            {
                // Too large for an int: trailing digits are discarded, each one raising b, so
                // 3000000005 becomes 300000000 with b one higher and the 5 is lost. It returns
                // right away, so no exponent is folded back.
                if (a > Int32.MaxValue)
                {
                    do
                    {
                        a = a / 10;
                        b = b + 1;
                    } while (a > Int32.MaxValue);

                    return;
                }

                // Otherwise exponent is folded back while a <= MAX_LIMIT, so a * 10 still fits: a
                // = 5, b = 3 becomes 5000 with b = 0. A negative b is left alone.
                while (b > 0 && a <= MAX_LIMIT)
                {
                    a = a * 10;
                    b = b - 1;
                }
            }
            else
            {
                // Negative mantissas mirror the positive path using Int32.MinValue and MIN_LIMIT;
                // division truncates toward zero, so the dropped digits shrink the magnitude.
                if (a < Int32.MinValue)
                {
                    do
                    {
                        a = a / 10;
                        b = b + 1;
                    } while (a < Int32.MinValue);

                    return;
                }
                while (b > 0 && a >= MIN_LIMIT)
                {
                    a = a * 10;
                    b = b - 1;
                }
            }
        }

        private static void Normalize(ref double a, ref int b)
        {
            if (a == 0)
            {
                b = 0;
            }
            else if (a > 0)
            {
                if (a > Int32.MaxValue)
                {
                    do
                    {
                        a = a / 10;
                        b = b + 1;
                    } while (a > Int32.MaxValue);

                    return;
                }

                // Unlike the long version, the test is a * 10 <= MAX_LIMIT, so a ends at or below
                // MAX_LIMIT and keeps its fraction until the caller casts: 2.5 with b = 2 becomes
                // 250 with b = 0.
                while (b > 0 && a * 10 <= MAX_LIMIT)
                {
                    a = a * 10;
                    b = b - 1;
                }
            }
            else
            {
                if (a < Int32.MinValue)
                {
                    do
                    {
                        a = a / 10;
                        b = b + 1;
                    } while (a < Int32.MinValue);

                    return;
                }

                while (b > 0 && a * 10 >= MIN_LIMIT)
                {
                    a = a * 10;
                    b = b - 1;
                }
            }
        }

        /// <summary>
        /// 对齐指数，自身的值会被调整，返回对齐后参数的尾数
        /// </summary>
        /// <param name="bigInt"></param>
        /// <returns></returns>
        private long AlignExponents(BigInt bigInt)
        {
            var a = bigInt.A;
            var b = bigInt.B;
            // Normalizes a copy of the argument, and this instance in place, before the exponents
            // are compared.
            Normalize(ref a, ref b);
            Normalize();
            //记录在self上，用于返回
            if (this.B < b)
            {
                var d = b - this.B;
                this.A /= (long) Math.Pow(10, d);
                this.B += d;
            }
            else if (this.B > b)
            {
                var d = this.B - b;
                // A gap above 18 means 10^d is larger than any long mantissa, so the argument
                // counts as 0.
                if (d > 18)
                {
                    return 0;
                }

                a /= (long) Math.Pow(10, d);
                b += d;
            }

            return a;
        }

        /// <summary>
        /// 对齐指数，自身不变，通过out返回对齐后自身的尾数和指数，返回对齐后参数的尾数
        /// </summary>
        /// <param name="bigInt"></param>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        private long AlignExponents(BigInt bigInt, out long a, out int b)
        {
            var _a = bigInt.A;
            var _b = bigInt.B;
            Normalize(ref _a, ref _b);
            // Normalize() still rewrites this instance's fields; only the alignment is done on the
            // out copies.
            Normalize();
            a = this.A;
            b = this.B;
            if (b < _b)
            {
                var d = _b - b;
                a = a / (long) Math.Pow(10, d);
                b += d;
            }
            else if (this.B > _b)
            {
                var d = this.B - _b;
                if (d > 18)
                {
                    // When this cutoff is taken, a and b hold this instance's unaligned mantissa
                    // and exponent.
                    return 0;
                }

                _a /= (long) Math.Pow(10, d);
                _b += d;
            }

            return _a;
        }

        private long AlignExponents(long a, int b = 0)
        {
            Normalize(ref a, ref b);
            Normalize();
            // A zero on either side needs no alignment; a zero this takes the argument's exponent,
            // so the sum carries it.
            if (a == 0)
            {
                return a;
            }

            if (this.A == 0)
            {
                this.B = b;
                return a;
            }

            if (this.B < b)
            {
                var d = b - this.B;
                this.A /= (long) Math.Pow(10, d);
                this.B += d;
            }
            else if (this.B > b)
            {
                var d = this.B - b;
                if (d > 18)
                {
                    return 0;
                }

                a /= (long) Math.Pow(10, d);
                b += d;
            }

            return a;
        }

        /// <summary>
        /// 对齐指数，自身不变，通过out返回对齐后自身的尾数和指数，返回对齐后传入值的尾数
        /// </summary>
        /// <param name="_a">传入的尾数</param>
        /// <param name="_b">传入的指数</param>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        private long AlignExponents(long _a, int _b, out long a, out int b)
        {
            Normalize(ref _a, ref _b);
            Normalize();
            a = this.A;
            b = this.B;
            // If either mantissa is zero, both are returned as they are.
            if (a == 0 || _a == 0)
            {
                return _a;
            }

            if (this.B < _b)
            {
                var d = _b - b;
                a = a / (long) Math.Pow(10, d);
                b += d;
            }
            else
            {
                // This branch also covers equal exponents, where d = 0 and the division is by 1.
                var d = this.B - _b;
                if (d > 18)
                {
                    return 0;
                }

                _a /= (long) Math.Pow(10, d);
                _b += d;
            }

            return _a;
        }

        private static int CompareTo(BigInt lhs, BigInt rhs)
        {
            // Here null ranks below any instance, and two nulls are equal.
            if (lhs is null && rhs is null)
            {
                return 0;
            }

            if (lhs is null)
            {
                return -1;
            }

            if (rhs is null)
            {
                return 1;
            }

            // A zero mantissa means zero, and otherwise the mantissa's sign is the value's sign,
            // so comparing the A values alone gives the right order whenever one side is zero.
            if (lhs.A == 0 || rhs.A == 0)
            {
                //如果有A的值是0，不再考虑B的值，返回A的比较结果
                return lhs.A.CompareTo(rhs.A);
            }
            else if (lhs.B == 0 && rhs.B == 0)
            {
                return lhs.A.CompareTo(rhs.A);
            }
            else
            {
                long a;
                long tA;
                int tB;
                // Both sides are brought to the larger exponent; tA is lhs's aligned mantissa and
                // a is rhs's.
                a = lhs.AlignExponents(rhs, out tA, out tB);

                return tA.CompareTo(a);
            }
        }

        private static int CompareTo(BigInt lhs, long rhs)
        {
            // In this overload a null lhs equals 0 and ranks above every other long.
            if (lhs is null && rhs == 0)
            {
                return 0;
            }

            if (lhs is null)
            {
                return 1;
            }

            if (lhs.A == 0 || rhs == 0)
            {
                return lhs.A.CompareTo(rhs);
            }

            long a;
            long tA;
            int tB;
            a = lhs.AlignExponents(rhs, 0, out tA, out tB);

            return tA.CompareTo(a);
        }
        #endregion
    
    }
}
