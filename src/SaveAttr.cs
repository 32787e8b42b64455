/*
 * Stores and restores fields marked with SaveAttr in PlayerPrefs through reflection. onSave and
 * onLoad walk an object's public fields and build a key from the object's type name and the field
 * name, plus the index for array elements. They hand each value to saveType or loadTypeV. Strings,
 * ints, floats and bools map straight to PlayerPrefs, with bools kept as 1 or 0, and ISer objects
 * are stored as the string their ser returns. List fields are skipped.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 标记上这个属性的变量 可以被序列化和反序列化
/// </summary>
public class SaveAttr : Attribute
{
}

public static class AttrSaveMGR
{
    /// <summary>
    /// 保存该对象 的所有标记上save标签的变量
    /// </summary>
    public static void onSave(object c)
    {
        // GetFields with no binding flags returns public fields only, so a private field marked
        // with SaveAttr is neither saved nor loaded.
        for (var i = 0; i < c.GetType().GetFields().Length; i++)
        {
            var f = c.GetType().GetFields()[i];
            if (f.GetCustomAttribute<SaveAttr>() != null)
            {
                //判断数据类型
                var ft = f.FieldType;
                // Arrays are tested before the IList check because arrays also implement IList and
                // would otherwise be skipped.
                if (ft.IsArray)
                {
                    var eleType = ft.GetElementType();
                    var isIserType = eleType.GetInterface(typeof(ISer).Name) != null;

                    var ary = f.GetValue(c) as Array;
                    // For a type Player with an array field scores, the elements go under the keys
                    // Playerscores0, Playerscores1 and so on.
                    var key = c.GetType().Name + f.Name;
                    // The array must be non-null, and its current length decides how many entries
                    // are written.
                    for (var j = 0; j < ary.Length; j++)
                    {
                        var itemKey = key + j.ToString();
                        var data = ary.GetValue(j);
                        saveType(eleType, data, itemKey);
                    }
                }
                else if (ft.GetInterface("IList") != null)
                {
                    //不支持list
                    continue;
                }
                else
                {
                    var key = c.GetType().Name + f.Name;
                    // Passes the declared type; a value whose declared type is none of the
                    // primitives still reaches the ISer branch of saveType through its runtime
                    // check.
                    saveType(ft, f.GetValue(c), key);
                }
            }
        }
    }

    public static void onLoad(object c, bool isOnce)
    {
        for (var i = 0; i < c.GetType().GetFields().Length; i++)
        {
            var f = c.GetType().GetFields()[i];
            if (f.GetCustomAttribute<SaveAttr>() != null)
            {
                //判断数据类型
                var ft = f.FieldType;
                if (ft.IsArray)
                {
                    var eleType = ft.GetElementType();
                    var isIserType = eleType.GetInterface(typeof(ISer).Name) != null;

                    var ary = f.GetValue(c) as Array;
                    // Only as many elements as the existing array holds are read, so the array
                    // must be allocated at the right length before loading.
                    for (var j = 0; j < ary.Length; j++)
                    {
                        var key = c.GetType().Name + f.Name + j.ToString();
                        if (isIserType)
                        {
                            // Each ISer element gets a fresh instance, which loadTypeV fills from
                            // its stored string.
                            var iserObj = ft.Assembly.CreateInstance(eleType.FullName) as ISer;
                            //需要新加载一份只写属性的对象
                            ary.SetValue(loadTypeV(eleType, iserObj, key), j);
                        }
                        else
                        {
                            ary.SetValue(loadTypeV(eleType, null, key), j);
                        }
                    }
                }
                else if (ft.GetInterface("IList") != null)
                {
                    //不支持list
                    continue;
                }
                else if (typeof(ISer).IsAssignableFrom(ft))
                {
                    var cur = f.GetValue(c);
                    // Prefers the runtime type of the current value, so a field declared as an
                    // interface can still be rebuilt. If the value is null and the declared type
                    // is an interface, no instance is made and loadTypeV throws; a concrete type
                    // needs a parameterless constructor.
                    var iserType = cur != null ? cur.GetType() : ft;
                    var iserObj = iserType.IsInterface ? null : Activator.CreateInstance(iserType) as ISer;
                    var key = c.GetType().Name + f.Name;

                    var obj = loadTypeV(ft, iserObj, key);

                    f.SetValue(c, obj);
                }
                else
                {
                    var key = c.GetType().Name + f.Name;
                    f.SetValue(c, loadTypeV(ft, null, key));
                }
            }
        }
    }

    private static object loadTypeV(Type t, ISer IserObj, string key)
    {
        // A missing key yields the type's default: an empty string, 0, 0f or false.
        if (t == typeof(string))
        {
            return PlayerPrefs.GetString(key, "");
        }

        if (t == typeof(int))
        {
            var def = 0;
            return PlayerPrefs.GetInt(key, def);
        }

        if (t == typeof(float))
        {
            var def = 0f;
            return PlayerPrefs.GetFloat(key, def);
        }

        if (t == typeof(bool))
        {
            var def = 0;
            def = PlayerPrefs.GetInt(key, def);
            // Only a stored 1 reads back as true; any other number is false.
            if (def == 1) return true;

            return false;
        }

        if (IserObj != null)
        {
            var data = PlayerPrefs.GetString(key, "");
            // savekey is set before deser, so the object knows its own key while it reads.
            IserObj.savekey = key;
            IserObj.deser(data);
            return IserObj;
        }

        // Any other type throws, so every marked field must be one of the supported kinds.
        throw new Exception("un define save type21:" + t);
    }

    private static void saveType(Type t, object data, string key)
    {
        if (t == typeof(string))
        {
            // A null string field throws here.
            var s = data.ToString();
            PlayerPrefs.SetString(key, s);
            return;
        }

        if (t == typeof(int))
        {
            var s = (int)data;
            PlayerPrefs.SetInt(key, s);
            return;
        }

        if (t == typeof(float))
        {
            var s = (float)data;
            PlayerPrefs.SetFloat(key, s);
            return;
        }

        if (t == typeof(bool))
        {
            var b = (bool)data;
            if (b)
                PlayerPrefs.SetInt(key, 1);
            else
                PlayerPrefs.SetInt(key, 0);
            return;
        }

        // Checks the runtime value rather than t, so a null ISer field falls through to the
        // exception.
        if (data is ISer)
        {
            (data as ISer).savekey = key;

            var d = (data as ISer).ser();

            PlayerPrefs.SetString(key, d);
            return;
        }

        throw new Exception("un define save type21:" + t);
    }
}
