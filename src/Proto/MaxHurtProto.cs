using System;
using ProtoBuf;

namespace Proto
{
    /// <summary>
    /// One best-damage entry of GodProtectDungeonProto.MaxHurt. No field of it is read by the client,
    /// so it holds none, and protobuf-net skips whatever the server sends in it.
    /// </summary>
    [Serializable, ProtoContract(Name = @"MaxHurtProto")]
	public partial class MaxHurtProto
	{
	}
}
