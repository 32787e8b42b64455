/*
 * Groups culled static instances into pooled StaticRenderBatch objects for instanced drawing.
 * Combine reads each index from StaticRenderManager.CurrentAllInfos, skips missing or inactive
 * nodes (and non-GPU-instance ones when asked), and puts each into the before-opaque or
 * after-opaque list. Shadows split by cutoff; the lit pass splits by render queue against
 * AlphaTest. For each list a dictionary maps a mesh to a BatchLinked holding up to 16 positions of
 * that list's batches using the mesh, and a new instance tries those batches before a new batch is
 * opened. Each Combine returns the previous batches to the pool, resets the dictionary entries to
 * empty instead of removing them, and TimeCleanup drops keys whose mesh has been destroyed.
 */
using System.Collections.Generic;
using AOT;
using UnityEngine;

namespace HotUpdate.Render
{
    public class StaticRenderCombine
    {
        /// <summary>
        /// Mesh to positions in beforeOpaqueList; afterHelpDictionary does the same for
        /// afterOpaqueList.
        /// </summary>
        private readonly Dictionary<Mesh, BatchLinked> helpDictionary = new Dictionary<Mesh, BatchLinked>();
        private readonly Dictionary<Mesh, BatchLinked> afterHelpDictionary = new Dictionary<Mesh, BatchLinked>();
        private readonly ObjectPool<StaticRenderBatch> batchPool;
        private readonly List<StaticRenderBatch> beforeOpaqueList = new List<StaticRenderBatch>();
        private readonly List<StaticRenderBatch> afterOpaqueList = new List<StaticRenderBatch>();
        /// <summary>
        /// Each mesh with a key in either dictionary, listed once; Clear walks it to reset entries
        /// and TimeCleanup to find destroyed meshes.
        /// </summary>
        private readonly List<Mesh> allMeshList = new List<Mesh>(128);
        /// <summary>
        /// Collects destroyed meshes first so allMeshList is not changed while it is being
        /// enumerated.
        /// </summary>
        private readonly List<Mesh> tempList = new List<Mesh>(128);

        /// <summary>
        /// Both lists are valid only until the next Combine, which gives their batches back to the
        /// pool.
        /// </summary>
        public List<StaticRenderBatch> CombineBeforeOpaqueList => beforeOpaqueList;

        public List<StaticRenderBatch> CombineAfterOpaqueList => afterOpaqueList;

        public StaticRenderCombine()
        {
            // Both delegates handed to the pool call Clear, so a batch taken from it holds no old
            // instance indices.
            batchPool = new ObjectPool<StaticRenderBatch>(() => new StaticRenderBatch(), 0, 1024,
                delegate (StaticRenderBatch o) { o.Clear(); }, null, delegate (StaticRenderBatch o) { o.Clear(); });
        }

        public void TimeCleanup()
        {
            tempList.Clear();
            foreach (var mesh in allMeshList)
            {
                // Unity's bool conversion is false for a destroyed mesh, so this picks keys whose
                // mesh no longer exists.
                if (!mesh)
                {
                    tempList.Add(mesh);
                }
            }

            foreach (var mesh in tempList)
            {
                helpDictionary.Remove(mesh);
                afterHelpDictionary.Remove(mesh);
                allMeshList.Remove(mesh);
            }
        }

        public void Combine(List<int> cullResult, bool isShadow, bool onlyGpuInstance)
        {
            // Returns the last call's batches to the pool, so batches from an earlier result must
            // not be used after this.
            Clear();
            var staticRenderManager = Singleton<StaticRenderManager>.Ins;
            for (var i = 0; i < cullResult.Count; i++)
            {
                var index = cullResult[i];
                var info = staticRenderManager.CurrentAllInfos[index];
                if (info.Node && info.Node.activeSelf)
                {
                    if (onlyGpuInstance && !info.GpuInstance)
                    {
                        continue;
                    }

                    List<StaticRenderBatch> toBeAdded;
                    if (isShadow)
                    {
                        toBeAdded = info.Cutoff > 0f ? afterOpaqueList : beforeOpaqueList;
                    }
                    else
                    {
                        // RenderQueue.AlphaTest is 2450, so a Geometry material (2000) goes to the
                        // before list, and alpha-test (2450) or transparent (3000) materials go to
                        // the after list.
                        toBeAdded = info.SharedMaterial.renderQueue >= (int)UnityEngine.Rendering.RenderQueue.AlphaTest
                            ? afterOpaqueList
                            : beforeOpaqueList;
                    }

                    StaticRenderBatch batch;
                    // The dictionary must match the chosen list, because the positions it stores
                    // index into that list.
                    var linkDictionary = toBeAdded == afterOpaqueList ? afterHelpDictionary : helpDictionary;
                    var has = linkDictionary.TryGetValue(info.SharedMesh, out BatchLinked linked);
                    // After Clear an entry can exist but be empty (has true, HasValue false); then
                    // the search is skipped and the code below still takes the `has` path.
                    if (has && linked.HasValue)
                    {
                        var length = linked.Size - 1;
                        var find = false;
                        // The search runs newest batch first and takes the first batch that
                        // accepts the instance.
                        for (var batchIndex = length; batchIndex >= 0; batchIndex--)
                        {
                            batch = toBeAdded[linked[batchIndex]];
                            if (isShadow)
                            {
                                if (batch.ShadowCombine(info))
                                {
                                    find = true;
                                    break;
                                }
                                else
                                {
                                    // In the shadow pass only ShadowCombine is tried; continue
                                    // skips the lit-pass Combine below.
                                    continue;
                                }
                            }

                            if (batch.Combine(info))
                            {
                                find = true;
                                break;
                            }
                        }

                        if (find) continue;
                    }

                    // Its position is toBeAdded.Count before the Add at the end, which is why that
                    // count is stored as the link value.
                    batch = Take();
                    batch.Init(info);
                    if (has)
                    {
                        // A mesh can have at most 16 batches per list. For example, one mesh
                        // spread over 17 lightmap indices makes AddValue throw
                        // IndexOutOfRangeException on the 17th.
                        linked.AddValue((ushort)toBeAdded.Count);
                        // BatchLinked is a struct and TryGetValue gave out a copy, so the updated
                        // value must be written back.
                        linkDictionary[info.SharedMesh] = linked;
                    }
                    else
                    {
                        BatchLinked single = default;
                        single.AddValue((ushort)toBeAdded.Count);
                        // Adds the mesh only if neither dictionary knows it, so a mesh used in
                        // both lists is listed once.
                        if (!helpDictionary.ContainsKey(info.SharedMesh) && !afterHelpDictionary.ContainsKey(info.SharedMesh))
                            allMeshList.Add(info.SharedMesh);
                        linkDictionary.Add(info.SharedMesh, single);
                    }

                    toBeAdded.Add(batch);
                }
            }
        }

        private void Clear()
        {
            foreach (var item in beforeOpaqueList)
            {
                batchPool.Restore(item);
            }

            foreach (var item in afterOpaqueList)
            {
                batchPool.Restore(item);
            }

            beforeOpaqueList.Clear();
            afterOpaqueList.Clear();
            // The indexer setter adds a missing key, so after this every listed mesh has an empty
            // entry in both dictionaries.
            foreach (var mesh in allMeshList)
            {
                helpDictionary[mesh] = BatchLinked.Zero;
                afterHelpDictionary[mesh] = BatchLinked.Zero;
            }
        }

        private StaticRenderBatch Take()
        {
            return batchPool.Take();
        }
    }

    /// <summary>
    /// A fixed list of up to 16 ushort batch positions kept in the fields a to p, so it is a value
    /// type with no array. Size counts the slots in use, and default is empty.
    /// </summary>
    internal struct BatchLinked
    {
        public static BatchLinked Zero { get; } = default;

        public readonly bool HasValue => size > 0;

        public readonly byte Size => size;

        private byte size;

        private ushort a;
        private ushort b;
        private ushort c;
        private ushort d;
        private ushort e;
        private ushort f;
        private ushort g;
        private ushort h;
        private ushort i;
        private ushort j;
        private ushort k;
        private ushort l;
        private ushort m;
        private ushort n;
        private ushort o;
        private ushort p;

        /// <summary>
        /// When empty, size - 1 is -1, which the indexer rejects with IndexOutOfRangeException.
        /// </summary>
        public readonly ushort GetLast()
        {
            return this[size - 1];
        }

        /// <summary>
        /// Only the count is reset; the old slot values stay until AddValue overwrites them.
        /// </summary>
        public void Clear()
        {
            size = 0;
        }

        /// <summary>
        /// When 16 values are held, the setter throws before size is incremented, so size stays at
        /// 16.
        /// </summary>
        public void AddValue(ushort value)
        {
            this[size] = value;
            size++;
        }

        /// <summary>
        /// The index is checked against the 16 slots and not against Size, so reading past Size
        /// returns stale values.
        /// </summary>
        public ushort this[int index]
        {
            readonly get
            {
                return index switch
                {
                    0 => a,
                    1 => b,
                    2 => c,
                    3 => d,
                    4 => e,
                    5 => f,
                    6 => g,
                    7 => h,
                    8 => i,
                    9 => j,
                    10 => k,
                    11 => l,
                    12 => m,
                    13 => n,
                    14 => o,
                    15 => p,
                    _ => throw new System.IndexOutOfRangeException("Invalid index! 统一物件烘培贴图过于分散, 请检查"),
                };
            }

            set
            {
                switch (index)
                {
                    case 0:
                        {
                            a = value;
                            break;
                        }

                    case 1:
                        {
                            b = value;
                            break;
                        }

                    case 2:
                        {
                            c = value;
                            break;
                        }

                    case 3:
                        {
                            d = value;
                            break;
                        }

                    case 4:
                        {
                            e = value;
                            break;
                        }

                    case 5:
                        {
                            f = value;
                            break;
                        }

                    case 6:
                        {
                            g = value;
                            break;
                        }

                    case 7:
                        {
                            h = value;
                            break;
                        }

                    case 8:
                        {
                            i = value;
                            break;
                        }

                    case 9:
                        {
                            j = value;
                            break;
                        }

                    case 10:
                        {
                            k = value;
                            break;
                        }

                    case 11:
                        {
                            l = value;
                            break;
                        }

                    case 12:
                        {
                            m = value;
                            break;
                        }

                    case 13:
                        {
                            n = value;
                            break;
                        }

                    case 14:
                        {
                            o = value;
                            break;
                        }

                    case 15:
                        {
                            p = value;
                            break;
                        }

                    default:
                        throw new System.IndexOutOfRangeException("Invalid index!");
                }
            }
        }
    }
}
