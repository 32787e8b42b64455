/*
 * Keeps one static registry of loaded table containers, keyed by the type name of the row type.
 * Each load method creates the container, initializes it and registers it before any bytes arrive.
 * It then feeds the bytes through SetSource, either from DBLoadCenter in bundle mode or from a
 * TextAsset through AssetModule. The group variants also register the container inside a
 * CompositeDBS stored under the base row type's name. Lookups cast the entry back to AbsDBS<T> and
 * mostly return default or null until it is Ready.
 */
using System;
using System.Collections.Generic;
using AOT;
using HotUpdate.Asset;
using UnityEngine;

namespace HotUpdate
{
    public static class DB
    {
        /// <summary>
        /// Read once in the static constructor, so a later change to AssetHelper.IsLoadFromBundle
        /// does not switch the load path.
        /// </summary>
        private static readonly bool isLoadFromBundle;
        /// <summary>
        /// Group loads add two entries: the concrete row type's container, and a CompositeDBS under
        /// the base type's name.
        /// </summary>
        private static readonly Dictionary<string, IDBS> dbs;
        
        static DB()
        {
            dbs = new Dictionary<string, IDBS>();
            isLoadFromBundle = AssetHelper.IsLoadFromBundle;
        }
        

        /// <summary>
        /// Checks registration only, so it is already true while an async load is still pending.
        /// </summary>
        public static bool HasDBS<T>() where T : new()
        {
            return dbs.ContainsKey(TypeUtil.GetTypeName(typeof(T)));
        }

        public static void LoadDBAsync<T, T1>(string path, bool analyseAtUse = true, int size = 10, Action<bool> onLoaded = null)
                where T : new()
                where T1 : AbsDBS<T>, new()
        {
            var t = typeof(T);
            var name = TypeUtil.GetTypeName(t);

            // A registered name, even one still loading, reports true one frame later via
            // Timer.FrameOnce without checking Ready.
            if (dbs.ContainsKey(name))
            {
                Timer.FrameOnce(1, () => { onLoaded?.Invoke(true); });

                return;
            }

            var db = new T1();
            db.Initialize(analyseAtUse, size);
            // Registering before the load starts makes repeated calls during the load take the
            // early return above.
            dbs[name] = db;

            if (isLoadFromBundle)
            {
                DBLoadCenter.LoadAsync(path, db, onLoaded);
            }
            else
            {
                Singleton<AssetModule>.Ins.LoadAsync<TextAsset>(path, (id, asset) =>
                {
                    if (asset != null)
                    {
                        try
                        {
                            // A parse exception is only logged; the entry stays registered and
                            // onLoaded still receives true.
                            db.SetSource(asset.bytes);
                        }
                        catch (Exception e)
                        {
                            LogUtil.LogError("加载DB异常：" + name + "\n异常信息：" + e.Message);
                        }

                        // The TextAsset is released once its bytes are handed to the container.
                        Singleton<AssetModule>.Ins.Release(id, true);
                    }
                    else
                    {
                        // A missing asset disposes and unregisters the container, so a later call
                        // can try again.
                        db.Dispose();
                        dbs.Remove(name);
                    }

                    onLoaded?.Invoke(asset != null);
                });                
            }
        }
        
        /// <summary>
        /// Synchronous twin of LoadDBAsync with the same register-then-load order; it reports
        /// nothing to the caller.
        /// </summary>
        public static void LoadDB<T, T1>(string path, bool analyseAtUse = true, int size = 10)
            where T : new() 
            where T1 : AbsDBS<T>, new()
        {
            var name = TypeUtil.GetTypeName(typeof(T));
            
            if (dbs.ContainsKey(name)) return;

            var db = new T1();
            db.Initialize(analyseAtUse, size);
            dbs[name] = db;

            byte[] bytes = null;
            if (isLoadFromBundle)
            {
                // Returns null when the bundle or the asset inside it cannot be loaded, which
                // leads to the unregister branch below.
                bytes = DBLoadCenter.Load(path);
            }
            else
            {
                var asset = Singleton<AssetModule>.Ins.Load<TextAsset>(path);
                if (asset != null)
                {
                    bytes = asset.bytes;
                    Singleton<AssetModule>.Ins.Release(path, true);
                }                
            }

            if (bytes != null)
            {
                try
                {
                    db.SetSource(bytes);
                }
                catch (Exception e)
                {
                    LogUtil.LogError("加载DB异常：" + name + "\n异常信息：" + e.Message);
                }
            }
            else
            {
                db.Dispose();
                dbs.Remove(name);
            }

        }
        
        /// <summary>
        /// T is the shared base row type, T1 the concrete row type and T2 its container; the
        /// container is stored under T1's name.
        /// </summary>
        public static void LoadGroupDBAsync<T, T1, T2>(string path, bool analyseAtUse = true, int size = 10, Action<bool> onLoaded = null) 
            where T : IDB, new()
            where T1 : T, new()
            where T2 : AbsDBS<T1>, new()
        {
            var t = typeof(T1);
            var name = TypeUtil.GetTypeName(t);

            if (dbs.ContainsKey(name))
            {
                Timer.FrameOnce(1, () => { onLoaded?.Invoke(true); });

                return;
            }
            
            var db = new T2();
            db.Initialize(analyseAtUse, size);
            dbs[name] = db;
            
            // The composite for T is created on the first group load of that base type and is
            // always initialized with size 10, whatever size was passed.
            if (!dbs.TryGetValue(TypeUtil.GetTypeName(typeof(T)), out var dbsBase))
            {
                var dbs_ = new CompositeDBS<T>();
                dbs_.Initialize(analyseAtUse, 10);   
                dbs.Add(TypeUtil.GetTypeName(typeof(T)), dbs_);
                dbsBase = dbs_;
            }
            
            // If T's name is already registered as something other than CompositeDBS<T>, the cast
            // yields null and AddDBS throws.
            var composite = dbsBase as CompositeDBS<T>;
            // In the async path the container joins the composite before its data arrives.
            composite.AddDBS(db);

            if (isLoadFromBundle)
            {
                DBLoadCenter.LoadAsync(path, db, onLoaded);
            }
            else
            {
                Singleton<AssetModule>.Ins.LoadAsync<TextAsset>(path, (id, asset) =>
                {
                    if (asset != null)
                    {
                        try
                        {
                            db.SetSource(asset.bytes);
                        }
                        catch (Exception e)
                        {
                            LogUtil.LogError("加载DB异常：" + name + "\n异常信息：" + e.Message);
                        }

                        Singleton<AssetModule>.Ins.Release(id, true);
                    }
                    else
                    {
                        // Here the container is disposed, but it stays in dbs and in the
                        // composite.
                        db.Dispose();
                    }

                    onLoaded?.Invoke(asset != null);
                });                
            }
        }
        
        public static void LoadGroupDB<T, T1, T2>(string path, bool analyseAtUse = true, int size = 10)
            where T : IDB, new()
            where T1 : T, new()
            where T2 : AbsDBS<T1>, new()
        {
            var name = TypeUtil.GetTypeName(typeof(T1));

            if (dbs.ContainsKey(name)) return;
            
            var db = new T2();
            db.Initialize(analyseAtUse, size);
            dbs[name] = db;
            
            if (!dbs.TryGetValue(TypeUtil.GetTypeName(typeof(T)), out var dbsBase))
            {
                var dbs_ = new CompositeDBS<T>();
                dbs_.Initialize(analyseAtUse, 10);   
                dbs.Add(TypeUtil.GetTypeName(typeof(T)), dbs_);
                dbsBase = dbs_;
            }
            
            var composite = dbsBase as CompositeDBS<T>;

            byte[] bytes = null;
            if (isLoadFromBundle)
            {
                bytes = DBLoadCenter.Load(path);
            }
            else
            {
                var asset = Singleton<AssetModule>.Ins.Load<TextAsset>(path);
                if (asset != null)
                {
                    bytes = asset.bytes;
                    Singleton<AssetModule>.Ins.Release(path, true);
                }                
            }

            if (bytes != null)
            {
                try
                {
                    db.SetSource(bytes);
                }
                catch (Exception e)
                {
                    LogUtil.LogError("加载DB异常：" + name + "\n异常信息：" + e.Message);
                }
                
                // In the sync path the container joins the composite only after bytes were found.
                composite.AddDBS(db);
            }
            else
            {
                db.Dispose();
                dbs.Remove(name);
            }

        }

        /// <summary>
        /// Returns default(T) when no container is registered under T's name or it is not Ready
        /// yet.
        /// </summary>
        public static T Get<T>(int key) where T : new()
        {
            T data = default;
            var name = TypeUtil.GetTypeName(typeof(T));
            
            if (dbs.TryGetValue(name, out var db))
            {
                var db_ = db as AbsDBS<T>;

                if (db_.Ready)
                {
                    data = db_.Get(key);
                }
            }

            return data;
        }

        public static Dictionary<int, T> GetAll<T>() where T : new()
        {
            var name = TypeUtil.GetTypeName(typeof(T));
            
            if (dbs.TryGetValue(name, out var db))
            {
                var db_ = db as AbsDBS<T>;
                
                // Lazily parsed tables have no complete row set, so this throws instead of
                // returning a partial dictionary.
                if (db_.AnalyseAtUse)
                {
                    throw new Exception("解析模式是调用时才解析，无法获取全部数据：" + name);
                }
                
                if (db_.Ready)
                {
                    return db_.GetAll();
                }
            }

            // Null means the table is either not registered or not Ready.
            return null;
        }

        public static int[] GetKeys<T>() where T : new()
        {
            var name = TypeUtil.GetTypeName(typeof(T));
            
            if (dbs.TryGetValue(name, out var db))
            {
                var db_ = db as AbsDBS<T>;
                
                if (db_.AnalyseAtUse)
                {
                    throw new Exception("解析模式是调用时才解析，无法获取全部Key值：" + name);
                }
                
                if (db_.Ready)
                {
                    return db_.GetKeys();
                }
            }

            return null;
        }

        public static int GetCount<T>() where T : new()
        {
            int count = 0;
            var name = TypeUtil.GetTypeName(typeof(T));
            
            if (dbs.TryGetValue(name, out var db))
            {
                var db_ = db as AbsDBS<T>;
                // Unlike the other getters, this does not check Ready itself; the container's
                // Count decides.
                count = db_.Count;
            }
            
            return count;
        }

        public static bool Clear<T>() where T : new()
        {
            var name = TypeUtil.GetTypeName(typeof(T));
            
            if (dbs.TryGetValue(name, out var db))
            {
                var db_ = db as AbsDBS<T>;
                
                // Only a Ready table is removed, so one that is still loading or failed to parse
                // stays registered and the call returns false.
                if (db_.Ready)
                {
                    db_.Dispose();
                    dbs.Remove(name);
                    return true;
                }
            }
            return false;
        }
    }
}
