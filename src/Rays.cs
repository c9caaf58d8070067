/*
 * On each left click, spawns obj at the muzzle, casts a ray along the main camera's forward axis
 * up to 500 units, and sends ApplyDamage to any hit tagged "Enemy". The static roundOver, raised
 * by the chasers, makes Update run EndRound, which shows obr, then obj1, and then reloads the
 * "Start" scene.
 */
using UnityEngine;
using System.Collections;

public class Rays : MonoBehaviour {

	public GameObject obj;
    public GameObject obj1;
    public GameObject obr;
     public Transform muzzleTransform;
     [System.NonSerialized]
     public static bool roundOver;

  public int meleeDamage = 10;

	void Start () {
       // roundOver is static and outlives scene loads, so Start clears it for the new round.
       roundOver = false;
        obr.SetActive(false);
         obj1.SetActive(false);
	}
	
	 public virtual IEnumerator EndRound () {
       if (roundOver) {
        yield return new WaitForSeconds(1);
       obr.SetActive(true);
       yield return new WaitForSeconds(2);
       obj1.SetActive(true);
         yield return new WaitForSeconds(5);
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
          
            Transform cameraTransform = Camera.main.transform;
		    RaycastHit hit;
      
		    Ray ray = new Ray(cameraTransform.position, cameraTransform.forward);

            if(Physics.Raycast(ray, out hit, 500))
            {
              if(hit.transform.tag == "Enemy"){
                 Debug.Log("Target Position: ");
                  hit.collider.SendMessageUpwards("ApplyDamage", meleeDamage, SendMessageOptions.DontRequireReceiver );
 
                }

               
            }
        }
  
	}
}
