/*
 * Holds one fund's id, purchase flag, claim flag and a byte string of growth-line claim states,
 * and converts it to and from the protobuf wire format; FundsProto carries a list of these.
 * WriteTo skips fields at 0, false or empty, and CalculateSize counts exactly the fields WriteTo
 * emits. MergeFrom overwrites each field it reads and skips tags it does not know.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto {

  /// <summary>
  ///基金
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed class FundProto : ProtoMessage<FundProto>, pb::IMessage<FundProto> {
    private static readonly pb::MessageParser<FundProto> _parser = new pb::MessageParser<FundProto>(() => new FundProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<FundProto> Parser { get { return _parser; } }

    public FundProto() {
    }

    /// <summary>字段号</summary>
    public const int IdFieldNumber = 1;
    /// <summary>
    /// Zero is not written, so after a round trip an Id of 0 cannot be told apart from an unset
    /// one.
    /// </summary>
    private int id_;
    /// <summary>
    ///id
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    /// <summary>字段号</summary>
    public const int IsBuyFieldNumber = 2;
    private bool isBuy_;
    /// <summary>
    ///是否已经购买
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsBuy {
      get { return isBuy_; }
      set {
        isBuy_ = value;
      }
    }

    /// <summary>字段号</summary>
    public const int PrizeStateFieldNumber = 3;
    /// <summary>
    /// Tag 24 is field 3, varint; it is independent of IsBuy, and nothing in this class ties the
    /// two together.
    /// </summary>
    private bool prizeState_;
    /// <summary>
    ///是否已经领取
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool PrizeState {
      get { return prizeState_; }
      set {
        prizeState_ = value;
      }
    }

    /// <summary>字段号</summary>
    public const int GrowthStatusFieldNumber = 4;
    /// <summary>
    /// CheckNotNull throws on null, so GrowthStatus always holds a ByteString whose Length can be
    /// read.
    /// </summary>
    private pb::ByteString growthStatus_ = pb::ByteString.Empty;
    /// <summary>
    ///成长线奖励是否已经领取
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString GrowthStatus {
      get { return growthStatus_; }
      set {
        growthStatus_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Id != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Id);
      }
      if (IsBuy != false) {
        output.WriteRawTag(16);
        output.WriteBool(IsBuy);
      }
      if (PrizeState != false) {
        output.WriteRawTag(24);
        output.WriteBool(PrizeState);
      }
      if (GrowthStatus.Length != 0) {
        // Tag 34 is field 4, length-delimited; a three-byte status goes out as tag 34, length 3
        // and then the three bytes, five bytes in all.
        output.WriteRawTag(34);
        output.WriteBytes(GrowthStatus);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      if (IsBuy != false) {
        // One tag byte plus one byte for true.
        size += 1 + 1;
      }
      if (PrizeState != false) {
        size += 1 + 1;
      }
      if (GrowthStatus.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(GrowthStatus);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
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
            IsBuy = input.ReadBool();
            break;
          }
          case 24: {
            PrizeState = input.ReadBool();
            break;
          }
          case 34: {
            // Replaces the whole byte string rather than combining it with an earlier value.
            GrowthStatus = input.ReadBytes();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
