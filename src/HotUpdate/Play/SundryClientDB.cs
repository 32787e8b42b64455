namespace HotUpdate.Play
{
    /// <summary>
    /// Misc client constant row; it holds a string, an int and a float.
    /// </summary>
    public class SundryClientDB : IDB
    {
        public int id { get; set; }
        public string strintValue { get; set; }
        public int intValue { get; set; }
        public float floatValue { get; set; }

        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            // The three values are always read in this order, whichever one a row actually uses.
            strintValue = buf.ReadUTFString();
            intValue = buf.ReadInt();
            floatValue = buf.ReadFloat();
            return id;
        }
    }
}
