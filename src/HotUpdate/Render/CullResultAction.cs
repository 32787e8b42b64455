/*
 * Delegate type that carries a list of integers together with a Camera.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Render
{
public delegate void CullResultAction(List<int> list, Camera camera);
}
