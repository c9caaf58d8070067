/*
 * Walks an enemy toward a random "Player1" object, attacks it by message on a cooldown, and dies
 * after enough damage. Being in range raises the static roundOver of both Rays and Rays1, which
 * ends the round. Each death lowers both Scorelvl.score and Scorelvl1.score, and a score of zero
 * starts the next level.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class EnemyChaserA : MonoBehaviour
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


        target = GameObject.FindGameObjectsWithTag("Player1")[UnityEngine.Random.Range(0, GameObject.FindGameObjectsWithTag("Player1").Length)].transform;

        die = false;
    }

    public virtual void Update () {

      	
        var distance = (target.position - myTransform.position).magnitude;
        var  direction = target.position - transform.position;


        if (distance < attackRange && die == false){ 
            moveSpeed = 0;
           anim.SetBool("Attack", true);
           Rays.roundOver = true;
           Rays1.roundOver = true;
            }else if(die == false){  moveSpeed = 0.04f;}

       
        // Speed is 0.04 while chasing and the offset is unnormalized, so about 4 percent of the
        // remaining gap closes per second.
        myTransform.position += direction * moveSpeed * Time.deltaTime;
      



         if(distance < attackRange && die == false && Time.time > attackTime){
        
            target.SendMessage("enemy", maximumHitPoints);
            // With the default 1.5, a hit at time 10 blocks the next one until time passes 11.5.
            attackTime = Time.time + attackRepeatTime;

        }

    }



    public virtual IEnumerator DestroyCorpse(){
         // Waits five seconds before destroying the object assigned as corpse.
         yield return new WaitForSeconds(5);
            Destroy(corpse);
    }

    public virtual void ApplyDamage(float damage) {
        hitPointsdamage = hitPointsdamage - damage;
        if (hitPointsdamage < 10){
        // A disabled collider is skipped by raycasts, so clicks stop hitting this body.
        GetComponent<Collider>().enabled = false;
        Scorelvl.score--;
        Scorelvl1.score--;
        anim.SetBool("Die", true);
        die = true;
        Instantiate(obj, Spawn.position, Spawn.rotation);
     
        moveSpeed = 0;
        animi.Stop();
       
            StartCoroutine(DestroyCorpse());
       
        }
    }
}
