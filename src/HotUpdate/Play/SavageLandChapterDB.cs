/*
 * One SavageLand chapter entry that ties a scene to a name, an image and a float map position.
 * Read takes id, sceneId, name, image, posX and posY in that order and returns id.
 */
using SuperScrollView;

namespace HotUpdate.Play
{
    public class SavageLandChapterDB : IDB
    {
        public int id {  get; set; }
        public int sceneId { get; set; }
        public string name { get; set; }
        public string image { get; set; }
        public float posX { get; set; }
        public float posY { get; set; }
        public int Read(ByteBuf buf)
        {
                id = buf.ReadInt();
                sceneId = buf.ReadInt();
                name = buf.ReadUTFString();
                image = buf.ReadUTFString();
                posX = buf.ReadFloat();
                posY = buf.ReadFloat();
            return id;
        }

        
    }
}
