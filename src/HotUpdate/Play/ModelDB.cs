
/*
 * Row types for character model and weapon resources. ModelDB and WeaponDB read their properties
 * from a ByteBuf in declaration order and return id as the key. ModelEffectDB is a plain holder
 * for two ModelEffectVO arrays and has no reading code.
 */
namespace HotUpdate.Play
{
    public class ModelDB : IDB
    {
         public int id { get; set; }
         public bool isSpine { get; set; }
         public bool isHero { get; set; }
         public string model { get; set; }
         public string modelInCreateRoleScene { get; set; }
         public string baseController { get; set; }
         public string controller { get; set; }
         public float walkClipSpeed { get; set; }
         public float walkLRClipSpeed { get; set; }
         public float runClipSpeed { get; set; }
         public float sceneScale { get; set; }
         public float uiScale { get; set; }
         public float petUIScale { get; set; }
         public int uiRotation { get; set; }
         public float shadowScale { get; set; }
         /// <summary>
         /// isSpine and isHero each take one byte, where any nonzero value means true. The clip
         /// speeds and scales are floats, except uiRotation, which is an int.
         /// </summary>
         public int Read(ByteBuf buf)
         {     // 模型表  
id = buf.ReadInt();
isSpine = buf.ReadByte() != 0;
isHero = buf.ReadByte() != 0;
model = buf.ReadUTFString();
modelInCreateRoleScene = buf.ReadUTFString();
baseController = buf.ReadUTFString();
controller = buf.ReadUTFString();
walkClipSpeed = buf.ReadFloat();
walkLRClipSpeed = buf.ReadFloat();
runClipSpeed = buf.ReadFloat();
sceneScale = buf.ReadFloat();
uiScale = buf.ReadFloat();
petUIScale = buf.ReadFloat();
uiRotation = buf.ReadInt();
shadowScale = buf.ReadFloat();
return id;
         }

    }
    
    public class WeaponDB : IDB
    {
        public int id { get; set; }

        public int race { get; set; }

        public string weaponL { get; set; }

        public string weaponR { get; set; }

        public string weaponLInCreateRoleScene { get; set; }
        
        public string weaponRInCreateRoleScene { get; set; }

        /// <summary>
        /// Reads race before the four weapon path strings, which alternate left then right, first
        /// for the scene model and then for the create-role scene.
        /// </summary>
        public int Read(ByteBuf buf)
        {
            
            // 角色武器资源表 
            id = buf.ReadInt();
            race = buf.ReadInt();
            weaponL = buf.ReadUTFString();
            weaponR = buf.ReadUTFString();
            weaponLInCreateRoleScene = buf.ReadUTFString();
            weaponRInCreateRoleScene = buf.ReadUTFString();
            return id;
        }

        public WeaponDB()
        {
        }
    }

    


    /// <summary>
    /// Uses public fields rather than properties; effects and effects1 stay null until assigned.
    /// </summary>
    public class ModelEffectDB {
        public int id;
        public ModelEffectVO[] effects;
        public ModelEffectVO[] effects1;
	}
}
