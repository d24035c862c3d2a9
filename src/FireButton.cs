/*
 * Records a click in pressed; this class never clears it.
 */
using UnityEngine;

public class FireButton : MonoBehaviour {
	public bool pressed;

	void OnMouseDown() {
		pressed = true;
	}
}
