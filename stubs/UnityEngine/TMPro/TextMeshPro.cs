// Stand-in for Unity: TMPro.TextMeshProUGUI (the UI text) and TMPro.TextMeshPro (the text in the 3D world), both TMP_Text.
namespace TMPro
{
    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TextMeshPro : TMP_Text
    {
    }
}
