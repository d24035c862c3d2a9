/*
 * Records a click in pressed, which this class never sets back to false.
 */
using UnityEngine;

public class BarrelButton : MonoBehaviour {
	public bool pressed;

	void OnMouseDown() {
		pressed = true;
	}
}
