/*
 * Pairs reading from a ByteBuf, given a version number, with writing to one.
 */
using UnityEngine;

namespace HotUpdate
{
    public interface IMapSerialization<out T>
    {
        void Read(ByteBuf bytes, int version);
        void Write(ByteBuf bytes);   
    }
}
