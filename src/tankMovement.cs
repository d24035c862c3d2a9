/*
 * Drives the player's tank from keyboard keys or on-screen buttons. It moves the tank right,
 * toggles the barrel, and fires bullets whose spawn offset and force depend on a four-state sprite
 * index. When an Alien touches the tank, it stops taking input, loses its physics, spawns the
 * ender object and adds one to a saved play counter. After one second it loads a scene chosen by
 * the camera's high-score check.
 */
using System.Collections; 
using System.Collections.Generic; 
using UnityEngine; 
 
public class tankMovement : MonoBehaviour { 
	/// <summary>
	/// Horizontal step applied once per Update frame; set to 0.1 in Start, so the speed depends on
	/// the frame rate.
	/// </summary>
	private float moveAmount; 
	/// <summary>
	/// Needs at least four entries, indexed by currentSprite: 0 and 1 fire toward +x, 2 and 3
	/// toward -x, and 1 and 3 add the upward offset and force.
	/// </summary>
	public Sprite[] sprites; 
	 
	private int currentSprite; 
	 
	private SpriteRenderer spriterenderer; 
	 
	/// <summary>
	/// Cleared on an Alien collision; Update then ignores all input.
	/// </summary>
	public bool alive = true; 
	 
	public GameObject bullet; 
 
	public int bulletXSpeed; 
	public int bulletYSpeed; 
 
	public float bulletXPos; 
	public float bulletYPosForeward; 
	public float bulletYPosUp; 
	 
	public GameObject RightButton; 
	public GameObject BarrelButton; 
	public GameObject FireButton; 
 
	public GameObject ender; 
	public GameObject camera; 
	private Camera cameraScript; 
	 
	public AudioSource audio2; 
	public AudioClip shootSound; 
	public AudioClip gameOverSound; 
	 
	public GUIStyle gameOverTextStyle; 
 
	// Use this for initialization 
	void Start () { 
		// Read only here, so the value saved on death is this starting value plus one.
		timesPlayed = PlayerPrefs.GetInt("playCounter",0); 
		cameraScript = camera.GetComponent<Camera>(); 
		moveAmount = 0.1f; 
		spriterenderer = GetComponent<SpriteRenderer>(); 
		 
		// Keeps a sprite set in the editor, although currentSprite still starts at 0.
		if (spriterenderer.sprite == null) { 
			spriterenderer.sprite = sprites[0]; 
		} 
		 
		audio2 = GetComponent<AudioSource>(); 
		// Loads the clip's audio data ahead of the first PlayOneShot.
		shootSound.LoadAudioData(); 
	} 
	 
	// Update is called once per frame 
	void Update () { 
		if (!alive) { 
			return; 
		} 
		//Move to the right 
		if (Input.GetKey(KeyCode.RightArrow) || RightButton.GetComponent<RightButton>().pressed) { 
			// Moving right keeps the raised or forward barrel but forces a right-facing sprite: 3
			// or 1 becomes 1, and 0 or 2 becomes 0.
			if (currentSprite == 3 || currentSprite == 1) { 
				spriterenderer.sprite = sprites[1]; 
				currentSprite = 1; 
			} 
			else { 
				spriterenderer.sprite = sprites[0]; 
				currentSprite = 0; 
			} 
			 
			position = this.transform.position; 
			position.x = position.x + moveAmount; 
			this.transform.position = position; 
		} 
		 
		//Rotate barrel 
		if (Input.GetKeyDown(KeyCode.UpArrow) || BarrelButton.GetComponent<BarrelButton>().pressed) { 
			// Toggles raised and forward while keeping the facing: 0 and 1 swap, and 2 and 3 swap.
			if (currentSprite == 1) { 
				spriterenderer.sprite = sprites[0]; 
				currentSprite = 0; 
			} 
			else if (currentSprite == 3) { 
				spriterenderer.sprite = sprites[2]; 
				currentSprite = 2; 
			} 
			else if (currentSprite == 0) { 
				spriterenderer.sprite = sprites[1]; 
				currentSprite = 1; 
			} 
			else if (currentSprite == 2) { 
				spriterenderer.sprite = sprites[3]; 
				currentSprite = 3; 
			} 
			 
			// Clearing the flag makes each on-screen press toggle only once, matching GetKeyDown
			// for the key.
			BarrelButton.GetComponent<BarrelButton>().pressed = false; 
		} 
		 
		//fire 
		if (Input.GetKey(KeyCode.Space) || FireButton.GetComponent<FireButton>().pressed) { 
			// Space uses GetKey, so holding it spawns a bullet every frame; the button flag is
			// cleared after each shot.
			bulletPosition = this.transform.position; 
			// Example: at sprite 3 the bullet spawns at x minus bulletXPos and y plus
			// bulletYPosUp, and gets the force (-bulletXSpeed, bulletYSpeed).
			switch (currentSprite) { 
				case 0: 
					bulletPosition.x = bulletPosition.x + bulletXPos; 
					bulletPosition.y = bulletPosition.y + bulletYPosForeward; 
					break; 
				case 1: 
					bulletPosition.x = bulletPosition.x + bulletXPos; 
					bulletPosition.y = bulletPosition.y + bulletYPosUp; 
					break; 
				case 2: 
					bulletPosition.x = bulletPosition.x - bulletXPos; 
					bulletPosition.y = bulletPosition.y + bulletYPosForeward; 
					break; 
				case 3: 
					bulletPosition.x = bulletPosition.x - bulletXPos; 
					bulletPosition.y = bulletPosition.y + bulletYPosUp; 
					break; 
			} 
			 
		 
			// The rotation keeps the tank's x, y and w components and puts a random value from 0
			// to 2 in z.
			GameObject newBullet = (GameObject) Instantiate(bullet, bulletPosition, new Quaternion(this.transform.rotation.x, this.transform.rotation.y, Random.Range(0.0f, 2), this.transform.rotation.w)); 
			switch (currentSprite) { 
				case 0: 
					newBullet.GetComponent<Rigidbody2D>().AddForce(new Vector2(bulletXSpeed, 0)); 
					break; 
				case 1: 
					newBullet.GetComponent<Rigidbody2D>().AddForce(new Vector2(bulletXSpeed, bulletYSpeed)); 
					break; 
				case 2: 
					newBullet.GetComponent<Rigidbody2D>().AddForce(new Vector2(-bulletXSpeed, 0)); 
					break; 
				case 3: 
					newBullet.GetComponent<Rigidbody2D>().AddForce(new Vector2(-bulletXSpeed, bulletYSpeed)); 
					break; 
			} 
			 
			audio2.PlayOneShot(shootSound, 0.7F); 
			FireButton.GetComponent<FireButton>().pressed = false; 
		} 
		 
		 
	} 
	 
	private Vector3 position; 
	 
	private Alien enemy; 
	 
	private Vector3 bulletPosition; 
	 
	private int timesPlayed; 
	 
		 
	public void OnCollisionEnter2D(Collision2D collision) { 
		// Only contacts with an Alien end the game; other collisions are ignored.
		enemy = collision.gameObject.GetComponent<Alien>(); 
		if (enemy != null) { 
			alive = false; 
			// Removing the body and collider stops further collisions from reaching this handler.
			Destroy(GetComponent<Rigidbody2D>()); 
			Destroy(GetComponent<Collider2D>()); 
			audio2.PlayOneShot(gameOverSound, 0.7F); 
			// The ender object appears 6 units right of and 2 units above the tank.
			var position = this.transform.position; 
			position.y = position.y+2; 
			position.x = position.x+6; 
			Instantiate(ender, position, this.transform.rotation); 
			PlayerPrefs.SetInt("playCounter", timesPlayed+1); 
			StartCoroutine(waitThenEndLevel()); 
		} 
	} 
	 
	/// <summary>
	/// Waits one second, then loads scene 4 if the camera's Camera component reports a beaten high
	/// score, or scene 1 otherwise.
	/// </summary>
	IEnumerator waitThenEndLevel() { 
		yield return new WaitForSeconds(1); 
		if (cameraScript.hasBeatenHighscore()) { 
			Application.LoadLevel(4); 
		} 
		else { 
			Application.LoadLevel(1); 
		} 
	} 
} 
