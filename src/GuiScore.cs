using UnityEngine;
using UnityEngine.UI;

namespace MelsaVex.VRSystem
{
/// <summary>
/// Writes a text on the UI Text of its object.
/// </summary>
public class GuiScore : MonoBehaviour {
	Text text;

	// Taken in Awake: SystemLoader writes from its own Start
	void Awake () {
		text = GetComponent<Text>();
	}

	public void SetText(string s){
		text.text = s;
	}
}
}
