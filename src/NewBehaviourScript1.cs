using UnityEngine;

public class NewBehaviourScript1 : MonoBehaviour {

	// Use this for initialization
	void Start () {
       // Destroys its own object as soon as it starts, so Update never runs.
       Destroy(gameObject); 
	}
	
	// Update is called once per frame
	void Update () {

	}
}
