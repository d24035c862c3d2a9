using UnityEngine; 
 
public class yesfacebook : MonoBehaviour { 
	// Use this for initialization 
	void Start () { 
		 
	} 
	 
	// Update is called once per frame 
	void Update () { 
		 
	} 
	 
	/// <summary>
	/// Tapping this object opens scene 5.
	/// </summary>
	void OnMouseDown() { 
		Application.LoadLevel(5); 
	} 
} 
