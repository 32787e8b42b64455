/*
 * Holds a position, a PropId and a GridPropData; DinggingSceneData loads lists of these.
 */
namespace Script.RuntimeScript.model.Data
{
    public class PropTempData
    {
        public int x;
        public int y;
        public int PropId;
        public GridPropData ConfigData;
    }
}
