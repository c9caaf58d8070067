using UnityEngine;
using System.Collections;

[System.Serializable]
public class DelayedActivator : MonoBehaviour {	
	
	public GameObject delayedObject;
	// Use this for initialization
      public virtual IEnumerator  Start (){
		// The object is hidden first and shown again 10.2 seconds after this component starts.
		delayedObject.SetActive (false);
		yield return new WaitForSeconds(10.2f);
		delayedObject.SetActive (true);

	}
	
	// Update is called once per frame
	public virtual void  Update (){
		
	}
}
