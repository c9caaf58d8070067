/*
 * Moves this object toward a random object tagged "Player" and destroys it within attack range.
 * Awake caches the transform, Start picks the target, Update steps toward it each frame, and
 * ApplyDamage, reached by message, sets die to halt the chase.
 */
using UnityEngine;
using System;

[Serializable]
public class AImenu : MonoBehaviour
{
    public Transform target ;
    public float moveSpeed = 20;
    public int rotationSpeed = 20;
    public int attackRange = 3;
     public Transform Spawn;

    public float attackRepeatTime = 1.5f;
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


        // Int Random.Range excludes its upper bound, so any index from 0 to Length - 1 can be
        // picked.
        target = GameObject.FindGameObjectsWithTag("Player")[UnityEngine.Random.Range(0, GameObject.FindGameObjectsWithTag("Player").Length)].transform;

        die = false;
    }

    public virtual void Update () {


        var distance = (target.position - myTransform.position).magnitude;
        var  direction = target.position - transform.position;


        if (distance < attackRange && die == false){ 
            Destroy(gameObject);
            }else if(die == false){  moveSpeed = 0.05f;}

       
        // The offset is not normalized, so the step grows with distance: 20 units away at speed
        // 0.05 gives one unit per second.
        myTransform.position += direction * moveSpeed * Time.deltaTime;




         if(distance < attackRange && die == false && Time.time > attackTime){
        
            target.SendMessage("enemy", maximumHitPoints);
            attackTime = Time.time + attackRepeatTime;

        }

    }



    public virtual void ApplyDamage(float damage) {
        hitPointsdamage = hitPointsdamage - damage;
        // The die check makes the death effects run once; from 100, ten hits of 10 reach 0, the
        // first value below 10.
        if (hitPointsdamage < 10 && die == false){
        
        anim.SetBool("Die", true);
        die = true;
        Instantiate(obj, Spawn.position, Spawn.rotation);
      
        moveSpeed = 0;
        animi.Stop();
       
        }
    }
}
