/*
 * Holds one row of step settings made of ints, strings, floats and one-byte flags, all decoded
 * from a ByteBuf by Read. Read takes them in one fixed sequence and returns id. The order of the
 * reads is the layout of the data, so a value can't be added, removed or moved here unless the
 * data changes with it.
 */
namespace HotUpdate.Play
{
    public class GuideDB : IDB
    {
        public int id { get; set; }
        public int type { get; set; }
        public int group { get; set; }
        public int guideID { get; set; }
        public int next { get; set; }
        public int openType { get; set; }
        public string condition { get; set; }
        public bool force { get; set; }
        public bool anyPos { get; set; }
        public float delayTime { get; set; }
        public int autoStop { get; set; }
        public bool isCloseAll { get; set; }
        public bool isAllWindowClose { get; set; }
        public string windowCloseLimit { get; set; }
        public int navigateLimit { get; set; }
        public int mapLimit { get; set; }
        public string window { get; set; }
        public int uiIRootType { get; set; }
        public int specialType { get; set; }
        public string specialParam { get; set; }
        public string targetTF { get; set; }
        public string loopScrollOffset { get; set; }
        public string offset { get; set; }
        public bool showTips { get; set; }
        public int tipsPos { get; set; }
        public int spineId { get; set; }
        public string contentName { get; set; }
        public string content { get; set; }
        public int shape { get; set; }
        public string leakageArea { get; set; }
        public bool isRockerGuide { get; set; }
        public float rockerAngle { get; set; }
        public string targetWindow { get; set; }
        public float fingerAngle { get; set; }

        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            type = buf.ReadInt();
            group = buf.ReadInt();
            guideID = buf.ReadInt();
            next = buf.ReadInt();
            openType = buf.ReadInt();
            // condition is kept as the raw string, and nothing in this class parses or checks it.
            condition = buf.ReadUTFString();
            // Each flag takes one byte. A byte of 0 gives false and any other value, for example 1
            // or 255, gives true.
            force = buf.ReadByte() == 0 ? false : true;
            anyPos = buf.ReadByte() == 0 ? false : true;
            delayTime = buf.ReadFloat();
            autoStop = buf.ReadInt();
            isCloseAll = buf.ReadByte() == 0 ? false : true;
            isAllWindowClose = buf.ReadByte() == 0 ? false : true;
            windowCloseLimit = buf.ReadUTFString();
            navigateLimit = buf.ReadInt();
            mapLimit = buf.ReadInt();
            window = buf.ReadUTFString();
            uiIRootType = buf.ReadInt();
            specialType = buf.ReadInt();
            specialParam = buf.ReadUTFString();
            targetTF = buf.ReadUTFString();
            loopScrollOffset = buf.ReadUTFString();
            offset = buf.ReadUTFString();
            showTips = buf.ReadByte() == 0 ? false : true;
            tipsPos = buf.ReadInt();
            spineId = buf.ReadInt();
            contentName = buf.ReadUTFString();
            content = buf.ReadUTFString();
            shape = buf.ReadInt();
            leakageArea = buf.ReadUTFString();
            isRockerGuide = buf.ReadByte() == 0 ? false : true;
            // rockerAngle and fingerAngle are read with ReadFloat in these exact slots. Reading
            // either with another method would misread it and every value after it.
            rockerAngle = buf.ReadFloat();
            targetWindow = buf.ReadUTFString();
            fingerAngle = buf.ReadFloat();
            // Returns id, the first value read.
            return id;
        }
    }
}
