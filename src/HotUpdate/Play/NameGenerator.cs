/*
 * Builds random role names from the name table that Initialize starts loading and Clean clears: a
 * random non-empty x entry followed by a random non-empty female or male entry.
 */
using AOT;
using UnityEngine;

namespace HotUpdate.Play
{
    public class NameGenerator : Singleton<NameGenerator>
    {
        public override void Initialize()
        {
            DB.LoadDBAsync<NameGenerDB, DefaultDBS<NameGenerDB>>("Db/nameGener.bytes");
        }

        public override void Clean()
        {
            DB.Clear<NameGenerDB>();
        }

        private enum RoleSexType
        {
            FeMale = 0,
            Male = 1,
        }

        /// <summary>
        /// Row count cached on the first GetName; -1 means not read yet.
        /// </summary>
        private int namesCount = -1;
        // 随机生成名字 
        public string GetName(RaceDB race)
        {
            if (namesCount == -1)
                namesCount = DB.GetCount<NameGenerDB>();
            int index;
            string nameSure;

            do
            {
                // Random.Range with ints excludes the upper bound, so with 100 rows the index
                // falls in 1 to 99; the loop retries until the picked entry is non-empty.
                index =  Random.Range(1, namesCount);
                nameSure = DB.Get<NameGenerDB>(index).x;
            } while (string.IsNullOrEmpty(nameSure));

            string nameInit;
            do
            {
                index =  Random.Range(1, namesCount);
                // Sex 0 picks the female column, any other value the male column.
                if (race.sex == 0)
                    nameInit = DB.Get<NameGenerDB>(index).female;
                else
                    nameInit = DB.Get<NameGenerDB>(index).male;

            } while (string.IsNullOrEmpty(nameInit));
            return (nameSure + nameInit);
        }
    }
}
