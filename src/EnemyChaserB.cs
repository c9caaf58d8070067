/*
 * Chases a random "Player2" object, hits it by message while in range, and dies once damaged
 * enough. Being in range raises the static Rays.roundOver, which ends the round. Each death lowers
 * the static Scorelvl.score, and reaching zero there advances the level and the spawn count.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class EnemyChaserB : MonoBehaviour
{
    public Transform target ;
    public float moveSpeed = 20;
    public int rotationSpeed = 20;
    public int attackRange = 3;
     public Transform Spawn;

    public float attackRepeatTime = 1.5f;
    public GameObject corpse ;
     public Animator animi ;
    public Animator anim;
    public float maximumHitPoints = 5;
    public float hitPoints = 5;
    public GameObject obj ;
    private bool chasing = false;
    private float attackTime = 0.0f;
     public bool checkRay= false;
    public bool die = false;
    public int dontComeCloserRange = 6;
    public float hitPointsdamage = 100;

    private Transform myTransform ;

    public virtual void Awake(){
        myTransform = transform;
    }
    
    public virtual void Start () {


        // The target is chosen once; nothing in this class reassigns it.
        target = GameObject.FindGameObjectsWithTag("Player2")[UnityEngine.Random.Range(0, GameObject.FindGameObjectsWithTag("Player2").Length)].transform;

        die = false;
    }

    public virtual void Update () {


        var distance = (target.position - myTransform.position).magnitude;
        var  direction = target.position - transform.position;


        if (distance < attackRange && die == false){ 
            moveSpeed = 0;
           // The Attack animator flag is set every frame in range and never cleared in this class.
           anim.SetBool("Attack", true);
           // Only Rays is signalled here. The Player1 chaser also raises Rays1.roundOver.
           Rays.roundOver = true;

            }else if(die == false){  moveSpeed = 0.05f;}

       
        // With speed 0.05 and an unnormalized offset, a gap of 10 units shrinks at 0.5 units per
        // second, slowing as it closes.
        myTransform.position += direction * moveSpeed * Time.deltaTime;
      



         if(distance < attackRange && die == false && Time.time > attackTime){
        
            target.SendMessage("enemy", maximumHitPoints);
            attackTime = Time.time + attackRepeatTime;

        }

    }




    public virtual IEnumerator DestroyCorpse(){
         yield return new WaitForSeconds(5);
            Destroy(corpse);
    }
    public virtual void ApplyDamage(float damage) {
        hitPointsdamage = hitPointsdamage - damage;
        // From a start of 100, ten hits of 10 bring the value to 0, while nine leave exactly 10,
        // which does not pass the check.
        if (hitPointsdamage < 10){
        GetComponent<Collider>().enabled = false;
        Scorelvl.score--;
        anim.SetBool("Die", true);
        die = true;
        Instantiate(obj, Spawn.position, Spawn.rotation);
      
        moveSpeed = 0;
        animi.Stop();
       
            StartCoroutine(DestroyCorpse());
       
        }
    }
}
