/*
 * Holds one hero's summary: actors, assists, equipment, pets, treasures, cards and a god-protect
 * entry. It is filled through Set methods and read back through Get methods. Actors, assists and
 * equipment sit in fixed arrays indexed by slot. Pets, treasures and cards are lists kept unique
 * by Id through update-or-append setters, and trimmed by SetXInfoSize calls. The Get methods hand
 * out the internal collections and objects themselves, so readers see later Set calls.
 */
using System;
using System.Collections.Generic;

namespace HotUpdate.Play
{
    public class RoleSummaryInfo
    {
        public HeroId HeroId { get; private set; }
        /// <summary>
        /// Fixed slot arrays: three actor cells, three assist cells and eight equipment slots. A
        /// slot that was never set stays null and is returned as null.
        /// </summary>
        private readonly RoleActorInfo[] roleActorInfos = new RoleActorInfo[3];
        private readonly RoleAssistInfo[] roleAssistInfos = new RoleAssistInfo[3];
        private readonly RoleEquipInfo[] roleEquipInfos = new RoleEquipInfo[8];
        /// <summary>
        /// Pet, treasure and card lists keep insertion order. New ids are always appended at the
        /// end.
        /// </summary>
        private readonly List<RolePetInfo> rolePetInfos = new List<RolePetInfo>();
        private readonly List<RoleTreasureInfo> roleTreasureInfos = new List<RoleTreasureInfo>();
        private readonly List<RoleCardInfo> roleCardInfos = new List<RoleCardInfo>();
        /// <summary>
        /// Stays null until SetGodProtectInfo first runs; GetGodProtectInfo returns null before
        /// that.
        /// </summary>
        private RoleGodProtectInfo roleGodProtectInfo;
        
        public RoleSummaryInfo(HeroId id)
        {
            HeroId = id;
        }

        /// <summary>
        /// Builds a new object and replaces the whole slot. cell must be 0 to 2, otherwise the
        /// array write throws an IndexOutOfRangeException.
        /// </summary>
        public void SetActorInfo(int cell, BigInt power, Attribute attrV, int actorId, int star, int level)
        {
            var val = new RoleActorInfo()
            {
                Id = actorId,
                Power = power,
                Attr = attrV,
                Cell = cell,
                Star = star,
                Level = level
            };
            roleActorInfos[cell] = val;
        }

        /// <summary>
        /// Same slot replacement as actors; cell must be 0 to 2.
        /// </summary>
        public void SetAssistInfo(int cell, int actorId, int star)
        {
            var val = new RoleAssistInfo()
            {
                cell = cell,
                actorId = actorId,
                star = star,
            };
            roleAssistInfos[cell] = val;
        }

        /// <summary>
        /// The slot is chosen by the item's own type from ItemBaseDB, not by the caller. The id
        /// must map to an AwakenEquipDB, otherwise the as cast gives null and reading db.type
        /// throws. The type must be 0 to 7. Two equips with the same type overwrite each other.
        /// </summary>
        public void SetEquipInfo(int id, int qhLevel)
        {
            var db = DB.Get<ItemBaseDB>(id) as AwakenEquipDB;
            var index = db.type;
            var val = new RoleEquipInfo()
            {
                Id = id,
                qhLevel = qhLevel,
            };
            roleEquipInfos[index] = val;
        }

        /// <summary>
        /// Only shrinks the list, cutting from the end. Example: 3 pets and size 2 gives
        /// RemoveRange(2, 1), which drops the third. A size of Count or more leaves the list
        /// unchanged. A negative size makes RemoveRange throw an ArgumentOutOfRangeException.
        /// </summary>
        public void SetPetInfoSize(int size)
        {
            if (rolePetInfos.Count > size)
            {
                rolePetInfos.RemoveRange(size, rolePetInfos.Count - size);
            }
        }

        /// <summary>
        /// Update-or-append keyed by Id. A matching pet gets its Cell and Level rewritten in place;
        /// otherwise a new entry goes to the end. So this method never adds the same id twice.
        /// </summary>
        public void SetPetInfo(int cell, int id, int level)
        {
            var pet = rolePetInfos.Find(v => v.Id == id);
            if (pet != null)
            {
                pet.Cell = cell;
                pet.Level = level;
                return;
            }
            rolePetInfos.Add(new RolePetInfo() { Id = id, Cell=cell, Level = level });
        }

        /// <summary>
        /// Same end-trimming rule as SetPetInfoSize, applied to treasures.
        /// </summary>
        public void SetTreasurelInfoSize(int size)
        {
            if (roleTreasureInfos.Count > size)
            {
                roleTreasureInfos.RemoveRange(size, roleTreasureInfos.Count - size);
            }
        }

        /// <summary>
        /// Same update-or-append by Id as pets; on a match only Level actually changes.
        /// </summary>
        public void SetTreasureInfo(int id, int level)
        {
            var tea = roleTreasureInfos.Find(v => v.Id == id);
            if (tea != null)
            {
                tea.Id = id;
                tea.Level = level;
                return;
            }
            roleTreasureInfos.Add(new RoleTreasureInfo() { Id = id, Level = level });
        }
        
        /// <summary>
        /// Same end-trimming rule, applied to cards.
        /// </summary>
        public void SetCardInfoSize(int size)
        {
            if (roleCardInfos.Count > size)
            {
                roleCardInfos.RemoveRange(size, roleCardInfos.Count - size);
            }
        }

        public void SetCardInfo(int id, int level)
        {
            var tea = roleCardInfos.Find(v => v.Id == id);
            if (tea != null)
            {
                tea.Id = id;
                tea.Level = level;
                return;
            }
            roleCardInfos.Add(new RoleCardInfo() { Id = id, Level = level });
        }

        /// <summary>
        /// The first call creates the object; later calls mutate that same instance. A reference
        /// taken earlier from GetGodProtectInfo therefore sees the new values.
        /// </summary>
        public void SetGodProtectInfo(int id, int level)
        {
            if (roleGodProtectInfo != null)
            {
                roleGodProtectInfo.Id = id;
                roleGodProtectInfo.Level = level;
                return;
            }

            roleGodProtectInfo = new RoleGodProtectInfo() {Id = id, Level = level};
        }

        /// <summary>
        /// Returns the internal array, not a copy. Null entries mark empty cells, and writes
        /// through the result change this object.
        /// </summary>
        public RoleActorInfo[] GetAllActorInfo()
        {
            return roleActorInfos;
        }

        public RoleAssistInfo[] GetAllAssistInfo()
        {
            return roleAssistInfos;
        }


        public RoleEquipInfo[] GetAllEquipInfo()
        {
            return roleEquipInfos;
        }

        /// <summary>
        /// Returns the live list, so any Add or Remove by the caller changes this summary.
        /// </summary>
        public List<RolePetInfo> GetAllPetInfo()
        {
            return rolePetInfos;
        }

        public List<RoleTreasureInfo> GetAllTreasureInfo()
        {
            return roleTreasureInfos;
        }

        public List<RoleCardInfo> GetAllCardInfo()
        {
            return roleCardInfos;
        }
        
        public RoleGodProtectInfo GetGodProtectInfo()
        {
            return roleGodProtectInfo;
        }
    }

    public class RoleActorInfo
    {
        public int Cell { get; set; }
        public BigInt Power { get; set; }
        public Attribute Attr { get; set; }
        public int Id { get; set; }
        public int Star { get; set; }
        public int Level { get; set; }
    }
    
    public class RoleAssistInfo
    {
        public int cell { get; set; }
        public int actorId { get; set; }
        public int star { get; set; }
    }
    
    public class RoleEquipInfo
    {
        public int Id { get; set; }
        public int qhLevel { get; set; }
    }
    
    public class RoleGodProtectInfo
    {
        public int Id { get; set; }
        public int Level { get; set; }
    }
    
    public class RolePetInfo
    {
        public int Cell { get; set; }
        public int Id { get; set; }
        public int Level { get; set; }
    }
    
    public class RoleTreasureInfo
    {
        public int Id { get; set; }
        public int Level { get; set; }
    }
    
    public class RoleCardInfo
    {
        public int Id { get; set; }
        public int Level { get; set; }
    }
}
