using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace Proto {

  /// <summary>
  /// The message classes of this folder were generated for a runtime whose IMessage has only
  /// WriteTo, MergeFrom and CalculateSize. Google.Protobuf's MessageParser and FieldCodec.ForMessage
  /// want IMessage&lt;T&gt;, so each class takes the rest from here, worked through its own wire form.
  /// </summary>
  public abstract class ProtoMessage<T> where T : ProtoMessage<T>, pb::IMessage<T>, new() {

    /// <summary>
    /// The classes were generated without reflection data, so there is no descriptor to give.
    /// </summary>
    public pbr::MessageDescriptor Descriptor { get { return null; } }

    /// <summary>
    /// Merges the other message's set fields in, as protobuf merges two encodings one after the other.
    /// </summary>
    public void MergeFrom(T other) {
      if (other == null) {
        return;
      }
      pb::MessageExtensions.MergeFrom((T)this, pb::MessageExtensions.ToByteArray(other));
    }

    /// <summary>
    /// A deep copy: a new message read back from this one's bytes.
    /// </summary>
    public T Clone() {
      T copy = new T();
      copy.MergeFrom((T)this);
      return copy;
    }

    /// <summary>
    /// The generated classes never compared by value, so the callers' lists and dictionaries keep
    /// the reference identity they were written for.
    /// </summary>
    public bool Equals(T other) {
      return ReferenceEquals(this, other);
    }
  }
}
