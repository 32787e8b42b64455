namespace HotUpdate
{
    [System.Serializable]
    public enum OriginLayer
    {
#if UNITY_EDITOR
        [UnityEngine.InspectorName("无")]
#endif
        None = 0,
#if UNITY_EDITOR
        [UnityEngine.InspectorName("根节点(非场景相关)")]
#endif
        MapRoot = 1,
#if UNITY_EDITOR
        [UnityEngine.InspectorName("地形相关")]
#endif
        Terrain = 2,
#if UNITY_EDITOR
        [UnityEngine.InspectorName("建筑")]
#endif
        Building = 3,
#if UNITY_EDITOR
        [UnityEngine.InspectorName("其他静态物件")]
#endif
        Other = 4,
#if UNITY_EDITOR
        [UnityEngine.InspectorName("树")]
#endif
        Tree = 5,
#if UNITY_EDITOR
        [UnityEngine.InspectorName("装饰特效")]
#endif
        AdornEffect = 6,
#if UNITY_EDITOR
        [UnityEngine.InspectorName("远景对象")]
#endif
        DistantView = 7,
#if UNITY_EDITOR
        [UnityEngine.InspectorName("草")]
#endif
        Grass = 8,
#if UNITY_EDITOR
        [UnityEngine.InspectorName("墙 不透光/动态阻挡/隔物体视野")]
#endif
        Wall = 9,
#if UNITY_EDITOR
        [UnityEngine.InspectorName("水面")]
#endif
        Water = 10,
    }
}
