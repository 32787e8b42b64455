
/*
 * Category label row: Read takes id, name, category and sort in that byte order and returns id as
 * the key.
 */
namespace HotUpdate.Play
{
    public class ManufactureLabelDB : IDB
    {
          public int id { get; set; } 
          public string name { get; set; } 
          public int category { get; set; } 
          public int sort { get; set; } 
          public int Read(ByteBuf buf)
          {     // 分类配置表 
id = buf.ReadInt();
name = buf.ReadUTFString();
category = buf.ReadInt();
sort = buf.ReadInt();
return id;
          }

    }
}
