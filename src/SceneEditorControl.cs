/*
 * Declares empty edit-mode MonoBehaviour marker components and two serializable data types.
 * SerializableVector3 copies a Vector3's x, y and z to and from plain float fields.
 * SceneObjectList groups the BoxPositionJson, AllBroadJson, AllPropJson, AllCubeJson and
 * AllTempJson strings of one scene.
 */
using UnityEngine;

[System.Serializable]
[ExecuteInEditMode]
public class BroadScript : MonoBehaviour
{
}
[ExecuteInEditMode]
public class BackBroadEditor : MonoBehaviour
{
}
[ExecuteInEditMode]
public class BoxBroadEditor : MonoBehaviour
{
}
[ExecuteInEditMode]
public class ClampEditorController : MonoBehaviour
{
}
[System.Serializable]
public class SerializableVector3
{
    /// <summary>
    /// Plain public fields so JSON and Unity serializers can write x, y and z directly.
    /// </summary>
    public float x;
    public float y;
    public float z;

    // 构造函数
    public SerializableVector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    // 从UnityEngine.Vector3转换的构造函数
    public SerializableVector3(Vector3 vector)
    {
        this.x = vector.x;
        this.y = vector.y;
        this.z = vector.z;
    }

    // 将当前SerializableVector3转换为UnityEngine.Vector3
    public Vector3 ToVector3()
    {
        return new Vector3(x, y, z);
    }
}
[System.Serializable]
[ExecuteInEditMode]
public class SceneObjectList
{
    public string BoxPositionJson;
    public string AllBroadJson;
    public string AllPropJson;
    public string AllCubeJson;
    public string AllTempJson;
}
[System.Serializable]
[ExecuteInEditMode]
public class CubeScript : MonoBehaviour
{
}
[System.Serializable]
[ExecuteInEditMode]
public class PropScript : MonoBehaviour
{
}
