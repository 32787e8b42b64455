/*
 * Describes shop state in three levels for protobuf transport: a list of shops; for each shop its
 * type, a refresh counter, the next refresh time and an item list; and for each item an id and a
 * purchase count. MysteriousShopDatasProto holds the shops under tag 10 and
 * MysteriousShopDataProto holds the items under tag 26. Each parent writes and reads its children
 * through a static FieldCodec built on the child's Parser, so encoding recurses from the outer
 * list down to ShopItemProto. Every MergeFrom here appends to lists, overwrites scalars and skips
 * unknown fields.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using sys = global::System;
using scg = global::System.Collections.Generic;
using pbr = global::Google.Protobuf.Reflection;
namespace Proto {
  public sealed class MysteriousShopDatasProto : ProtoMessage<MysteriousShopDatasProto>, pb::IMessage<MysteriousShopDatasProto> {
    private static readonly pb::MessageParser<MysteriousShopDatasProto> _parser = new pb::MessageParser<MysteriousShopDatasProto>(() => new MysteriousShopDatasProto());
    /// <summary>
    /// Readonly and only readable through Data, so the list is changed in place and MergeFrom
    /// appends to it.
    /// </summary>
    private readonly pbc::RepeatedField<global::Proto.MysteriousShopDataProto> data_ = new pbc::RepeatedField<global::Proto.MysteriousShopDataProto>();

    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<MysteriousShopDatasProto> Parser { get { return _parser; } }

    public const int DataFieldNumber = 1;
    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.MysteriousShopDataProto> Data {
      get { return data_; }
    }

    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Each shop is written as its own tag-10 record, with a length prefix taken from that shop's
      // CalculateSize. An empty list writes nothing.
      data_.WriteTo(output, _repeated_data_codec);
    }

    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      size += data_.CalculateSize(_repeated_data_codec);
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
            // Each tag-10 record becomes a new MysteriousShopDataProto, parsed with that type's
            // parser and added to the end of the list.
            data_.AddEntriesFrom(input, _repeated_data_codec);
            break;
          }
        }
      }
    }

    #region Static Expression
    
    /// <summary>
    /// Tag 10 is field 1, wire type 2. It is used for writing and sizing, and the case label in
    /// MergeFrom must match it.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.MysteriousShopDataProto> _repeated_data_codec
        = pb::FieldCodec.ForMessage(10, global::Proto.MysteriousShopDataProto.Parser);
    #endregion

  }

  public sealed class MysteriousShopDataProto : ProtoMessage<MysteriousShopDataProto>, pb::IMessage<MysteriousShopDataProto> {
    private static readonly pb::MessageParser<MysteriousShopDataProto> _parser = new pb::MessageParser<MysteriousShopDataProto>(() => new MysteriousShopDataProto());
    /// <summary>
    /// Same in-place ownership rule as the outer list: there is no setter, and MergeFrom appends to
    /// it.
    /// </summary>
    private readonly pbc::RepeatedField<global::Proto.ShopItemProto> shopItems_ = new pbc::RepeatedField<global::Proto.ShopItemProto>();

    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<MysteriousShopDataProto> Parser { get { return _parser; } }

    public const int ShopTypeFieldNumber = 1;
    private int shopType_;
    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public int ShopType {
      get { return shopType_; }
      set {
        shopType_ = value;
      }
    }

    public const int RefreshItemTimesFieldNumber = 2;
    private int refreshItemTimes_;
    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public int RefreshItemTimes {
      get { return refreshItemTimes_; }
      set {
        refreshItemTimes_ = value;
      }
    }

    public const int ShopItemsFieldNumber = 3;
    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.ShopItemProto> ShopItems {
      get { return shopItems_; }
    }

    public const int NextRefreshTimeFieldNumber = 4;
    /// <summary>
    /// Stored as an Int64 under tag 32 and omitted when zero, so a zero time and a missing one
    /// decode alike.
    /// </summary>
    private long nextRefreshTime_;
    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public long NextRefreshTime {
      get { return nextRefreshTime_; }
      set {
        nextRefreshTime_ = value;
      }
    }

    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (ShopType != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ShopType);
      }
      if (RefreshItemTimes != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(RefreshItemTimes);
      }
      // Items sit between RefreshItemTimes and NextRefreshTime to keep field-number order, and
      // each item is its own tag-26 record.
      shopItems_.WriteTo(output, _repeated_shopItems_codec);
      if (NextRefreshTime != 0L) {
        output.WriteRawTag(32);
        output.WriteInt64(NextRefreshTime);
      }
    }

    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (ShopType != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ShopType);
      }
      if (RefreshItemTimes != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(RefreshItemTimes);
      }
      // Adds, per item, one tag byte, a length prefix and the item's own size. For example, an
      // item with Id 5 and BuyTimes 2 encodes to 4 bytes, so it adds 1 + 1 + 4 = 6.
      size += shopItems_.CalculateSize(_repeated_shopItems_codec);
      if (NextRefreshTime != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(NextRefreshTime);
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
            ShopType = input.ReadInt32();
            break;
          }
          case 16: {
            RefreshItemTimes = input.ReadInt32();
            break;
          }
          // Incoming items are appended after any already held; the list is never cleared here.
          case 26: {
            shopItems_.AddEntriesFrom(input, _repeated_shopItems_codec);
            break;
          }
          case 32: {
            NextRefreshTime = input.ReadInt64();
            break;
          }
        }
      }
    }

    #region Static Expression
    
    /// <summary>
    /// 26 is field 3 with wire type 2, and it must match the case label in MergeFrom.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.ShopItemProto> _repeated_shopItems_codec
        = pb::FieldCodec.ForMessage(26, global::Proto.ShopItemProto.Parser);
    #endregion

  }

  /// <summary>
  /// Leaf message of the shop tree: an item id and a purchase count, both Int32 varints under tags
  /// 8 and 16 and omitted when zero.
  /// </summary>
  public sealed class ShopItemProto : ProtoMessage<ShopItemProto>, pb::IMessage<ShopItemProto> {
    private static readonly pb::MessageParser<ShopItemProto> _parser = new pb::MessageParser<ShopItemProto>(() => new ShopItemProto());

    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ShopItemProto> Parser { get { return _parser; } }

    public const int IdFieldNumber = 1;
    private int id_;
    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    public const int BuyTimesFieldNumber = 2;
    private int buyTimes_;
    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public int BuyTimes {
      get { return buyTimes_; }
      set {
        buyTimes_ = value;
      }
    }

    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Id != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Id);
      }
      if (BuyTimes != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(BuyTimes);
      }
    }

    /// <summary>
    /// At most 1 + 5 bytes per field for non-negative values, so an item takes at most 12 bytes; a
    /// negative value takes a 10-byte varint.
    /// </summary>
    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      if (BuyTimes != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(BuyTimes);
      }
      return size;
    }

    /// <summary>
    /// Reads until ReadTag returns 0. When called through the parent's codec, the input is limited
    /// to this item's length-delimited bytes, so the loop stops at the end of the item rather than
    /// at the end of the shop.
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
            BuyTimes = input.ReadInt32();
            break;
          }
        }
      }
    }

  }
}
