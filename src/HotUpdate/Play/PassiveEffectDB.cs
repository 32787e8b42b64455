/*
 * Holds one passive effect row read from a ByteBuf and, on first access, turns its two attribute
 * strings into maps from attribute id to BigInt. Both getters run the same parse. They split the
 * string on '$', split each entry on '=', resolve the first part through
 * AttrUtils.GetAttrNameByKey, and store a BigInt built from the remaining numbers under the
 * resolved id. Results are cached in public fields, so they reflect the strings as they were at
 * first access.
 */
using System.Collections.Generic;
using HotUpdate.Play;

namespace HotUpdate.Play
{
    public class PassiveEffectDB : IDB
    {
        public int id
        {
            get;
            set;
        }

        public string name
        {
            get;
            set;
        }

        public string ATTR_hero
        {
            get;
            set;
        }

        public string ATTR_pet
        {
            get;
            set;
        }

        public int style
        {
            get;
            set;
        }

        public string floatChar
        {
            get;
            set;
        }

        public string floatIcon
        {
            get;
            set;
        }

        public string blessIcon
        {
            get;
            set;
        }

        public string activeSpellReduceCd
        {
            get;
            set;
        }

        public int triggerCD
        {
            get;
            set;
        }

        public Dictionary<int, BigInt> attr_AttributeStruct;
        public Dictionary<int, BigInt> pet_ATTR_AttributeStruct;

        public PassiveEffectDB()
        {
        }

        public Dictionary<int, BigInt> ATTR_AttributeStruct
        {
            get
            {
                if (attr_AttributeStruct == null)
                {
                    attr_AttributeStruct = new();
                    // A null or empty string yields an empty map. That map is cached, so the check
                    // does not run again.
                    if (string.IsNullOrEmpty(ATTR_hero)) return attr_AttributeStruct;
                    foreach (string key in ATTR_hero.Split('$'))
                    {
                        // Empty entries, such as the one after a trailing '$', are skipped.
                        if (!string.IsNullOrEmpty(key))
                        {
                            var values = key.Split('=');
                            var attrName = AttrUtils.GetAttrNameByKey(values[0]);
                            // Keys the lookup does not resolve are dropped silently, and the parse
                            // carries on with the next entry.
                            if (attrName != null)
                            {
                                var value = new BigInt(0);
                                // With three or more parts, the second and third are passed to
                                // Set; with two parts, the third argument is 0. Example: "k=10"
                                // gives Set(10, 0) and "k=5=2" gives Set(5, 2). An entry with no
                                // '=' has a single part, and values[1] throws.
                                if (values.Length > 2)
                                {
                                    value.Set(values[1].ToInt(), values[2].ToInt());
                                }
                                else
                                {
                                    value.Set(values[1].ToInt(), 0);
                                }

                                // Two entries that resolve to the same id make Dictionary.Add
                                // throw. The partially filled map stays cached, because the field
                                // was assigned before parsing began.
                                attr_AttributeStruct.Add(attrName.id, value);
                            }
                        }
                    }
                }

                return attr_AttributeStruct;
            }
        }

        public Dictionary<int, BigInt> PET_ATTR_AttributeStruct
        {
            get
            {
                // Same parse as ATTR_AttributeStruct, applied to ATTR_pet and cached in
                // pet_ATTR_AttributeStruct.
                if (pet_ATTR_AttributeStruct == null)
                {
                    pet_ATTR_AttributeStruct = new();
                    if (string.IsNullOrEmpty(ATTR_pet)) return pet_ATTR_AttributeStruct;
                    foreach (string key in ATTR_pet.Split('$'))
                    {
                        if (!string.IsNullOrEmpty(key))
                        {
                            var values = key.Split('=');
                            var attrName = AttrUtils.GetAttrNameByKey(values[0]);
                            if (attrName != null)
                            {
                                var value = new BigInt(0);
                                if (values.Length > 2)
                                {
                                    value.Set(values[1].ToInt(), values[2].ToInt());
                                }
                                else
                                {
                                    value.Set(values[1].ToInt(), 0);
                                }

                                pet_ATTR_AttributeStruct.Add(attrName.id, value);
                            }
                        }
                    }
                }

                return pet_ATTR_AttributeStruct;
            }
        }

        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            name = buf.ReadUTFString();
            ATTR_hero = buf.ReadUTFString();
            ATTR_pet = buf.ReadUTFString();
            style = buf.ReadInt();
            floatChar = buf.ReadUTFString();
            floatIcon = buf.ReadUTFString();
            blessIcon = buf.ReadUTFString();
            activeSpellReduceCd = buf.ReadUTFString();
            triggerCD = buf.ReadInt();
            return id;
        }
    }
}
