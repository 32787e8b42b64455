/*
 * Fixed-layout key/value records read from a ByteBuf. Each constructor reads an int key, then a
 * value of int, long or BigInt, so the fields must appear in the buffer in that order.
 */
using AOT;

namespace HotUpdate
{
	// 基础数据格式，都不要使用float，只能用double
	public struct KeyValue1
	{
		public int key;
		public int value;

		public KeyValue1(ByteBuf buf)
		{
			key = buf.ReadInt();
			value = buf.ReadInt();
		}
	}

	public struct KeyValue2
	{
		public int key;
		public long value;

		public KeyValue2(ByteBuf buf)
		{
			key = buf.ReadInt();
			value = buf.ReadLong();
		}
	}

	public struct KeyValue3
	{
		public int key;
		public BigInt value;

		public KeyValue3(ByteBuf buf)
		{
			key = buf.ReadInt();
			value = BigInt.Decode(buf);
		}
	}
}
