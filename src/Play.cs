using UnityEngine;
using System.Collections;

public class Play : MonoBehaviour {
	
	// Use this for initialization
	IEnumerator Start () {
   // Start runs as a coroutine, so the object lives about two seconds.
   yield return new WaitForSeconds(2);
        Destroy(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
