/*
 * Tracks a second static score with its own level display, starting at amountEnemies and advancing
 * when the count hits zero.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[Serializable]
public class Scorelvl1 : MonoBehaviour 
{
    [NonSerialized]
	public static int score;
     public int scorem;
    public int lvl;
	public Text textField ;
	public GameObject obj ;

	public float hitPointsdamage = 100;
     public Text textField2 ;

	
	void Start () 
	{

        textField = textField.GetComponent<Text>();
        textField2 = textField2.GetComponent<Text>();
    
    	score = EnemySpawner1.amountEnemies;
     
        lvl = 1;
        
	}
    
	
	void Update ()
	 {
       textField.text = score.ToString();
         textField2.text = "LVL : " + lvl;
     if (score == 0){
        Scroll ();
    }
           
	}

	public virtual void Scroll()
	{
       obj.SetActive(true);
        
        // Steps by four: from scorem 0 the next level needs 4 enemies, then 8, and score matches
        // amountEnemies directly.
        scorem = scorem + 4;
         score = scorem;
          lvl = lvl + 1;
         EnemySpawner1.amountEnemies = score;
       
	}
}
