/*
 * Holds pressed true from mouse down until mouse up, like a held key.
 */
using UnityEngine;

public class RightButton : MonoBehaviour {
	public bool pressed;

	void OnMouseDown() {
		pressed = true;
	}

	void OnMouseUp() {
		pressed = false;
	}
}
