using UnityEngine.UI;

namespace HotUpdate.UIExtern
{
    /// <summary>
    /// 输入框（预制体上用的扩展输入框，占位文字由 InputFieldPlaceholder 在选中时隐藏）
    /// </summary>
    public class InputFieldEX : InputField
    {
    }
}
