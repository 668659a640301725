// Stand-in for Unity's UI (UnityEngine.UI): the text, button and image that the scripts set, nothing drawn.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Button : Component
	{
		public bool interactable = true;
	}

	public class Image : Component
	{
		public Sprite sprite;
	}
}

// Namespaces that the scripts name in a using and take nothing from: a namespace of another assembly is seen
// only through a type in it, so each holds one empty internal class.
namespace UnityEngine.SceneManagement { class Empty { } }
namespace UnityEngine.Events { class Empty { } }
namespace GooglePlayGames { class Empty { } }
namespace GooglePlayGames.BasicApi { class Empty { } }
namespace Stores { class Empty { } }
