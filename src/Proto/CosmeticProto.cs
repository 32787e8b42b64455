/*
 * Groups two int counters (fields 4 and 5) with three nested list messages for bubbles, frames and
 * heads (fields 9 to 11), and serializes them in protobuf form. The field numbers are not
 * contiguous, so tags for fields 1 to 3 or 6 to 8 fall to the default branch and are skipped. The
 * nested messages carry their own encoding, and this type only frames them with a tag and length.
 * A null reference is left off the wire.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto {

/// <summary>
/// 装扮
/// </summary>
public sealed class CosmeticProto : ProtoMessage<CosmeticProto>, pb::IMessage<CosmeticProto>
{
  private static readonly pb::MessageParser<CosmeticProto> _parser = new pb::MessageParser<CosmeticProto>(() => new CosmeticProto());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<CosmeticProto> Parser { get { return _parser; } }

  public CosmeticProto() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int BubbleCollect {
    get {return bubbleCollect_;}
    set {
      bubbleCollect_ = value;
    }
  }

  /// <summary>Field number for the "bubbleCollect" field.</summary>
  public const int BubbleCollectFieldNumber = 4;
  private int bubbleCollect_;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int FrameCollect {
    get {return frameCollect_;}
    set {
      frameCollect_ = value;
    }
  }

  /// <summary>Field number for the "frameCollect" field.</summary>
  public const int FrameCollectFieldNumber = 5;
  private int frameCollect_;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public BubbleProto Bubbles {
    get {return bubbles_;}
    set {
      bubbles_ = value;
    }
  }

  /// <summary>Field number for the "bubbles" field.</summary>
  public const int BubblesFieldNumber = 9;
  private BubbleProto bubbles_;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public FrameProto Frames {
    get {return frames_;}
    set {
      frames_ = value;
    }
  }

  /// <summary>Field number for the "frames" field.</summary>
  public const int FramesFieldNumber = 10;
  private FrameProto frames_;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public HeadProto Heads {
    get {return heads_;}
    set {
      heads_ = value;
    }
  }

  /// <summary>Field number for the "heads" field.</summary>
  public const int HeadsFieldNumber = 11;
  private HeadProto heads_;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // Tag 32 is field 4 with the varint wire type, and zero is the default and is left out.
    if (BubbleCollect != 0) {
      output.WriteRawTag(32);
      output.WriteInt32(BubbleCollect);
    }
    if (FrameCollect != 0) {
      output.WriteRawTag(40);
      output.WriteInt32(FrameCollect);
    }
    // Tag 74 is field 9, length-delimited (9 × 8 + 2). A Bubbles that is set but empty still
    // writes the tag and a zero length, so a reader gets a non-null instance.
    if (bubbles_ != null) {
      output.WriteRawTag(74);
      output.WriteMessage(Bubbles);
    }
    if (frames_ != null) {
      output.WriteRawTag(82);
      output.WriteMessage(Frames);
    }
    if (heads_ != null) {
      output.WriteRawTag(90);
      output.WriteMessage(Heads);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (BubbleCollect != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(BubbleCollect);
    }
    if (FrameCollect != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(FrameCollect);
    }
    if (bubbles_ != null) {
      // The nested size is the message's own CalculateSize plus its length varint. For example, a
      // BubbleProto with Use = 5 and no levels is 2 bytes, so this term adds 1 + 1 + 2 = 4.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Bubbles);
    }
    if (frames_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Frames);
    }
    if (heads_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Heads);
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // The loop leaves the three nested references null if their tags never appear, so callers must
    // check for null before reading Bubbles, Frames or Heads.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          input.SkipLastField();
          break;
        case 32: {
          BubbleCollect = input.ReadInt32();
          break;
        }
        case 40: {
          FrameCollect = input.ReadInt32();
          break;
        }
        case 74: {
          // Each nested field is created when first seen and merged into on later occurrences.
          // Repeated tag 74 blocks therefore add their level lists together and keep the last Use.
          if (bubbles_ == null) {
            bubbles_ = new BubbleProto();
          }
          input.ReadMessage(bubbles_);
          break;
        }
        case 82: {
          if (frames_ == null) {
            frames_ = new FrameProto();
          }
          input.ReadMessage(frames_);
          break;
        }
        case 90: {
          if (heads_ == null) {
            heads_ = new HeadProto();
          }
          input.ReadMessage(heads_);
          break;
        }
      }
    }
  }

}

}

#endregion
