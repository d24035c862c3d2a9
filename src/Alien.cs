/*
 * Animates an enemy by swapping between two sprites every 20 frames, moves it left 0.12 units each
 * frame, and destroys it on a collision with any object carrying a Bullet component.
 */
using UnityEngine;

public class Alien : MonoBehaviour {
	public Sprite[] sprites;
	int spriteCounter;
	int spriteIndex;

	SpriteRenderer spriterenderer;
	Vector3 position;
	Bullet bullet;

	void Start() {
        spriterenderer = GetComponent<SpriteRenderer> ();

        if (spriterenderer.sprite == null) {
            // The sprites array needs at least two entries, since Update also reads index 1.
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
		position.x -= 0.12f;
		transform.position = position;
	}

	public void OnCollisionEnter2D(Collision2D collision){
		bullet = collision.gameObject.GetComponent<Bullet> ();

		if (bullet != null) {
			Destroy (gameObject);
		}
	}
}
