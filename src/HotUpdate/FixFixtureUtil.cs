/*
 * Reflection helpers that decide which fields of a fixture object take values from a
 * ComponentFixture. GetSerializeProperty picks the fields and CheckType limits them to supported
 * element types. IsArray and GetElementType describe how a chosen field is stored, with arrays and
 * List<> treated alike through their element type.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace HotUpdate
{
    public class FixFixtureUtil
    {
        /// <summary>
        /// Accepts Unity object subclasses, fixture objects, string, primitives such as int, float
        /// and bool, enums, and the listed Unity value types plus AnimationCurve. Any other type,
        /// e.g. a custom struct or decimal, is rejected.
        /// </summary>
        public static bool CheckType(Type field_type)
        {
            bool isUObject = field_type.IsSubclassOf(typeof(UnityEngine.Object)) || typeof(IFixtureComponent).IsAssignableFrom(field_type);
            bool isString = field_type == typeof(string);
            bool isStruct = (field_type == typeof(Vector2)
                             || field_type == typeof(Vector3)
                             || field_type == typeof(Vector4)
                             || field_type == typeof(Vector2Int)
                             || field_type == typeof(Vector3Int)
                             || field_type == typeof(Color)
                             || field_type == typeof(AnimationCurve));
            bool isPrimitive = field_type.IsPrimitive;
            bool isEnum = field_type.IsEnum;
            bool isUnknownType = !isUObject && !isString && !isStruct && !isPrimitive && !isEnum;
            if (isUnknownType)
            {
                return false;
            }

            return true;
        }

        public static bool IsArray(FieldInfo field)
        {
            var type = field.FieldType;
            if (type.IsArray)
            {
                return true;
            }

            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// For List&lt;T&gt; returns T, for an array its element type, otherwise the field type
        /// itself; for int[][] that is int[], since only one level is unwrapped.
        /// </summary>
        public static Type GetElementType(FieldInfo field)
        {
            var type = field.FieldType;
            var elementType = field.FieldType;
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                // 泛型集合，且是List
                elementType = type.GenericTypeArguments[0];
            }
            if (type.IsArray)
            {
                // 数组
                elementType = type.GetElementType();
            }
            return elementType;
        }

        /// <summary>
        /// Keeps fields whose element type passes CheckType, that lack [NonSerialized], and that
        /// are either non-private or marked [SerializeField]. GetFields does not return a base
        /// class's private fields, so a private [SerializeField] field declared in a base class is
        /// never picked.
        /// </summary>
        public static List<FieldInfo> GetSerializeProperty(Type type)
        {
            const BindingFlags bindingFlags = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

            var fieldInfos = type.GetFields(bindingFlags);
            var propertyList = new List<FieldInfo>(fieldInfos.Length);
            for (var i = 0; i < fieldInfos.Length; i++)
            {
                var fieldInfo = fieldInfos[i];
                var fieldType = fieldInfo.FieldType;
                Type arrayType = null;
                if (fieldType.IsGenericType && fieldType.GetGenericTypeDefinition() == typeof(List<>))
                {
                    // 泛型集合，且是List
                    arrayType = fieldType.GenericTypeArguments[0];
                }
                if (fieldType.IsArray)
                {
                    // 数组
                    arrayType = fieldType.GetElementType();
                }
                // Checks the element type for collections and the field type otherwise; e.g.
                // List<Vector3> is checked as Vector3.
                var h = CheckType(arrayType != null ? arrayType : fieldType);
                if (h && fieldInfo.GetCustomAttribute<NonSerializedAttribute>(true) == null)
                {
                    if (!fieldInfo.IsPrivate || fieldInfo.GetCustomAttribute<SerializeField>(true) != null)
                    {
                        propertyList.Add(fieldInfo);
                    }
                }
            }
            return propertyList;
        }
    }
}
