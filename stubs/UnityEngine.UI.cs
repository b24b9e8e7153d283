// Stand-in for the Unity engine (UnityEngine.UI): UI components that hold the values the scripts set; a Toggle fires its change.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1f;
    }

    public struct ColorBlock
    {
        public Color normalColor, highlightedColor;
        public static ColorBlock defaultColorBlock { get { return new ColorBlock { normalColor = Color.white, highlightedColor = new Color(0.9607843f, 0.9607843f, 0.9607843f, 1f) }; } }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
        public ColorBlock colors = ColorBlock.defaultColorBlock;
        Image _image;
        /// <summary>The target graphic; by default the Image on the same object (as the editor sets it).</summary>
        public Image image { get { return _image ?? (_image = GetComponent<Image>()); } set { _image = value; } }
    }

    public class Button : Selectable { }

    public class Toggle : Selectable
    {
        bool _isOn;
        /// <summary>The inspector's wiring: told which toggle changed, when isOn changes (copied with a prefab).</summary>
        public System.Action<Toggle> onValueChanged;
        public bool isOn { get { return _isOn; } set { if (_isOn == value) return; _isOn = value; if (onValueChanged != null) onValueChanged(this); } }
    }

    public class InputField : Selectable
    {
        public string text = "";
        public void ActivateInputField() { }
    }

    public class Slider : Selectable
    {
        public float value;
    }

    public class Outline : MonoBehaviour { }

    public class ScrollRect : MonoBehaviour
    {
        public float verticalNormalizedPosition = 1f;
    }
}
