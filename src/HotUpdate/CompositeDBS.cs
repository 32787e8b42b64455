/*
 * Layers several typed config tables behind one read interface for a common base type. Lookups
 * search the tables from the most recently added back to the first, so a later table's entry for a
 * key hides earlier ones. Each table is wrapped in a node that returns its rows as the base type.
 * Only Get, GetAll and Dispose are usable; the other members throw NotSupportedException, and
 * Count is always 0.
 */
using System.Collections.Generic;

namespace HotUpdate
{
	public class CompositeDBS<T> : AbsDBS<T> where T : new()
	{
		private List<IDBSNode> dbsPool = new List<IDBSNode>();

		public override int Count => 0;

		public override void SetSource(byte[] bytes)
		{
			throw new System.NotSupportedException();
		}

		public override bool Has(int key)
		{
			throw new System.NotSupportedException();
		}

		public override int[] GetKeys()
		{
			throw new System.NotSupportedException();
		}

		public override T Get(int key)
		{
			for (int i = dbsPool.Count - 1; i >= 0; i--)
			{
				if (dbsPool[i].Has(key))
				{
					return dbsPool[i].Get(key);
				}
			}

			return default;
		}

		public override Dictionary<int, T> GetAll()
		{
			Dictionary<int, T> all = new Dictionary<int, T>();
			// Walks newest first and skips keys already taken, so GetAll gives the same row per
			// key as Get; a table whose GetKeys returns null is skipped.
			for (int i = dbsPool.Count - 1; i >= 0; i--)
			{
				IDBSNode dbs = dbsPool[i];
				int[] keys = dbs.GetKeys();
				if (keys != null)
				{
					for (int j = 0, n = keys.Length; j < n; j++)
					{
						if (!all.ContainsKey(keys[j]))
						{
							all.Add(keys[j], dbs.Get(keys[j]));
						}
					}
				}
			}

			return all;
		}

		interface IDBSNode
		{
			bool Has(int key);
			T Get(int key);
			int[] GetKeys();
		}

		private class DBSNode<T1> : IDBSNode where T1 : T, new()
		{
			private AbsDBS<T1> dbs;

			public void SetDBS(AbsDBS<T1> dbs)
			{
				this.dbs = dbs;
			}

			public bool Has(int key)
			{
				return dbs.Has(key);
			}

			public T Get(int key)
			{
				return dbs.Get(key);
			}

			public int[] GetKeys()
			{
				return dbs.GetKeys();
			}
		}

		public void AddDBS<T1>(AbsDBS<T1> dbs)
			where T1 : T, new ()
		{
			DBSNode<T1> node = new DBSNode<T1>();
			node.SetDBS(dbs);
			dbsPool.Add(node);
			Ready = true;
		}

		public override void Dispose()
		{
			if (dbsPool != null)
			{
				dbsPool.Clear();
				dbsPool = null;
			}

			Ready = false;
		}
	}
}
