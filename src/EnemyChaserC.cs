/*
 * Moves an enemy toward a random "Player3" object, sends it attack messages on a timer, and plays
 * a death sequence when its damage total runs low. Its Update and ApplyDamage write the shared
 * statics Rays.roundOver and Scorelvl.score, linking each enemy to the round and level flow.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class EnemyChaserC : MonoBehaviour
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
    public GameObject obj;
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


        // With no "Player3" object the array is empty and indexing it throws, so one must exist
        // before Start.
        target = GameObject.FindGameObjectsWithTag("Player3")[UnityEngine.Random.Range(0, GameObject.FindGameObjectsWithTag("Player3").Length)].transform;

        die = false;
    }

    public virtual void Update () {


        var distance = (target.position - myTransform.position).magnitude;
        var  direction = target.position - transform.position;


        if (distance < attackRange && die == false){ 
            moveSpeed = 0;
           anim.SetBool("Attack", true);
           Rays.roundOver = true;

            }else if(die == false){  moveSpeed = 0.05f;}

       
        // The unnormalized offset makes the step proportional to distance.
        myTransform.position += direction * moveSpeed * Time.deltaTime;





         if(distance < attackRange && die == false && Time.time > attackTime){
        
            target.SendMessage("enemy", maximumHitPoints);
            // attackTime starts at 0, so the first in-range frame after time 0 sends a hit at
            // once.
            attackTime = Time.time + attackRepeatTime;

        }

    }




    public virtual IEnumerator DestroyCorpse(){
         yield return new WaitForSeconds(5);
            Destroy(corpse);
    }
    public virtual void ApplyDamage(float damage) {
        hitPointsdamage = hitPointsdamage - damage;
        if (hitPointsdamage < 10){
        // Each death subtracts one, so Scorelvl's starting count of amountEnemies * 4 needs that
        // many deaths to hit zero.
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
