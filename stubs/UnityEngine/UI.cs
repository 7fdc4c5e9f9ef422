// Stand-in for the Unity engine: the UI components the game scripts use. It is not the engine; it
// does only what the scripts, the start and the tests call.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public Color color;
    }

    public class Slider : MonoBehaviour
    {
        public float value;
    }

    public class Image : MonoBehaviour
    {
        public Color color;
    }
}
