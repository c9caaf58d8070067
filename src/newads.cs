using UnityEngine;
using System.Collections;

public class newads : MonoBehaviour {
public GameObject intest;

	// Use this for initialization
	IEnumerator Start () {
		intest.SetActive(false);
		yield return new WaitForSeconds(10);
		 intest.SetActive(true);
		 // timeScale 0 also freezes WaitForSeconds and scaled motion, and nothing here restores
		 // it.
		 Time.timeScale = 0;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
