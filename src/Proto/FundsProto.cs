/*
 * Pairs a fund open time with a list of FundProto entries and reads and writes them in the
 * protobuf wire format. WriteTo emits the time first when it is non-zero, then each fund as its
 * own tagged, length-prefixed message. CalculateSize mirrors those steps, and MergeFrom appends
 * every fund it reads.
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
  public sealed class FundsProto : ProtoMessage<FundsProto>, pb::IMessage<FundsProto> {
    private static readonly pb::MessageParser<FundsProto> _parser = new pb::MessageParser<FundsProto>(() => new FundsProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<FundsProto> Parser { get { return _parser; } }

    public FundsProto() {
    }

    /// <summary>字段号</summary>
    public const int OpenTimeFieldNumber = 1;
    /// <summary>
    /// Carried under tag 8 as a 64-bit varint; 0 is left out.
    /// </summary>
    private long openTime_;
    /// <summary>
    ///基金开启时间
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long OpenTime {
      get { return openTime_; }
      set {
        openTime_ = value;
      }
    }

    /// <summary>字段号</summary>
    public const int BuyFieldNumber = 2;
    /// <summary>
    /// Tag 18 is field 2, length-delimited; each FundProto's length prefix comes from its
    /// CalculateSize.
    /// </summary>
    private static readonly pb::FieldCodec<FundProto> _repeated_buy_codec = pb::FieldCodec.ForMessage(18, FundProto.Parser);
    private readonly pbc::RepeatedField<FundProto> buy_ = new pbc::RepeatedField<FundProto>();
    /// <summary>
    ///基金购买状况
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<FundProto> Buy {
      get { return buy_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (OpenTime != 0L) {
        output.WriteRawTag(8);
        output.WriteInt64(OpenTime);
      }
      buy_.WriteTo(output, _repeated_buy_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (OpenTime != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(OpenTime);
      }
      // Adds the tag, length prefix and body of every fund, or 0 for an empty list.
      size += buy_.CalculateSize(_repeated_buy_codec);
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
            OpenTime = input.ReadInt64();
            break;
          }
          case 18: {
            // Appends to buy_, so merging into an instance that already holds funds keeps them.
            buy_.AddEntriesFrom(input, _repeated_buy_codec);
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
