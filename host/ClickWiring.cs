using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	/// <summary>A button's click wired to a method of a component, as the scene wires it, and wired again on a copy (as a prefab's wiring comes with it).</summary>
	public class ClickWiring : MonoBehaviour
	{
		public Button button;
		public MonoBehaviour target;
		public string method;

		public static void Wire(Button button, MonoBehaviour target, string method)
		{
			var wiring = button.gameObject.AddComponent<ClickWiring>();
			wiring.button = button;
			wiring.target = target;
			wiring.method = method;
		}

		void Awake() { button.onClick.AddListener(() => target.gameObject.SendMessage(method)); }
	}
}
