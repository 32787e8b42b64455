/*
 * Converts primitive values to and from byte arrays in a chosen byte order, defaulting to
 * little-endian. BitConverter works in the machine's native order, so most methods compare
 * BitConverter.IsLittleEndian with the requested order and reverse the bytes only when they
 * differ. GetBytes reverses the fresh array in place through ConverEndian. The To methods that
 * honor the order instead copy the needed bytes into a scratch array before reversing, leaving the
 * caller's array unchanged.
 */
using System;

namespace HotUpdate
{
	public static class ByteUtility
	{
		#region Get Bytes

		public static byte[] GetBytes(bool value, bool isLittleEndian = true)
		{
			return ConverEndian(BitConverter.GetBytes(value), isLittleEndian);
		}

		public static byte[] GetBytes(char value, bool isLittleEndian = true)
		{
			return ConverEndian(BitConverter.GetBytes(value), isLittleEndian);
		}

		public static byte[] GetBytes(double value, bool isLittleEndian = true)
		{
			return ConverEndian(BitConverter.GetBytes(value), isLittleEndian);
		}

		public static byte[] GetBytes(short value, bool isLittleEndian = true)
		{
			return ConverEndian(BitConverter.GetBytes(value), isLittleEndian);
		}

		public static byte[] GetBytes(int value, bool isLittleEndian = true)
		{
			return ConverEndian(BitConverter.GetBytes(value), isLittleEndian);
		}

		public static byte[] GetBytes(long value, bool isLittleEndian = true)
		{
			return ConverEndian(BitConverter.GetBytes(value), isLittleEndian);
		}

		public static byte[] GetBytes(float value, bool isLittleEndian = true)
		{
			return ConverEndian(BitConverter.GetBytes(value), isLittleEndian);
		}

		public static byte[] GetBytes(ushort value, bool isLittleEndian = true)
		{
			return ConverEndian(BitConverter.GetBytes(value), isLittleEndian);
		}

		public static byte[] GetBytes(uint value, bool isLittleEndian = true)
		{
			return ConverEndian(BitConverter.GetBytes(value), isLittleEndian);
		}

		public static byte[] GetBytes(ulong value, bool isLittleEndian = true)
		{
			return ConverEndian(BitConverter.GetBytes(value), isLittleEndian);
		}

		#endregion

		#region To ...

		/// <summary>
		/// The isLittleEndian argument is not used here or in ToChar; both read in native order,
		/// which cannot matter for the one-byte bool.
		/// </summary>
		public static bool ToBoolean(byte[] value, int startIndex, bool isLittleEndian = true)
		{
			return BitConverter.ToBoolean(value, startIndex);
		}

		public static char ToChar(byte[] value, int startIndex, bool isLittleEndian = true)
		{
			return BitConverter.ToChar(value, startIndex);
		}

		/// <summary>
		/// When the orders differ, the eight bytes from startIndex are reversed in a copy.
		/// ConstrainedCopy throws if fewer than eight bytes remain, just as BitConverter does on
		/// the direct path.
		/// </summary>
		public static double ToDouble(byte[] value, int startIndex, bool isLittleEndian = true)
		{
			if (BitConverter.IsLittleEndian != isLittleEndian)
			{
				var buffer = new byte[8];
				Array.ConstrainedCopy(value, startIndex, buffer, 0, 8);
				Array.Reverse(buffer);
				return BitConverter.ToDouble(buffer, 0);
			}

			return BitConverter.ToDouble(value, startIndex);
		}

		public static short ToInt16(byte[] value, int startIndex, bool isLittleEndian = true)
		{
			if (BitConverter.IsLittleEndian != isLittleEndian)
			{
				var buffer = new byte[2];
				Array.ConstrainedCopy(value, startIndex, buffer, 0, 2);
				Array.Reverse(buffer);
				return BitConverter.ToInt16(buffer, 0);
			}

			return BitConverter.ToInt16(value, startIndex);
		}

		/// <summary>
		/// Example on a little-endian machine asking for big-endian: bytes 00 00 00 01 are reversed
		/// to 01 00 00 00 and decode to 1.
		/// </summary>
		public static int ToInt32(byte[] value, int startIndex, bool isLittleEndian = true)
		{
			if (BitConverter.IsLittleEndian != isLittleEndian)
			{
				var buffer = new byte[4];
				Array.ConstrainedCopy(value, startIndex, buffer, 0, 4);
				Array.Reverse(buffer);
				return BitConverter.ToInt32(buffer, 0);
			}

			return BitConverter.ToInt32(value, startIndex);
		}

		public static long ToInt64(byte[] value, int startIndex, bool isLittleEndian = true)
		{
			if (BitConverter.IsLittleEndian != isLittleEndian)
			{
				var buffer = new byte[8];
				Array.ConstrainedCopy(value, startIndex, buffer, 0, 8);
				Array.Reverse(buffer);
				return BitConverter.ToInt64(buffer, 0);
			}

			return BitConverter.ToInt64(value, startIndex);
		}

		public static ulong ToUInt64(byte[] value, int startIndex, bool isLittleEndian = true)
		{
			if (BitConverter.IsLittleEndian != isLittleEndian)
			{
				var buffer = new byte[8];
				Array.ConstrainedCopy(value, startIndex, buffer, 0, 8);
				Array.Reverse(buffer);
				return BitConverter.ToUInt64(buffer, 0);
			}

			return BitConverter.ToUInt64(value, startIndex);
		}

		public static float ToSingle(byte[] value, int startIndex, bool isLittleEndian = true)
		{
			if (BitConverter.IsLittleEndian != isLittleEndian)
			{
				var buffer = new byte[4];
				Array.ConstrainedCopy(value, startIndex, buffer, 0, 4);
				Array.Reverse(buffer);
				return BitConverter.ToSingle(buffer, 0);
			}

			return BitConverter.ToSingle(value, startIndex);
		}

		#endregion

		/// <summary>
		/// Reverses the array in place and returns the same instance. Single-byte arrays, such as a
		/// bool, need no reversal and are skipped.
		/// </summary>
		private static byte[] ConverEndian(byte[] arr, bool isLittleEndian)
		{
			if (BitConverter.IsLittleEndian != isLittleEndian)
			{
				if (arr.Length > 1)
				{
					Array.Reverse(arr);
				}
			}

			return arr;
		}
	}
}
