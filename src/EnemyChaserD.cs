/*
 * Steers an enemy at a random "Player4" object and keeps attacking it by message while close.
 * Update reads the distance each frame to choose between stopping to attack and creeping forward.
 * ApplyDamage accumulates hits and, once the total is low enough, disables collision, lowers
 * Scorelvl.score, spawns obj at Spawn and schedules removal of the corpse.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class EnemyChaserD : MonoBehaviour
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


        target = GameObject.FindGameObjectsWithTag("Player4")[UnityEngine.Random.Range(0, GameObject.FindGameObjectsWithTag("Player4").Length)].transform;

        die = false;
    }

    public virtual void Update () {


        var distance = (target.position - myTransform.position).magnitude;
        var  direction = target.position - transform.position;


        // While in range and alive, movement stops and the static Rays.roundOver is raised, which
        // Rays polls to end the round.
        if (distance < attackRange && die == false){ 
            moveSpeed = 0;
           anim.SetBool("Attack", true);
           Rays.roundOver = true;

            }else if(die == false){  moveSpeed = 0.05f;}

       
        myTransform.position += direction * moveSpeed * Time.deltaTime;




         if(distance < attackRange && die == false && Time.time > attackTime){
        
            target.SendMessage("enemy", maximumHitPoints);
            // SendMessage delivers maximumHitPoints, 5 by default, to an "enemy" method on the
            // target every 1.5 seconds.
            attackTime = Time.time + attackRepeatTime;

        }

    }



    public virtual IEnumerator DestroyCorpse(){
         yield return new WaitForSeconds(5);
            Destroy(corpse);
    }
    public virtual void ApplyDamage(float damage) {
        hitPointsdamage = hitPointsdamage - damage;
        // The threshold works on hitPointsdamage, not hitPoints; from 100, the tenth hit of 10
        // triggers death.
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
