/*
 * Holds a component's inspector-set values as Unity-serialized arrays of named entries, one array
 * per value kind. It flattens them into a single name-to-array dictionary for code that fills a
 * plain object's fields. GetKeyValues builds that dictionary on first call and returns the same
 * instance until ClearKeyValues drops it, so edits to the serialized arrays are only seen after a
 * clear. Target records the object last bound to this component by FixAssign and is dropped on
 * destroy. SerializableNode pairs a key with a value array, and each [Serializable] subclass fixes
 * the element type to a concrete one.
 */
using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

namespace HotUpdate
{
    public class ComponentFixture : MonoBehaviour
    {
        [SerializeField, HideInInspector] private int mTypeGuid = 0;

        /// <summary>
        /// Each entry's Key is matched against a field name. Its Value array holds one element for
        /// a single field, or all elements for an array or list field.
        /// </summary>
        [SerializeField, HideInInspector] private SerializableBoolean[] mBoolean;
        [SerializeField, HideInInspector] private SerializableFloat[] mFloat;
        [SerializeField, HideInInspector] private SerializableInt[] mInt;
        [SerializeField, HideInInspector] private SerializableString[] mString;
        [SerializeField, HideInInspector] private SerializableVector2[] mVector2;
        [SerializeField, HideInInspector] private SerializableVector3[] mVector3;
        [SerializeField, HideInInspector] private SerializableVector4[] mVector4;
        [SerializeField, HideInInspector] private SerializableVector2Int[] mVector2Int;
        [SerializeField, HideInInspector] private SerializableVector3Int[] mVector3Int;
        [SerializeField, HideInInspector] private SerializableColor[] mColor;
        [SerializeField, HideInInspector] private SerializableAnimationCurve[] mCurve;
        [SerializeField, HideInInspector] private SerializableEnum[] mEnum;
        [SerializeField, HideInInspector] private SerializableEnum[] mStruct;
        [SerializeField, HideInInspector] private SerializableUObject[] mUObject;
        [SerializeField, HideInInspector] private SerializableFixture[] mFixture;

        /// <summary>
        /// Lazily built cache of every entry above, keyed by entry Key; null means it has not been
        /// built yet.
        /// </summary>
        private Dictionary<string, Array> keyValues = null;

        /// <summary>
        /// Not serialized, so it is empty again after load; FixAssign sets it at runtime, and
        /// FixAssignFixtureCache reuses it when the type matches.
        /// </summary>
        [NonSerialized] public IFixtureComponent Target = null;

        private void OnDestroy()
        {
            Target = null;
        }

        /// <summary>
        /// Drops the cached dictionary so the next GetKeyValues rereads the serialized arrays; the
        /// inspector path of FixAssign calls this before each assign.
        /// </summary>
        public void ClearKeyValues()
        {
            keyValues?.Clear();
            keyValues = null;
        }
        
        /// <summary>
        /// Returns the cached dictionary if present; otherwise it adds every entry of all fifteen
        /// arrays. Add throws if two entries share a Key, even across kinds, e.g. an int named
        /// "speed" and a float named "speed". Each array must be non-null, since foreach over null
        /// throws.
        /// </summary>
        public Dictionary<string, Array> GetKeyValues()
        {
            if (keyValues != null)
            {
                return keyValues;
            }

            keyValues = new Dictionary<string, Array>();

            foreach (var node in mBoolean)
            {
                // The Value array is stored by reference, so later changes to it show through the
                // dictionary.
                keyValues.Add(node.Key, node.Value);
            }

            foreach (var node in mColor)
            {
                keyValues.Add(node.Key, node.Value);
            }

            foreach (var node in mCurve)
            {
                keyValues.Add(node.Key, node.Value);
            }

            foreach (var node in mFloat)
            {
                keyValues.Add(node.Key, node.Value);
            }

            foreach (var node in mInt)
            {
                keyValues.Add(node.Key, node.Value);
            }

            foreach (var node in mString)
            {
                keyValues.Add(node.Key, node.Value);
            }

            foreach (var node in mVector2)
            {
                keyValues.Add(node.Key, node.Value);
            }

            foreach (var node in mVector2Int)
            {
                keyValues.Add(node.Key, node.Value);
            }

            foreach (var node in mVector3)
            {
                keyValues.Add(node.Key, node.Value);
            }

            foreach (var node in mVector3Int)
            {
                keyValues.Add(node.Key, node.Value);
            }

            foreach (var node in mVector4)
            {
                keyValues.Add(node.Key, node.Value);
            }

            foreach (var node in mUObject)
            {
                keyValues.Add(node.Key, node.Value);
            }

            foreach (var node in mFixture)
            {
                keyValues.Add(node.Key, node.Value);
            }

            foreach (var node in mEnum)
            {
                keyValues.Add(node.Key, node.Value);
            }

            foreach (var node in mStruct)
            {
                keyValues.Add(node.Key, node.Value);
            }

            return keyValues;
        }
    }

    /// <summary>
    /// Pairs a name with the array of values stored under it; Key must be unique across all of one
    /// fixture's arrays.
    /// </summary>
    public class SerializableNode<T>
    {
        public string Key;
        public T[] Value;
    }

    [Serializable]
    public class SerializableBoolean : SerializableNode<bool>
    {
    }

    [Serializable]
    public class SerializableFloat : SerializableNode<float>
    {
    }

    [Serializable]
    public class SerializableInt : SerializableNode<int>
    {
    }

    [Serializable]
    public class SerializableString : SerializableNode<string>
    {
    }

    [Serializable]
    public class SerializableVector2 : SerializableNode<Vector2>
    {
    }

    [Serializable]
    public class SerializableVector3 : SerializableNode<Vector3>
    {
    }

    [Serializable]
    public class SerializableVector4 : SerializableNode<Vector4>
    {
    }

    [Serializable]
    public class SerializableVector2Int : SerializableNode<Vector2Int>
    {
    }

    [Serializable]
    public class SerializableVector3Int : SerializableNode<Vector3Int>
    {
    }

    [Serializable]
    public class SerializableColor : SerializableNode<Color>
    {
    }

    [Serializable]
    public class SerializableAnimationCurve : SerializableNode<AnimationCurve>
    {
    }

    [Serializable]
    public class SerializableUObject : SerializableNode<UnityEngine.Object>
    {
    }

    [Serializable]
    public class SerializableFixture : SerializableNode<ComponentFixture>
    {
    }

    /// <summary>
    /// Enum values are held as their int values.
    /// </summary>
    [Serializable]
    public class SerializableEnum : SerializableNode<int>
    {
    }

    [Serializable]
    public class SerializableStruct : SerializableNode<int>
    {
    }
}
