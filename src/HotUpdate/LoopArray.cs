/*
 * Fixed array whose protected indexer wraps indices at or past its length, letting a subclass use
 * ever-growing positions over the same storage.
 */
namespace HotUpdate
{
	/// <summary>
	/// 块循环使用的特殊缓冲区，当索引大于缓冲区长度时，将进行循环取值
	/// </summary>
	public class LoopArray<T>
	{
		protected T[] buffer;

		public int Length => buffer.Length;

		protected LoopArray(int length)
		{
			buffer = new T[length];
		}

		protected LoopArray(T[] array)
		{
			buffer = array;
		}

		protected T this[int index]
		{
			get
			{
				if (index < buffer.Length)
				{
					return buffer[index];
				}

				// For example, Length 8 and index 10 map to slot 2; negative indices are not
				// wrapped and throw.
				int _index = index % buffer.Length;
				return buffer[_index];
			}
			set
			{
				if (index < buffer.Length)
				{
					buffer[index] = value;
				}
				else
				{
					int _index = index % buffer.Length;
					buffer[_index] = value;
				}
			}
		}

		protected void SetBuffer(T[] buffer)
		{
			this.buffer = buffer;
		}
	}
}
