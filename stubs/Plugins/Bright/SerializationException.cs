// Stand-in for Bright.Serialization (Luban's runtime): the error a config row or table throws when its data doesn't match its schema.
using System;

namespace Bright.Serialization
{
    public class SerializationException : Exception
    {
        public SerializationException()
            : base("config data does not match its schema")
        {
        }

        public SerializationException(string msg)
            : base(msg)
        {
        }
    }
}
