// Stand-in for Unity's UI components (UnityEngine.UI: Graphic, Image, Text, Selectable, Button):
// not Unity itself. Nothing is drawn; the host prints texts and sprites as the screen.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public Material material;

        public RectTransform rectTransform { get { return (RectTransform)transform; } }

        /// <summary>The art is blank, so there is no native size to take.</summary>
        public void SetNativeSize()
        {
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
    }
}
