// Stand-in for Unity's UI package (host engine, not rebuilt): the fields of Text, Image and
// Button that the scripts set. Nothing is drawn.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = string.Empty;
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
    }
}
