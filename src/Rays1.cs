/*
 * Handles clicks like Rays but aims through the mouse cursor using the Camera on this object, with
 * no distance limit. Its own static roundOver, raised by the Player1 chaser, starts an EndRound
 * that shows obr and loads "Start" eight seconds later.
 */
using UnityEngine;
using System.Collections;

public class Rays1 : MonoBehaviour {

	public GameObject obj;
    public GameObject obr;
     public Transform muzzleTransform;
     [System.NonSerialized]
     public static bool roundOver;

  public int meleeDamage = 10;

	void Start () {
       roundOver = false;
        obr.SetActive(false);
	}
	
	 public virtual IEnumerator EndRound () {
       if (roundOver) {
        yield return new WaitForSeconds(1);
       obr.SetActive(true);
         yield return new WaitForSeconds(7);
        Application.LoadLevel("Start");
        }
    }
	// Update is called once per frame
	void Update () {
        if (roundOver){
           StartCoroutine(EndRound ());}
		if(Input.GetMouseButtonDown(0))
        {
             
       Instantiate(obj, muzzleTransform.position, muzzleTransform.rotation);
          
              RaycastHit hit;
            
            Ray ray = GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);

            if(Physics.Raycast(ray, out hit))
            {
              if(hit.transform.tag == "Enemy"){
                 Debug.Log("Target Position: ");
                  // SendMessageUpwards reaches ApplyDamage on the hit object or its parents;
                  // DontRequireReceiver avoids an error when none has it.
                  hit.collider.SendMessageUpwards("ApplyDamage", meleeDamage, SendMessageOptions.DontRequireReceiver );
 
                }

               
            }
        }
  
	}
}
