/*
 * Shows the static score and the level, and advances the level when the chasers' deaths bring
 * score to zero.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[Serializable]
public class Scorelvl : MonoBehaviour 
{
    [NonSerialized]
	public static int score;
    public int lvl;
    public int scorem;
    
	public Text textField ;
	public GameObject obj ;

	public float hitPointsdamage = 100;
     public Text textField2 ;
	
	void Start () 
	{
       
        textField = textField.GetComponent<Text>();
        textField2 = textField2.GetComponent<Text>();
    
    	score = EnemySpawner1.amountEnemies * 4;
     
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
		
        // With scorem starting at 0, the first clear sets amountEnemies to 1 and score to 4, and
        // the second sets them to 2 and 8.
        scorem = scorem + 1; 
        score = scorem;
        lvl = lvl + 1;
         EnemySpawner1.amountEnemies = score;
         score = score * 4;
       
	}
}
