/*
 * Plays a two-frame sprite animation that flips every 20 frames, drifts right 0.12 units per
 * frame, and destroys the object once no camera renders it.
 */
using UnityEngine;

public class AlienMenu : MonoBehaviour {
	public Sprite[] sprites;
	int spriteCounter;
	int spriteIndex;

	SpriteRenderer spriterenderer;
	Vector3 position;

	void Start() {
		spriterenderer = GetComponent<SpriteRenderer> ();

		if (spriterenderer.sprite == null) {
			spriterenderer.sprite = sprites [0];
		}
	}

	// Update is called once per frame
	void Update () {
		spriteCounter++;

		if (spriteCounter == 20) {
			if (spriteIndex == 0) {
				spriteIndex = 1;
				spriterenderer.sprite = sprites [1];
				spriteCounter = 0;
			} else {
				spriteIndex = 0;
				spriterenderer.sprite = sprites [0];
				spriteCounter = 0;
			}
		}

		position = transform.position;
		// The step is per frame, not scaled by Time.deltaTime, so speed follows the frame rate.
		position.x += 0.12f;
		transform.position = position;

	}

	void OnBecameInvisible() {
		Destroy (gameObject);
	}
}
