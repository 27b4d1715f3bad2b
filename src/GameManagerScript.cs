/*
 * Sets up a round and runs it on a fixed tick. Start reads the chosen colour from PlayerPrefs,
 * spawns both players and countOfEnemy enemies on random grid cells, then schedules Move every
 * repeat seconds after one second. Each tick asks RandomMovement for enemy targets and lets both
 * players take one step. enemy_position_list holds the spawn cells, which GridMove.Start also
 * reads and extends.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameManagerScript : MonoBehaviour {

	private RandomMovement movement;
	
	public Transform pink_bacteria;
 	public Transform yellow_bakteria;
 	public Transform green_bakteria;

    public Transform pink_p1 ;
    public Transform yellow_p1 ;
    public Transform green_p1 ;
    
    public Transform pink_p2 ;
    public Transform yellow_p2;
    public Transform green_p2 ;

	private bool levelOver;
	public int countOfEnemy = 10;
	public float repeat = .5f;
	
	public List<Vector3> enemy_position_list = new List<Vector3>();
	
	
	void Start () {
		Transform enemyTransform;
        string selectedCharacterName = PlayerPrefs.GetString("Player");
        // Any value other than pink or yellow selects the green prefabs and enemy.
        if (selectedCharacterName == "pink") {
            Instantiate(pink_p1.gameObject, new Vector3(40, 110, 0), Quaternion.identity);
            Instantiate(pink_p2.gameObject, new Vector3(120, 110, 0), Quaternion.identity);
            enemyTransform = pink_bacteria;

        }
        else if (selectedCharacterName == "yellow") {
            Instantiate(yellow_p1.gameObject, new Vector3(40, 110, 0), Quaternion.identity);
            Instantiate(yellow_p2.gameObject, new Vector3(120, 110, 0), Quaternion.identity);
            enemyTransform = yellow_bakteria;

        }
        else {
          
            Instantiate(green_p1.gameObject, new Vector3(40, 110, 0), Quaternion.identity);
            Instantiate(green_p2.gameObject, new Vector3(120, 110, 0), Quaternion.identity);
            enemyTransform = green_bakteria;

        }
		
		
		GridMove playerScript = GameObject.FindWithTag("Player1").GetComponent("GridMove") as GridMove;
		GridMatrix orgin =GameObject.Find("OrginGameObject").GetComponent("GridMatrix") as GridMatrix;

       
        
		for(int i = 0; i < countOfEnemy; ++i){
			
			Vector3 new_pos;
			// Retries until isTaken reports a cell not yet listed. countOfEnemy must not exceed
			// the free cells, or this loop never ends.
			do{
				 // Both coordinates use the horizontal cell count times the size of 10. With 8
				 // cells, x and y each come from 0, 10, ..., 70.
				 new_pos = new Vector3(playerScript.getObjectSize() * Random.Range(0, orgin.getHorizontalCellNumber()), playerScript.getObjectSize() * Random.Range(0, orgin.getHorizontalCellNumber()), 0);
			}while(isTaken(new_pos));
			
			Instantiate(enemyTransform.gameObject, new_pos, Quaternion.identity);
			
			
		}
		
		Debug.Log("asf");
		
		
		InvokeRepeating("Move", 1, repeat);
		// Created after InvokeRepeating, but the first tick comes a second later, so movement is
		// set by then.
		movement = new RandomMovement();
	}
	

	
	/// <summary>
	/// Returns false for a new position and adds it to the list, so a false result also claims the
	/// cell. Returns true for a position already listed.
	/// </summary>
	private bool isTaken(Vector3 new_pos){
		
		if(enemy_position_list.Count == 0 || !enemy_position_list.Contains(new_pos)){
			enemy_position_list.Add(new_pos);
			return false;
		}
		
		return enemy_position_list.Contains(new_pos);
	}
	
	// Update is called once per frame
	void Update () {
	 

	}
	
	void Move(){
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		// nextPositions is parallel to enemies: entry i is the target for enemies[i].
		Vector3[] nextPositions = movement.move(enemies);
		GridMove playerScript = (GridMove)GameObject.FindGameObjectWithTag("Player1").GetComponent("GridMove");
        GridMove playerScript2 = (GridMove)GameObject.FindGameObjectWithTag("Player2").GetComponent("GridMove");
		playerScript.setMove();
        playerScript2.setMove();
		for(int i = 0; i < enemies.Length; ++i){
			
			EnemyScript script = enemies[i].GetComponent("EnemyScript") as EnemyScript;
			if(script){ script.setMove(nextPositions[i]);}
		}
	}

    /// <summary>
    /// Stops only the Move tick. GridMove calls it when a player is hit, so nothing moves before
    /// the scene changes.
    /// </summary>
    public void CancelInvoke() {
        CancelInvoke("Move");
    }
}
