/*
 * Skips to the "Start" scene once the stored "cookies" value is 1; Upda stores that value and
 * loads a scene, and Qui opens a web page.
 */
using UnityEngine;

public class loadfirst : MonoBehaviour {
 public int cookies;

	// Use this for initialization
	void Start () {
	cookies = PlayerPrefs.GetInt ("cookies");
	}
	
	// Update is called once per frame
	void Update () {

		if (cookies == 1)
	    {
		Application.LoadLevel("Start");
		}
	}

	 public virtual void  Upda (){ 
 
        PlayerPrefs.SetInt ("cookies", 1); 
	
        Application.LoadLevel("start");
         
    }

    public virtual void  Qui (){ 
     
        Application.OpenURL ("https://www.google.com/policies/technologies/cookies/");
    }
}
