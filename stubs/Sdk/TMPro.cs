// Stand-in for TextMesh Pro (TMPro): the game imports the namespace but calls nothing in it.

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
    }
}
