/*
 * Carries two opaque byte blobs, Active and RewardStatus, and serialises them as length-delimited
 * protobuf fields 1 and 2. Both start as ByteString.Empty and the setters reject null through
 * CheckNotNull, so WriteTo and CalculateSize can read Length without null checks. MergeFrom
 * replaces each blob with the bytes read and skips any other field.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using sys = global::System;
using scg = global::System.Collections.Generic;
using pbr = global::Google.Protobuf.Reflection;
namespace Proto {
  public sealed class MagicWeaponFetterDataProto : ProtoMessage<MagicWeaponFetterDataProto>, pb::IMessage<MagicWeaponFetterDataProto> {
    private static readonly pb::MessageParser<MagicWeaponFetterDataProto> _parser = new pb::MessageParser<MagicWeaponFetterDataProto>(() => new MagicWeaponFetterDataProto());

    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<MagicWeaponFetterDataProto> Parser { get { return _parser; } }

    public const int ActiveFieldNumber = 1;
    /// <summary>
    /// Starting at Empty rather than null keeps the Length checks below valid on a fresh instance.
    /// </summary>
    private pb::ByteString active_ = pb::ByteString.Empty;
    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString Active {
      get { return active_; }
      set {
        // A null value throws ArgumentNullException here instead of failing later during
        // serialisation.
        active_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int RewardStatusFieldNumber = 2;
    private pb::ByteString rewardStatus_ = pb::ByteString.Empty;
    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString RewardStatus {
      get { return rewardStatus_; }
      set {
        rewardStatus_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Empty blobs are omitted. Tags are field number << 3 | 2 (length-delimited), giving 10 and
      // 18.
      if (Active.Length != 0) {
        output.WriteRawTag(10);
        output.WriteBytes(Active);
      }
      if (RewardStatus.Length != 0) {
        output.WriteRawTag(18);
        output.WriteBytes(RewardStatus);
      }
    }

    /// <summary>
    /// ComputeBytesSize counts the length prefix plus the data, so a 3-byte blob costs 1 tag + 1
    /// length + 3 = 5 bytes.
    /// </summary>
    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Active.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(Active);
      }
      if (RewardStatus.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(RewardStatus);
      }
      return size;
    }

    /// <summary>
    /// Each matching tag replaces the whole blob, so if a field appears twice only the last
    /// occurrence is kept.
    /// </summary>
    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            Active = input.ReadBytes();
            break;
          }
          case 18: {
            RewardStatus = input.ReadBytes();
            break;
          }
        }
      }
    }

  }
}
