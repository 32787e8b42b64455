/*
 * Extension helpers for Unity scenes and values: casting and enum conversion, walking and
 * destroying the direct children or all descendants of an object, switching an Image to a gray
 * material, and per-axis lerps and distance-based equality for vectors. The child helpers are
 * built on GetAllChild, which takes a snapshot list of direct children, so FindChild, FindAllChild
 * and DestoryAllChild iterate that copy rather than the live hierarchy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UI;
using System.Runtime.Serialization;
using AOT; 
namespace HotUpdate
{
    public static class FunctionExtensions
    {
        /// <summary>
        /// Uses the as operator, so the result is null when t is null or not a T, with no
        /// exception.
        /// </summary>
        public static T As<T>(this object t) where T : class
        {
            return t as T;
        }
        /// <summary>
        /// 转化为枚举
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="eunm"></param>
        /// <returns></returns>
        public static T ToEnum<T>(this int eunm)
        {
            var result = default(T);
            // Enum.ToObject throws when T is not an enum type; that case is caught and default(T)
            // is returned. An int not defined in the enum is not rejected: it comes back as that
            // raw value of T.
            try
            {
                result = (T)Enum.ToObject(typeof(T), eunm);
            }
            catch (Exception e)
            {
                //返回默认
            }
            return result;
        }


        public static string GetEnumMember(this System.Enum enumValue)
        {
            // Looks up the member named by the value's ToString and returns the Value of its
            // EnumMemberAttribute, or null when that member carries no such attribute.
            object[] objs = enumValue.GetType().GetMember(enumValue.ToString())[0].GetCustomAttributes(false);
            for (int i = 0, len = objs.Length; i < len; i++)
            {
                if (objs[i] is EnumMemberAttribute)
                {
                    return (objs[i] as EnumMemberAttribute).Value;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns only direct children, in sibling order, as a new list; grandchildren are not
        /// included, and an object with no children gives an empty list.
        /// </summary>
        public static List<GameObject> GetAllChild(this GameObject parent)
        {
            Transform parentTrans = parent.transform;

            int childCount = parentTrans.childCount;
            List<GameObject> list = new List<GameObject>();
            for (int i = 0; i < childCount; i++)
            {
                GameObject child = parentTrans.GetChild(i).gameObject;
                list.Add(child);
            }
            return list;
        }

        /// <summary>
        /// 获取所有子集
        /// </summary>
        /// <param name="transform"></param>
        /// <returns></returns>
        public static List<GameObject> GetAllChild(this Transform transform)
        {
            return transform.gameObject.GetAllChild();
        }


        /// <summary>
        /// 摧毁所有子物体
        /// </summary>
        /// <param name="parent"></param>
        public static void DestoryAllChild(this GameObject parent)
        {
            // The loop runs over the snapshot from GetAllChild, so destroying children does not
            // shift the indices being read.
            var list = parent.GetAllChild();
            foreach (GameObject go in list)
            {

                // In play mode Destroy removes the objects only at the end of the frame, so they
                // still count as children until then; in edit mode DestroyImmediate removes them
                // at once.
                if (Application.isPlaying)
                {
                    UnityEngine.Object.Destroy(go);
                }
                else
                {
                    UnityEngine.Object.DestroyImmediate(go);
                }

            }
        }

        /// <summary>
        /// 摧毁所有子物体
        /// </summary>
        /// <param name="transform"></param>
        public static void DestoryAllChild(this Transform transform)
        {
            transform.gameObject.DestoryAllChild();
        }


        /// <summary>
        /// 只找子集
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="where"></param>
        /// <returns></returns>
        public static GameObject FindChild(this GameObject parent, Func<GameObject, bool> where)
        {
            // Returns the first direct child, in sibling order, for which the predicate is true,
            // or null if none is.
            var list = parent.GetAllChild();
            foreach (GameObject go in list)
            {
                if (where(go))
                {
                    return go;
                }
            }
            return null;
        }
        /// <summary>
        /// 只找子集
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="where"></param>
        /// <returns></returns>
        public static List<GameObject> FindAllChild(this GameObject parent, Func<GameObject, bool> where)
        {
            // Keeps every direct child the predicate accepts, in sibling order; no match gives an
            // empty list.
            var list = parent.GetAllChild();
            List<GameObject> result = new List<GameObject>();
            foreach (GameObject go in list)
            {
                if (where(go))
                {
                    result.Add(go);
                }
            }
            return result;
        }


        /// <summary>
        /// 找任意层级
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="name"></param>
        /// <param name="toLower">是否全部转化为小写</param>
        /// <returns></returns>
        public static Transform FindProgeny(this Transform parent, string name, bool toLower = false)
        {
            if (parent == null)
            {
                return null;
            }
            // GetComponentsInChildren includes the parent itself and, with the default argument,
            // skips inactive descendants, so a hidden object is never found; the first match in
            // the returned order wins.
            var arr = parent.GetComponentsInChildren<Transform>();
            foreach (var go in arr)
            {
                // With toLower only the object's name is lowered, not the search name, so name
                // must already be lowercase: searching "Icon" with toLower true never matches.
                if (toLower)
                {
                    if (go.name.ToLower() == name)
                    {
                        return go;
                    }
                }
                else if (go.name == name)
                {
                    return go;
                }
            }

            return null;
        }
        public static List<Transform> FindAllProgeny(this Transform parent, string name)
        {
            List<Transform> lst = new List<Transform>();
            if (parent == null)
            {
                return lst;
            }
            // Same search as FindProgeny but case-sensitive and collecting every match, including
            // the parent when its own name matches; a null parent yields an empty list.
            var arr = parent.GetComponentsInChildren<Transform>();
            foreach (var go in arr)
            {
                if (go.name == name)
                {
                    lst.Add(go);
                }
            }

            return lst;
        }
        /// <summary>
        /// 显示/隐藏组件所在的物体
        /// </summary>
        public static void SetActive(this Component component, bool active)
        {
            component.gameObject.SetActive(active);
        }

        ///Image置灰色
        public static void Gray(this Image image, bool isGray = true)
        {
            // Passing false assigns null, which puts the Image back on the default UI material;
            // any custom material set before is replaced either way.
            image.material = isGray ? UIStaticTemplate.GrayMat : null;
        }
        ///Image置灰色
        public static void Gray2(this Image image, bool isGray = true)
        {
            image.material = isGray ? UIStaticTemplate.GrayMat2 : null;
        }

        /// <summary>
        /// 限制距离Vector2
        /// </summary>
        public static bool EqualLimit(this Vector2 a, Vector2 b, float range = 0.001f)
        {
            // Compares straight-line distance to range, so (0,0) and (0.0006,0.0008) are 0.001
            // apart and count as equal with the default.
            return Vector2.Distance(a, b) <= range;
        }


        /// <summary>
        /// LerpX
        /// </summary>
        public static Vector3 LerpX(this Vector3 a, Vector3 b, float t)
        {
            // t is clamped to 0..1, so there is no extrapolation, and only x moves: a=(0,5,0),
            // b=(10,0,0), t=0.5 gives (5,5,0). a is a struct copy, so the caller's vector is
            // unchanged unless it assigns the result.
            t = Mathf.Clamp01(t);
            a.x = Mathf.Lerp(a.x, b.x, t);
            return a;
        }
        /// <summary>
        /// LerpY
        /// </summary>
        public static Vector3 LerpY(this Vector3 a, Vector3 b, float t)
        {
            // Same as LerpX, but only y is interpolated.
            t = Mathf.Clamp01(t);
            a.y = Mathf.Lerp(a.y, b.y, t);
            return a;
        }
        /// <summary>
        /// LerpZ
        /// </summary>
        public static Vector3 LerpZ(this Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp01(t);
            a.z = Mathf.Lerp(a.z, b.z, t);
            return a;
        }

        /// <summary>
        /// Equal限制值
        /// </summary>
        public static bool EqualLimit(this Vector3 a, Vector3 b)
        {
            // Same test as the Vector2 EqualLimit, with the tolerance fixed at 0.001.
            return Vector3.Distance(a, b) <= 0.001f;
        }
    }
}
