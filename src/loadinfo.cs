using UnityEngine;

public class loadinfo : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
         if(Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            // The ray has no distance limit, and the hit is matched by object name rather than
            // tag.
            if(Physics.Raycast(ray, out hit))
            {
                if(hit.collider.name == "Cubeinfo"){
                  
                }
              
               }
	}
	}
}
