using UnityEngine;

public class muzzle : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		Cursor.visible = false;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 pos = Input.mousePosition;
		
		// Viewport coordinates run from 0 to 1, so the object moves within that range in world
		// units.
		transform.position = Camera.main.ScreenToViewportPoint (pos);
	
	}
}
