// Stand-in for Unity's UI widgets (UnityEngine.UI), not Unity itself: they hold the values set and
// draw nothing.
namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        public float value;
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public float fillAmount = 1f;
    }
}
