using UnityEngine;

public class NewBehaviourScript : MonoBehaviour {
	public Animator anim;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

		Vector3 pos;
		// Holds the object at a floor of -3.2 and sets Attack on every frame it would go lower.
		if(transform.position.y < -3.2f){
        pos = transform.position;
		pos.y = -3.2f;

		transform.position = pos;
		anim.SetBool("Attack", true);
	}

	}
}
