/*
 * Decodes skill-animation records packed in one byte array. SkillAniDBS.SetSource indexes the
 * array with Split, which records where each record starts by key. Get and GetAll later seek to
 * that offset, call SkillAniDBReader.Read and cache the result in dataPool. Read fills fixed
 * header fields, then loops over typed nodes until the record's length-prefixed end, storing each
 * node in a slot by its type and grouping nodes by their trigger. After the loop each group is
 * sorted with AniNodeComparer and flattened into parallel type and time arrays on the record or on
 * the node that triggers them.
 */
using System.Collections.Generic;

namespace HotUpdate.Play {
    public static class SkillAniDBReader {
        private static readonly AniNodeComparer comparer = new AniNodeComparer();

        /// <summary>
        /// Only these three node types carry an extra friendlyEffect int in the stream, so this
        /// check also controls how many bytes Read consumes.
        /// </summary>
        public static bool CanSetFriendlyEffect(SkillAniType type) {
            return type == SkillAniType.OTHER_CAST || type == SkillAniType.OTHER_CAST1 || type == SkillAniType.OTHER_CAST2;
        }

        public static SkillAniDB Read(ByteBuf buf) {
            // The short counts the bytes after itself, which matches Split skipping pos+len+2.
            // until marks where this record's node loop must stop.
            int len = buf.ReadShort();
            int until = buf.ReadIndex + len;
            var db = new SkillAniDB();
            db.id = buf.ReadInt();
            db.clip = buf.ReadUTFString();
            db.speed = buf.ReadFloat();
            //skill动画结束之后要播放的clip
            db.offClip = buf.ReadUTFString();

            db.readyClip = buf.ReadUTFString();
            db.readyingClip = buf.ReadUTFString();
            db.rushSTime = buf.ReadFloat();
            db.rushTime = buf.ReadFloat();
            db.switchCamera = buf.ReadByte() == 1;
            db.speedChangeAffectAni = buf.ReadByte() == 1;
            db.noSoundSpeed = buf.ReadByte() == 1;
            db.sound = buf.ReadUTFString();
            var triggerNodes = new Dictionary<SkillAniType, List<SkillAniNodeDB>>();
            while (buf.ReadIndex < until) {
                SkillAniType type = (SkillAniType) buf.ReadInt();
                // A shake node has its own layout. It is kept on db.shake and also joins its
                // trigger's group as a plain node, so it is sorted with the others. A later shake
                // replaces db.shake, but every shake still joins its group.
                if (type == SkillAniType.SHAKE) {
                    var shake = new ShakeInfo {
                        amplitude = buf.ReadFloat(),
                        frequency = buf.ReadFloat(),
                        duration = buf.ReadFloat(),
                        trigger = (SkillAniType) buf.ReadInt(),
                        triggerTime = buf.ReadFloat()
                    };
                    db.shake = shake;
                    var node = new SkillAniNodeDB {triggerTime = shake.triggerTime, type = type};
                    if (!triggerNodes.ContainsKey(shake.trigger)) {
                        triggerNodes.Add(shake.trigger, new List<SkillAniNodeDB>());
                    }
                    triggerNodes[shake.trigger].Add(node);
                    continue;
                }

                // Reads time and speed pairs into two parallel arrays. These nodes join no trigger
                // group, and a later one replaces the arrays.
                if (type == SkillAniType.SPEED_CHANGE) {
                    var l = buf.ReadInt();
                    db.speedChange = new float[l];
                    db.speedChangeTime = new float[l];
                    for (int i = 0; i < l; i++) {
                        db.speedChangeTime[i] = buf.ReadFloat();
                        db.speedChange[i] = buf.ReadFloat();
                    }

                    continue;
                }

                // A count followed by that many floats goes into triggerSkill. These nodes join no
                // trigger group.
                if (type == SkillAniType.SKILL) {
                    var l = buf.ReadInt();
                    db.triggerSkill = new float[l];
                    for (int i = 0; i < l; i++) {
                        db.triggerSkill[i] = buf.ReadFloat();
                    }

                    continue;
                }

                // For generic nodes the effect id comes first, then the optional fields chosen by
                // type below. The checks must stay in this order to match the stream.
                var item = new SkillAniNodeDB { type = type, effect = buf.ReadInt() };
                if (CanSetFriendlyEffect(item.type)) {
                    item.friendlyEffect = buf.ReadInt();
                }
                // HIT_AREA nodes have no binder string in the stream.
                if (item.type != SkillAniType.HIT_AREA) {
                    item.binder = buf.ReadUTFString();
                }
                //SkillAniType为HIT_AREA和FLY的节点没有link属性
                if (item.type != SkillAniType.HIT_AREA && item.type != SkillAniType.FLY) {
                    item.link = buf.ReadByte() == 1;
                }

                // Only these three hit types carry a rotate byte.
                if (item.type == SkillAniType.HURT || item.type == SkillAniType.HURT_2ND || item.type == SkillAniType.BLOW_FLY) {
                    item.rotate = buf.ReadByte() == 1;
                }

                if (item.type == SkillAniType.FLY) {
                    item.releaseWaitTimeout = buf.ReadByte() == 1;
                    item.noMove = buf.ReadByte() == 1;
                }

                // Every generic node ends with noSoundSpeed, sound, trigger and triggerTime.
                item.noSoundSpeed = buf.ReadByte() == 1;
                item.sound = buf.ReadUTFString();
                item.trigger = (SkillAniType) buf.ReadInt();
                item.triggerTime = buf.ReadFloat();
                // A later node of the same type overwrites the slot. A type with no slot here is
                // still grouped by its trigger below.
                if (item.type == SkillAniType.CAST_READY) {
                    db.castReady = item;
                } else if (item.type == SkillAniType.CAST_READYING) {
                    db.castReadying = item;
                } else if (item.type == SkillAniType.CAST) {
                    db.cast = item;
                } else if (item.type == SkillAniType.OTHER_CAST) {
                    db.otherCast = item;
                } else if (item.type == SkillAniType.OTHER_CAST1) {
                    db.otherCast1 = item;
                } else if (item.type == SkillAniType.OTHER_CAST2) {
                    db.otherCast2 = item;
                } else if (item.type == SkillAniType.FLY) {
                    db.fly = item;
                } else if (item.type == SkillAniType.HIT_AREA) {
                    db.hitArea = item;
                } else if (item.type == SkillAniType.HURT) {
                    db.hurt = item;
                } else if (item.type == SkillAniType.HURT_2ND) {
                    db.hurt2ND = item;
                } else if (item.type == SkillAniType.BLOW_FLY) {
                    db.blowFly = item;
                } else if (item.type == SkillAniType.DASH) {
                    db.dash = item;
                }

                // Nodes triggered by NONE, CLIP_READY or CLIP_READYING join no group.
                if (item.trigger != SkillAniType.NONE && item.trigger != SkillAniType.CLIP_READY && item.trigger != SkillAniType.CLIP_READYING) {
                    if (!triggerNodes.ContainsKey(item.trigger)) {
                        triggerNodes.Add(item.trigger, new List<SkillAniNodeDB>());
                    }

                    triggerNodes[item.trigger].Add(item);
                }
            }

            // Each group is sorted, then split into matching type and time arrays. Nodes at times
            // 0.5, -1 and 0.2 come out ordered 0.2, 0.5, -1.
            foreach (var kv in triggerNodes) {
                if (kv.Value.Count > 1) {
                    kv.Value.Sort(comparer);
                }

                var types = new SkillAniType[kv.Value.Count];
                var times = new float[kv.Value.Count];
                for (int i = 0; i < kv.Value.Count; i++) {
                    types[i] = kv.Value[i].type;
                    times[i] = kv.Value[i].triggerTime;
                }

                // The CLIP group is stored on the record itself rather than on a node.
                if (kv.Key == SkillAniType.CLIP) {
                    db.triggeredType = types;
                    db.triggeredTime = times;
                    continue;
                }

                // These groups attach to the node slot of the trigger's type that the loop filled.
                // Groups keyed by any other type are not stored.
                if (kv.Key == SkillAniType.CAST) {
                    db.cast.triggeredType = types;
                    db.cast.triggeredTime = times;
                }

                if (kv.Key == SkillAniType.FLY) {
                    db.fly.triggeredType = types;
                    db.fly.triggeredTime = times;
                }

                if (kv.Key == SkillAniType.HIT_AREA) {
                    db.hitArea.triggeredType = types;
                    db.hitArea.triggeredTime = times;
                }

                if (kv.Key == SkillAniType.HURT) {
                    db.hurt.triggeredType = types;
                    db.hurt.triggeredTime = times;
                }
            }

            return db;
        }
    }

    public class AniNodeComparer : IComparer<SkillAniNodeDB> {
        /// <summary>
        /// Negative trigger times sort after every non-negative one, and two negatives compare
        /// equal. Non-negative times sort in ascending order.
        /// </summary>
        public int Compare(SkillAniNodeDB f, SkillAniNodeDB s) {
            if (f.triggerTime < 0f) {
                if (s.triggerTime >= 0f) {
                    return 1;
                }

                return 0;
            }

            if (s.triggerTime < 0f) {
                return -1;
            }

            if (f.triggerTime > s.triggerTime) {
                return 1;
            }

            return -1;
        }
    }

    /// <summary>
    /// 这个类为兼容其他类在一个字节数组中存放多条数据
    /// </summary>
    public partial class SkillAniDBS : AbsDBS<SkillAniDB> {
        /// <summary>
        /// dataPool caches decoded records by key. positions maps each key to the byte offset of
        /// its record's length prefix in source.
        /// </summary>
        private readonly Dictionary<int, SkillAniDB> dataPool = new Dictionary<int, SkillAniDB>();
        private byte[] source;
        private Dictionary<int, int> positions;
        private ByteBuf buf;

        public override int Count {
            get {
                if (positions == null) {
                    return 0;
                }

                return positions.Count;
            }
        }


        /// <summary>
        /// Null or empty bytes set Ready to false and keep the old index. Passing the same array
        /// reference again does nothing, because the check compares references, not contents. When
        /// AnalyseAtUse is false, every record is decoded up front.
        /// </summary>
        public override void SetSource(byte[] bytes) {
            if (bytes == null || bytes.Length == 0) {
                Ready = false;
                return;
            }

            if (source != bytes) {
                source = bytes;
                dataPool.Clear();
                // Split rebuilds buf, so it reads from the current source.
                Split();
                if (!AnalyseAtUse) {
                    GetAll();
                }

                Ready = true;
            }
        }

        /// <summary>
        /// Returns a cached record if there is one. Otherwise it trims the cache, seeks to the
        /// record and decodes it. A key that is not indexed returns null.
        /// </summary>
        public override SkillAniDB Get(int key) {
            // ReSharper disable once InconsistentlySynchronizedField
            if (dataPool.TryGetValue(key, out var v)) {
                return v;
            }

            if (positions != null && positions.TryGetValue(key, out int pos)) {
                DeleteOverflow();
                buf.MoveReadIndex(pos);
                v = SkillAniDBReader.Read(buf);
                //非游戏中可能不需要缓存
                dataPool.Add(key, v);
                return v;
            }

            return null;
        }

        /// <summary>
        /// Decodes every indexed record not yet cached and returns the cache dictionary itself, not
        /// a copy. It needs SetSource to have built positions first.
        /// </summary>
        public override Dictionary<int, SkillAniDB> GetAll() {
            foreach (var item in positions) {
                if (!dataPool.ContainsKey(item.Key)) {
                    buf.MoveReadIndex(item.Value);
                    var v = SkillAniDBReader.Read(buf);
                    dataPool.Add(item.Key, v);
                }
            }

            return dataPool;
        }

        /// <summary>
        /// Returns a copy of the indexed keys, or null before any source has been set.
        /// </summary>
        public override int[] GetKeys() {
            if (positions == null) {
                return null;
            }

            var keys = new int[positions.Count];
            positions.Keys.CopyTo(keys, 0);
            return keys;
        }

        public override bool Has(int key) {
            return positions.ContainsKey(key);
        }

        /// <summary>
        /// Clears the index, the cache and the buffer, and marks the store not ready.
        /// </summary>
        public override void Dispose() {
            source = null;
            if (positions != null) {
                positions.Clear();
            }

            dataPool.Clear();
            if (buf != null) {
                buf.Dispose();
                buf = null;
            }

            Ready = false;
        }

        /// <summary>
        /// Trimming starts only when the cache holds more than 1.5 times Size. It then removes
        /// entries in key order until no more than Size remain. With Size 100, 151 entries drop to
        /// 100.
        /// </summary>
        private void DeleteOverflow() {
            if (dataPool.Count > Size * 1.5f) {
                int[] keys = new int[dataPool.Count];
                dataPool.Keys.CopyTo(keys, 0);
                for (int i = 0, len = keys.Length; i < len; i++) {
                    if (dataPool.Count <= Size) {
                        break;
                    }

                    dataPool.Remove(keys[i]);
                }
            }
        }

        /// <summary>
        /// Each record starts with a short length and then an int key, and pos is the offset of
        /// that short. The next record begins at pos+2+len. A duplicate key makes Dictionary.Add
        /// throw.
        /// </summary>
        private void Split() {
            if (buf != null) {
                buf.Dispose();
            }
            buf = new ByteBuf(source);

            if (positions == null) {
                positions = new Dictionary<int, int>();
            } else {
                positions.Clear();
            }

            while (buf.ReadableCount > 0) {
                int pos = buf.ReadIndex;
                int len = buf.ReadShort();
                int key = buf.ReadInt();
                positions.Add(key, pos);
                buf.MoveReadIndex(pos + len + 2);
            }
        }
    }
}
