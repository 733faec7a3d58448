// Stand-in for Unity's UnityEngine.UI components that the scripts use: not Unity itself; each
// only holds the value that the scripts set and the example host shows.
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = string.Empty;
	}

	public class InputField : MonoBehaviour
	{
		public string text = string.Empty;
	}

	public class LayoutElement : MonoBehaviour
	{
		public float preferredHeight;
	}
}
