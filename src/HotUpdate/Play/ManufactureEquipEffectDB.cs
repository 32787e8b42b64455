
/*
 * Row of an equipment-effect table: Read fills each property from a ByteBuf in declaration order
 * and returns id as the row key.
 */
namespace HotUpdate.Play
{
    public class ManufactureEquipEffectDB : IDB
    {
          public int id { get; set; } 
          public int ATTR_max_hp { get; set; } 
          public int ATTR_defense { get; set; } 
          public int ATTR_attack { get; set; } 
          public string activeSpellReduceCd { get; set; } 
          public int buffSelf { get; set; } 
          public int buffFriend { get; set; } 
          public int buffEnemy { get; set; } 
          public int describe { get; set; } 
          /// <summary>
          /// The read order must match the binary layout exactly; activeSpellReduceCd is the only
          /// string, read between the attribute ints and the buff ints.
          /// </summary>
          public int Read(ByteBuf buf)
          {
id = buf.ReadInt();
ATTR_max_hp = buf.ReadInt();
ATTR_defense = buf.ReadInt();
ATTR_attack = buf.ReadInt();
activeSpellReduceCd = buf.ReadUTFString();
buffSelf = buf.ReadInt();
buffFriend = buf.ReadInt();
buffEnemy = buf.ReadInt();
describe = buf.ReadInt();
return id;
          }

    }
}
