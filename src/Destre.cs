using UnityEngine;

/// <summary>
/// Both callbacks are empty, so the component has no effect at runtime.
/// </summary>
public class Destre : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
   
	}
}
