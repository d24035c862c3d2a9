using UnityEngine;

/// <summary>
/// Follows the tank; the score is how far it has come since Start.
/// </summary>
public class Camera : MonoBehaviour {
	public GameObject tank;

	float startX;
	float offset;
	Vector3 position;

	void Start() {
		startX = transform.position.x;
		offset = startX - tank.transform.position.x;
	}

	void Update() {
		position = transform.position;
		position.x = tank.transform.position.x + offset;
		transform.position = position;
	}

	public bool hasBeatenHighscore() {
		int score = Mathf.RoundToInt(transform.position.x - startX);
		if (score > PlayerPrefs.GetInt("highscore", 0)) {
			PlayerPrefs.SetInt("highscore", score);
			return true;
		}
		return false;
	}
}
