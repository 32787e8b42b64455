/*
 * Holds five scalar values for one magic weapon record and converts them to and from the protobuf
 * wire format. WriteTo and CalculateSize walk the fields in the same order and apply the same
 * skip-if-default test, so the size CalculateSize returns matches the bytes WriteTo emits, and a
 * change to one must be mirrored in the other. MergeFrom reads tags until the input ends and
 * assigns each known field, overwriting any value already held.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using sys = global::System;
using scg = global::System.Collections.Generic;
using pbr = global::Google.Protobuf.Reflection;
namespace Proto {
  public sealed class MagicWeaponDataProto : ProtoMessage<MagicWeaponDataProto>, pb::IMessage<MagicWeaponDataProto> {
    private static readonly pb::MessageParser<MagicWeaponDataProto> _parser = new pb::MessageParser<MagicWeaponDataProto>(() => new MagicWeaponDataProto());

    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<MagicWeaponDataProto> Parser { get { return _parser; } }

    public const int IdFieldNumber = 1;
    private int id_;
    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    public const int ActiveFieldNumber = 2;
    private bool active_;
    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Active {
      get { return active_; }
      set {
        active_ = value;
      }
    }

    public const int StarFieldNumber = 3;
    private int star_;
    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public int Star {
      get { return star_; }
      set {
        star_ = value;
      }
    }

    public const int ResonanceFieldNumber = 4;
    private int resonance_;
    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public int Resonance {
      get { return resonance_; }
      set {
        resonance_ = value;
      }
    }

    public const int SublimationFieldNumber = 5;
    private int sublimation_;
    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public int Sublimation {
      get { return sublimation_; }
      set {
        sublimation_ = value;
      }
    }

    /// <summary>
    /// Writes only fields whose value differs from its default (0 or false). Each is preceded by a
    /// one-byte tag equal to the field number shifted left three bits, OR wire type 0 (varint): Id
    /// 1&lt;&lt;3 = 8, Active 16, Star 24, Resonance 32, Sublimation 40. A reader therefore cannot
    /// tell an absent field from a zero.
    /// </summary>
    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Id != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Id);
      }
      if (Active != false) {
        output.WriteRawTag(16);
        output.WriteBool(Active);
      }
      if (Star != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Star);
      }
      if (Resonance != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(Resonance);
      }
      if (Sublimation != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(Sublimation);
      }
    }

    /// <summary>
    /// The sum must track WriteTo exactly. Each present field costs one tag byte, since every field
    /// number is below 16, plus its varint length. For example, Star = 300 costs 1 + 2 = 3 bytes,
    /// while a negative Int32 takes 10 varint bytes.
    /// </summary>
    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      if (Active != false) {
        // A bool is always one varint byte, so tag plus value is 2.
        size += 1 + 1;
      }
      if (Star != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Star);
      }
      if (Resonance != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Resonance);
      }
      if (Sublimation != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Sublimation);
      }
      return size;
    }

    /// <summary>
    /// ReadTag returns 0 once the input is exhausted, which ends the loop. Unknown tags go to the
    /// default branch and are skipped rather than stored, and that includes a known field number
    /// arriving with a different wire type. A field repeated in the stream keeps its last value.
    /// </summary>
    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            Id = input.ReadInt32();
            break;
          }
          case 16: {
            Active = input.ReadBool();
            break;
          }
          case 24: {
            Star = input.ReadInt32();
            break;
          }
          case 32: {
            Resonance = input.ReadInt32();
            break;
          }
          case 40: {
            Sublimation = input.ReadInt32();
            break;
          }
        }
      }
    }

  }
}
