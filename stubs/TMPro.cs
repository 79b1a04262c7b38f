// A stand-in for TextMeshPro: the text is held, not drawn.
namespace TMPro
{
	public class TextMeshPro : UnityEngine.MonoBehaviour
	{
		public string text;
	}
}
