/*
 * Byte read/write cursor over a LoopArray: writes append at WriteIndex and reads consume from
 * ReadIndex, both going through the wrapping indexer, so positions may grow past the array length.
 * Numbers are encoded and decoded through ByteUtility in little-endian order. Strings are a
 * four-byte length followed by UTF-8 bytes. Reads and writes only advance the indices; Clear,
 * Dispose, SetByteArray, GetWritedBytes and the Move methods set them directly.
 */
using System;
using System.Text;

namespace HotUpdate
{
	public class ByteBuf : LoopArray<byte>
	{
		private const bool IS_LITTLE_ENDIAN = true; // 默认小端

		/// <summary>
		/// Bytes written but not yet read. Once this exceeds Length, newer writes have wrapped onto
		/// unread slots, so callers must keep it at or below Length.
		/// </summary>
		public int ReadableCount => WriteIndex - ReadIndex;

		/// <summary>
		/// 起始读取位置，可移动
		/// </summary>
		public int ReadIndex { get; private set; }

		/// <summary>
		/// 数据终结写入位置，可移动
		/// </summary>
		public int WriteIndex { get; private set; }

		public ByteBuf(int length) : base(length)
		{
		}

		/// <summary>
		/// With writeIndex left at -1, an existing array counts as fully written: a 10-byte array
		/// gives ReadIndex 0 and WriteIndex 10. With no array, WriteIndex becomes 0, and any other
		/// negative value is also clamped to 0.
		/// </summary>
		public ByteBuf(byte[] array = null, int readIndex = 0, int writeIndex = -1) : base(array)
		{
			ReadIndex = readIndex;
			if (writeIndex == -1 && array != null)
				WriteIndex = array.Length;
			else
				WriteIndex = Math.Max(0, writeIndex);
		}

		/// <summary>
		/// Reuses the given array as the buffer without copying it. As in the constructor, -1 marks
		/// the whole array as written, but a null array with -1 throws.
		/// </summary>
		public void SetByteArray(byte[] array, int readIndex = 0, int writeIndex = -1)
		{
			buffer = array;
			ReadIndex = readIndex;
			WriteIndex = writeIndex == -1 ? array.Length : writeIndex;
		}

		/// <summary>
		/// Rewinds both cursors; the buffer contents stay until later writes overwrite them.
		/// </summary>
		public void Clear()
		{
			ReadIndex = WriteIndex = 0;
		}

		/// <summary>
		/// After this the buffer is null, so any read or write throws until SetByteArray supplies a
		/// new array.
		/// </summary>
		public void Dispose()
		{
			ReadIndex = WriteIndex = 0;
			buffer = null;
		}

		#region Read

		/// <summary>
		/// Throws before reading anything if fewer than length bytes are readable. Otherwise it
		/// copies byte by byte through the wrapping indexer and advances ReadIndex by length.
		/// </summary>
		public byte[] ReadBytes(int length)
		{
			EnsureReadable(length);

			var array = new byte[length];
			for (int i = 0; i < length; i++)
			{
				byte value = this[ReadIndex];
				ReadIndex += 1;
				array[i] = value;
			}

			return array;
		}

		/// <summary>
		/// Copies positions 0 to WriteIndex-1, ignoring ReadIndex, and then marks everything as
		/// read. If WriteIndex exceeds Length, the wrapped slots are copied again.
		/// </summary>
		public byte[] GetWritedBytes()
		{
			var array = new byte[WriteIndex];
			for (int i = 0; i < WriteIndex; i++)
			{
				array[i] = this[i];
			}

			ReadIndex = WriteIndex;
			return array;
		}

		/// <summary>
		/// Does the same copy into a caller array starting at index, which must have room for
		/// WriteIndex bytes. Unlike the other overload, it leaves ReadIndex unchanged.
		/// </summary>
		public byte[] GetWritedBytes(byte[] target, int index = 0)
		{
			for (int i = 0; i < WriteIndex; i++)
			{
				target[index] = this[i];
				index++;
			}

			return target;
		}

		/// <summary>
		/// 确保有length长度数据可读
		/// </summary>
		private void EnsureReadable(int length)
		{
			if (ReadableCount < length)
				throw new Exception(string.Format("没有长度为{0}可读数据！", length));
		}

		#endregion

		#region Write

		/// <summary>
		/// No capacity is checked here: past Length the indexer wraps and overwrites the earliest
		/// slots.
		/// </summary>
		public void WriteBytes(byte[] bytes)
		{
			foreach (byte b in bytes)
			{
				this[WriteIndex] = b;
				WriteIndex += 1;
			}
		}

		public void WriteBytes(byte[] bytes, int length)
		{
			for (int i = 0; i < length; i++)
			{
				this[WriteIndex] = bytes[i];
				WriteIndex += 1;
			}
		}

		/// <summary>
		/// 手动控制到打包数据起始位置
		/// </summary>
		public void MoveReadIndex(int index)
		{
			ReadIndex = index;
		}

		/// <summary>
		/// 手动控制到打包数据终结埋点
		/// </summary>
		public void MoveWriteIndex(int index)
		{
			WriteIndex = index;
		}

		public void WriteByte(byte b)
		{
			this[WriteIndex] = b;
			WriteIndex += 1;
		}

		public void WriteInt(int value)
		{
			var bytes = ByteUtility.GetBytes(value, IS_LITTLE_ENDIAN);
			WriteBytes(bytes);
		}

		public void WriteLong(long value)
		{
			var bytes = ByteUtility.GetBytes(value, IS_LITTLE_ENDIAN);
			WriteBytes(bytes);
		}

		public void WriteULong(ulong value)
		{
			var bytes = ByteUtility.GetBytes(value, IS_LITTLE_ENDIAN);
			WriteBytes(bytes);
		}

		public void WriteShort(short value)
		{
			var bytes = ByteUtility.GetBytes(value, IS_LITTLE_ENDIAN);
			WriteBytes(bytes);
		}

		public void WriteDouble(double value)
		{
			WriteBytes(ByteUtility.GetBytes(value, IS_LITTLE_ENDIAN));
		}

		public void WriteFloat(float value)
		{
			WriteBytes(ByteUtility.GetBytes(value, IS_LITTLE_ENDIAN));
		}

		/// <summary>
		/// 先写入长度
		/// </summary>
		public void WriteUTFString(string value)
		{
			// The prefix counts UTF-8 bytes, not characters; "ab" is written as 02 00 00 00 61 62.
			var bytes = UTF8.GetBytes(value);

			WriteInt(bytes.Length);
			WriteBytes(bytes);
		}

		#endregion

		#region Read

		public byte ReadByte()
		{
			EnsureReadable(1);
			byte value = this[ReadIndex];
			ReadIndex += 1;
			return value;
		}

		public int ReadInt()
		{
			// Reads the bytes through the loop indexer, so a value straddling the end of the
			// array, or a ReadIndex at or past Length, is decoded from the wrapped slots.
			return ByteUtility.ToInt32(ReadBytes(4), 0, IS_LITTLE_ENDIAN);
		}

		public long ReadLong()
		{
			return ByteUtility.ToInt64(ReadBytes(8), 0, IS_LITTLE_ENDIAN);
		}

		public ulong ReadULong()
		{
			return ByteUtility.ToUInt64(ReadBytes(8), 0, IS_LITTLE_ENDIAN);
		}

		public short ReadShort()
		{
			return ByteUtility.ToInt16(ReadBytes(2), 0, IS_LITTLE_ENDIAN);
		}

		public double ReadDouble()
		{
			return ByteUtility.ToDouble(ReadBytes(8), 0, IS_LITTLE_ENDIAN);
		}

		public float ReadFloat()
		{
			return ByteUtility.ToSingle(ReadBytes(4), 0, IS_LITTLE_ENDIAN);
		}

		/// <summary>
		/// 先读取字符串长度、再读取字符串
		/// </summary>
		public string ReadUTFString()
		{
			int length = ReadInt();
			return ReadUTFString(length);
		}
		public string ReadUTFString(int length)
		{
			string value = null;
			
			// 不环绕可以直接
			int emptyIndex = ReadIndex % Length;
			// The fast path decodes straight from the array when the slice starting at ReadIndex
			// modulo Length stays inside it. For example, Length 16, ReadIndex 20 and length 8
			// give start 4, and 4 + 8 = 12 <= 15. This path does not check ReadableCount, while
			// the wrapped path goes through ReadBytes and throws when data is short.
			if (emptyIndex + length <= Length - 1)
			{
				value = UTF8.GetString(buffer, emptyIndex, length);
				ReadIndex += length;
			}
			else
			{
				value = UTF8.GetString(ReadBytes(length));
			}
			return value;
		}

		#endregion
		private static UTF8Encoding UTF8 { get; } = new UTF8Encoding();
	}
}
