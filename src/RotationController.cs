/*
 * Plays rotation animations and shows one of two sets of four GameObjects, a horizontal set and a
 * vertical set. Start shows only the first object of each set. Each SetRotation method sets one
 * Animator bool and clears the bool that the previous step set. The steps run as a cycle (0, 90,
 * 180, -90 and back to 0), so calls are expected in that order.
 */
using UnityEngine;

[System.Serializable]
public class RotationController : MonoBehaviour {
	
	/// <summary>
	/// Must be assigned before any SetRotation method runs.
	/// </summary>
	public Animator anim;
	public int place;

	/// <summary>
	/// Part1 to Part4 match the horizontal steps 0, 90, 180 and -90 degrees; the Vertical fields do
	/// the same for the vertical cycle.
	/// </summary>
	public GameObject Part1;
	public GameObject Part2;
	public GameObject Part3;
	public GameObject Part4;
	public GameObject Part1Vertical;
	public GameObject Part2Vertical;
	public GameObject Part3Vertical;
	public GameObject Part4Vertical;

	// Use this for initialization
	public virtual void  Start (){
	Part1.SetActive (true);
	Part2.SetActive (false);
	Part3.SetActive (false);
	Part4.SetActive (false);
	Part1Vertical.SetActive (true);
	Part2Vertical.SetActive (false);
	Part3Vertical.SetActive (false);
	Part4Vertical.SetActive (false);
	}
	
	// Update is called once per frame
	public virtual void  Update (){
	
	}

	/// <summary>
	/// Clearing rot0 leaves only rot90 set; SetRotation180 then clears rot90 in turn.
	/// </summary>
	public virtual void  SetRotation90 (){
	  anim.SetBool("rot90",true);
          anim.SetBool("rot0",false);
          Part1.SetActive(false);
          Part2.SetActive(true);
	  Part3.SetActive (false);
	  Part4.SetActive (false);
	  Part1Vertical.SetActive (false);
}

        public virtual void  SetRotation180 (){
	 anim.SetBool("rot180",true);
         anim.SetBool("rot90",false);
	  Part1.SetActive (false);
	  Part2.SetActive (false);
	  Part3.SetActive (true);
	  Part4.SetActive (false);
}

	public virtual void  SetRotationMinus90 (){
	 anim.SetBool("rot-90",true);
         anim.SetBool("rot180",false);
	  Part1.SetActive (false);
	  Part2.SetActive (false);
	  Part3.SetActive (false);
	  Part4.SetActive (true);
}

	/// <summary>
	/// Sets no bool of its own and only clears rot-90, so it assumes SetRotationMinus90 ran last.
	/// It shows Part1Vertical again, which SetRotation90 hid.
	/// </summary>
	public virtual void  SetRotation0 (){
	 anim.SetBool("rot-90",false);
	  Part1.SetActive (true);
	  Part2.SetActive (false);
	  Part3.SetActive (false);
	  Part4.SetActive (false);
	  Part1Vertical.SetActive (true);
}

	/// <summary>
	/// The vertical cycle uses the same parameters in another order: rot-90, rot180, rot90, then
	/// none.
	/// </summary>
	public virtual void SetRotation90Vertical(){
	anim.SetBool("rot-90",true);
	anim.SetBool("rot0",false);
	  Part1.SetActive (false);
	  Part1Vertical.SetActive (false);
	  Part2Vertical.SetActive (true);
	  Part3Vertical.SetActive (false);
	  Part4Vertical.SetActive (false);
}

	public virtual void SetRotation180Vertical(){
	 anim.SetBool("rot180",true);
         anim.SetBool("rot-90",false);
	  Part1Vertical.SetActive (false);
	  Part2Vertical.SetActive (false);
	  Part3Vertical.SetActive (true);
	  Part4Vertical.SetActive (false);
}

	public virtual void  SetRotationMinus90Vertical (){
	 anim.SetBool("rot90",true);
         anim.SetBool("rot180",false);
	  Part1Vertical.SetActive (false);
	  Part2Vertical.SetActive (false);
	  Part3Vertical.SetActive (false);
	  Part4Vertical.SetActive (true);
}
	
	/// <summary>
	/// Shows both first parts again, as Start does.
	/// </summary>
	public virtual void  SetRotation0Vertical(){
	 anim.SetBool("rot90",false);
	  Part1Vertical.SetActive (true);
	  Part2Vertical.SetActive (false);
	  Part3Vertical.SetActive (false);
	  Part4Vertical.SetActive (false);
	  Part1.SetActive (true);
}
}
