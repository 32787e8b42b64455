/*
 * Packs two to four int keys into one id by scaling each key by a power of ten; for example,
 * GetId(3,25) is 300025.
 */
namespace HotUpdate.Play 
{
	public static class DBId
	{
		public static int GetId(int key1,int key2)
		{
			return key1*100000+key2;
		}
		public static int GetId(int key1,int key2,int key3)
		{
			return key1*10000000+key2*10000+key3;
		}
		public static int GetId(int key1,int key2,int key3,int key4)
		{
			return key1*10000000+key2*1000000+key3*10000+key4;
		}
	}
}
