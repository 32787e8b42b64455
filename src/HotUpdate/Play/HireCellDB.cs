/*
 * Holds one row of int limits plus experience and energy values, two float positions, a name and
 * an icon. Read decodes them from a ByteBuf in declared order and returns id.
 */
namespace HotUpdate.Play
{
    public class HireCellDB : IDB
    {
        public int id { get; set; }
        public string name { get; set; }
        public int wuxingLimit { get; set; }
        public int raceLimit { get; set; }
        public int levelMax { get; set; }
        public int hireLevel { get; set; }
        public int interval { get; set; }
        public int hireExp { get; set; }
        public int hireExpMax { get; set; }
        public int treasureExp { get; set; }
        public int treasureExpMax { get; set; }
        public int initEnergy { get; set; }
        public int energy { get; set; }
        public int initEnergyMax { get; set; }
        public int energyMax { get; set; }
        public int upgradeCost { get; set; }
        public int energyType { get; set; }
        public float posX { get; set; }
        public float posY { get; set; }
        public string icon { get; set; }

        /// <summary>
        /// There are no counts or optional parts here, so each call reads the same sequence of
        /// values in the same order.
        /// </summary>
        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            name = buf.ReadUTFString();
            wuxingLimit = buf.ReadInt();
            raceLimit = buf.ReadInt();
            levelMax = buf.ReadInt();
            hireLevel = buf.ReadInt();
            interval = buf.ReadInt();
            hireExp = buf.ReadInt();
            hireExpMax = buf.ReadInt();
            treasureExp = buf.ReadInt();
            treasureExpMax = buf.ReadInt();
            initEnergy = buf.ReadInt();
            energy = buf.ReadInt();
            initEnergyMax = buf.ReadInt();
            energyMax = buf.ReadInt();
            upgradeCost = buf.ReadInt();
            energyType = buf.ReadInt();
            // posX and posY are read with ReadFloat between the int block and icon. Changing how
            // either is read would misread icon.
            posX = buf.ReadFloat();
            posY = buf.ReadFloat();
            icon = buf.ReadUTFString();
            return id;
        }

    }
}
