/*
 * Models a list of mail entries and each entry's contents for protobuf transport. MailsProto wraps
 * a repeated MailProto field. Its single codec writes each entry as a length-delimited sub-message
 * under tag 10 and parses entries back through MailProto.Parser, so list encoding is delegated to
 * RepeatedField and to each entry's own WriteTo, CalculateSize and MergeFrom. MailProto holds
 * scalar fields, a repeated string list, an optional nested PrizeProto and two flags. The nested
 * prize is the only field whose absence is marked by null rather than by a default value.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using sys = global::System;
using scg = global::System.Collections.Generic;
using pbr = global::Google.Protobuf.Reflection;
namespace Proto {
  public sealed class MailsProto : ProtoMessage<MailsProto>, pb::IMessage<MailsProto> {
    private static readonly pb::MessageParser<MailsProto> _parser = new pb::MessageParser<MailsProto>(() => new MailsProto());
    /// <summary>
    /// Readonly and exposed only through a getter, so callers add or clear entries in place but
    /// cannot replace the list. MergeFrom appends to it rather than resetting it.
    /// </summary>
    private readonly pbc::RepeatedField<global::Proto.MailProto> mail_ = new pbc::RepeatedField<global::Proto.MailProto>();

    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<MailsProto> Parser { get { return _parser; } }

    public const int MailFieldNumber = 1;
    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.MailProto> Mail {
      get { return mail_; }
    }

    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // The codec writes one tag-10 record per element, and an empty list writes nothing.
      mail_.WriteTo(output, _repeated_mail_codec);
    }

    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      size += mail_.CalculateSize(_repeated_mail_codec);
      return size;
    }

    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            // Each tag-10 record is parsed as a fresh MailProto and appended, so merging twice
            // accumulates entries.
            mail_.AddEntriesFrom(input, _repeated_mail_codec);
            break;
          }
        }
      }
    }

    #region Static Expression
    
    /// <summary>
    /// Tag 10 is field 1 with wire type 2. MergeFrom matches the same number in its case label, so
    /// the two must change together.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.MailProto> _repeated_mail_codec
        = pb::FieldCodec.ForMessage(10, global::Proto.MailProto.Parser);
    #endregion

  }

  public sealed class MailProto : ProtoMessage<MailProto>, pb::IMessage<MailProto> {
    private static readonly pb::MessageParser<MailProto> _parser = new pb::MessageParser<MailProto>(() => new MailProto());
    /// <summary>
    /// Repeated strings, appended to on each merge and never reset by MergeFrom.
    /// </summary>
    private readonly pbc::RepeatedField<string> arg_ = new pbc::RepeatedField<string>();

    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<MailProto> Parser { get { return _parser; } }

    public const int IdFieldNumber = 1;
    private int id_;
    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    public const int TypeFieldNumber = 2;
    private int type_;
    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public int Type {
      get { return type_; }
      set {
        type_ = value;
      }
    }

    public const int ArgFieldNumber = 3;
    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<string> Arg {
      get { return arg_; }
    }

    public const int PrizeFieldNumber = 4;
    /// <summary>
    /// Null means no prize: WriteTo omits field 4 and CalculateSize counts nothing for it.
    /// </summary>
    private global::Proto.PrizeProto prize_;
    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Proto.PrizeProto Prize {
      get { return prize_; }
      set {
        prize_ = value;
      }
    }

    public const int TimeFieldNumber = 5;
    private long time_;
    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public long Time {
      get { return time_; }
      set {
        time_ = value;
      }
    }

    public const int ReadFieldNumber = 6;
    private bool read_;
    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Read {
      get { return read_; }
      set {
        read_ = value;
      }
    }

    public const int ReceivedFieldNumber = 7;
    private bool received_;
    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Received {
      get { return received_; }
      set {
        received_ = value;
      }
    }

    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Id != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Id);
      }
      if (Type != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Type);
      }
      // Strings are written between Type and Prize to follow field-number order, and each element
      // gets its own tag-26 record.
      arg_.WriteTo(output, _repeated_arg_codec);
      if (prize_ != null) {
        // 34 is field 4 with wire type 2. WriteMessage prefixes the nested message with its byte
        // length, which comes from the nested CalculateSize.
        output.WriteRawTag(34);
        output.WriteMessage(Prize);
      }
      // Time is an Int64 varint under tag 40; Read and Received are bools under tags 48 and 56.
      if (Time != 0L) {
        output.WriteRawTag(40);
        output.WriteInt64(Time);
      }
      if (Read != false) {
        output.WriteRawTag(48);
        output.WriteBool(Read);
      }
      if (Received != false) {
        output.WriteRawTag(56);
        output.WriteBool(Received);
      }
    }

    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      if (Type != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Type);
      }
      size += arg_.CalculateSize(_repeated_arg_codec);
      if (prize_ != null) {
        // ComputeMessageSize includes the length prefix, so a prize encoding to 5 bytes costs 1 +
        // 1 + 5 = 7.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Prize);
      }
      if (Time != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Time);
      }
      if (Read != false) {
        size += 1 + 1;
      }
      if (Received != false) {
        size += 1 + 1;
      }
      return size;
    }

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
            Type = input.ReadInt32();
            break;
          }
          case 26: {
            arg_.AddEntriesFrom(input, _repeated_arg_codec);
            break;
          }
          case 34: {
            // If a prize already exists, the incoming bytes merge into it instead of replacing it,
            // so a prize split across several tag-34 records ends up combined.
            if (prize_ == null) {
              prize_ = new global::Proto.PrizeProto();
            }
            input.ReadMessage(prize_);
            break;
          }
          case 40: {
            Time = input.ReadInt64();
            break;
          }
          case 48: {
            Read = input.ReadBool();
            break;
          }
          case 56: {
            Received = input.ReadBool();
            break;
          }
        }
      }
    }

    #region Static Expression
    
    /// <summary>
    /// 26 is field 3 with wire type 2. Strings cannot be packed, so each element is a separate
    /// record.
    /// </summary>
    private static readonly pb::FieldCodec<string> _repeated_arg_codec
        = pb::FieldCodec.ForString(26);
    #endregion

  }
}
