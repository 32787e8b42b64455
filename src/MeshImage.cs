/*
 * Draws an Image as a custom polygon: SetPos stores points in local rect coordinates and derives
 * UVs from them, SetSize can rescale the points to fit a new size, and OnPopulateMesh builds
 * vertices from the points and triangles from Triangulator's index list. When no points are set,
 * or building the mesh throws, the normal Image mesh is drawn instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class MeshImage : Image
{
    private Vector2[] pos;
    private Vector2[] uvs;
    public int rotatePointIndex = 0;
    
    [SerializeField] private bool isErrorReset = false;
    public void SetPos(Vector2[] pos,bool referesh)
    {
        // The caller's array is kept, not copied, so later edits to it, including SetSize's
        // in-place scaling, change this mesh.
        this.pos = pos;
        // UVs use the rect size at this moment, so a point at (50, -25) on a 200x100 rect maps to
        // (0.75, 0.25).
        uvs = SetUvs(pos);
        if (referesh)
        {
            SetAllDirty();
        }
    }

    public void SetSize(float width,float height,bool adaptPointToSize)
    {
        //根据宽高来设置
        rectTransform.sizeDelta = new Vector2(width,height);
        if (adaptPointToSize)
        {
            //获取适应的宽高比
            float minx = 9999;
            float miny = 9999;
            float maxx = -1;
            float maxy = -1;
            foreach (var temp in pos)
            {
                if (temp.x < minx)
                    minx = temp.x;
                if (temp.x > maxx)
                    maxx = temp.x;
                if (temp.y < miny)
                    miny = temp.y;
                if (temp.y > maxy)
                    maxy = temp.y;
            }

            float getWidth = maxx - minx;
            float getHeigh = maxy - miny;
            float radio1 = getWidth / width;
            float radio2 = getHeigh / height;
            //找出最大比例
            var maxRadio = radio1 > radio2 ? radio1 : radio2;
            //设置所有点
            for (int i = 0; i < pos.Length; i++)
            {
                // Dividing by the larger ratio makes both axes fit: points spanning 400x100 fitted
                // into 200x100 give ratios 2 and 1, so every point is halved and the span becomes
                // 200x50.
                pos[i] /= maxRadio;
            }
            
            SetPos(pos,true);
        }
    }

    public void SetRotatePointIndex(int index)
    {
        rotatePointIndex = index;
    }

    public Vector2[] GetPos()
    {
        return pos;
    }

    private Vector2[] SetUvs(Vector2[] tempPos)
    {
        Vector2[] retUvs = new Vector2[tempPos.Length];
        for (var i = 0; i < tempPos.Length; i++)
        {
            retUvs[i] = new Vector2(tempPos[i].x/rectTransform.rect.width+0.5f,tempPos[i].y/rectTransform.rect.height+0.5f);
        }
        return retUvs;
    }

    protected override void OnPopulateMesh(VertexHelper vh)
    {
        Vector2[] pos = this.pos;
        Vector2[] uvs = this.uvs;
        if (pos == null)
        {
            base.OnPopulateMesh(vh);
            return;
        }
        Color32 color32 = color;
        vh.Clear();
        try
        {
            for (int i = 0; i < pos.Length; i++)
            {
                vh.AddVert(pos[i], color32, uvs[i]);
            }
            Triangulator triangulator = new Triangulator(pos);
            int[] indices = triangulator.Triangulate();
            // Indices are taken three at a time, and a trailing group of fewer than three is
            // skipped.
            for (int i = 0; i < indices.Length - 2; i += 3)
            {
                vh.AddTriangle(indices[i], indices[i + 1], indices[i + 2]);
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.ToString());
            base.OnPopulateMesh(vh);
        }
    }
}
