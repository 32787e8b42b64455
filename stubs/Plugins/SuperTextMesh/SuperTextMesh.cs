// Stand-in for Super Text Mesh (a rich-text mesh renderer for Unity): rendering is plain here, so it keeps its text and style and builds no mesh.
using UnityEngine;

public class SuperTextMesh : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;
    public Color outlineColor = Color.black;
    public float size = 1f;

    /// <summary>Lays the text out again; without a mesh there is nothing to lay out.</summary>
    public void Rebuild()
    {
    }
}
