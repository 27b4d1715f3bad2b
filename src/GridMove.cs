/*
 * Controls one player on a grid of 10-unit cells. Start picks the explosion prefab from the
 * object's name and moves the player to a free random cell. Update stores a direction from WASD
 * for Player1 or the arrow keys for Player2, and Control shoots. A step runs only after the
 * manager's tick calls setMove. A shot removes nearby enemies, then checks the rival. A hit on the
 * rival adds a point stored in PlayerPrefs under the tag plus "Score", then reloads the scene or
 * loads the win scene at three points.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

class GridMove : MonoBehaviour {
	
	public float moveSpeed = 20f;
	/// <summary>
	/// Replaced in Start by getObjectSize, so steps are 10 units.
	/// </summary>
	private float gridSize = 1f;
	
	/// <summary>
	/// The last pressed direction is never reset, so the player keeps stepping that way on each
	/// tick until another key is pressed.
	/// </summary>
	private Vector2 input;
	
	private bool isMoving;
	private bool canMove;
	private Vector3 startPosition;
	private Vector3 endPosition;
	
	private float t;
	
	
    /// <summary>
    /// Filled by controlEnemy and read later by PlayerShooted, which runs after a one-second
    /// Invoke.
    /// </summary>
    private int score;
    private string scoreName;
	private GridMatrix gridMatrix;

    public Transform yellow_explo;
    public Transform blue_explo;
    public Transform pink_explo;
    public Transform boing_expo;
  

    
    private Transform my_explo;
	
	
	public void Start(){

	    Debug.Log(gameObject.name);
        // Names end in "(Clone)" because GameManagerScript spawns the players with Instantiate.
        // Any other name gets the yellow prefab.
        if (gameObject.name == "Pink_Player1(Clone)" || gameObject.name == "Pink_Player2(Clone)") {

            my_explo = pink_explo;
        }
        else if (gameObject.name == "Green_Player1(Clone)" || gameObject.name == "Green_Player2(Clone)") {

            my_explo = blue_explo;
        }
        else { 
            my_explo = yellow_explo; 
        }
        gridSize = getObjectSize();
		
		
		gridMatrix =GameObject.Find("OrginGameObject").GetComponent<GridMatrix>();
		// Overrides the spawn point given to Instantiate with a random cell not yet in the
		// manager's occupied list, and adds it there.
		GameManagerScript gameMng = GameObject.Find("GameManager").GetComponent("GameManagerScript") as GameManagerScript;
		Vector3 new_pos;
		do{
			new_pos = new Vector3(getObjectSize() * Random.Range(0, gridMatrix.getHorizontalCellNumber()), getObjectSize() * Random.Range(0, gridMatrix.getHorizontalCellNumber()), 0);
		}while(gameMng.enemy_position_list.Contains(new_pos));
		gameMng.enemy_position_list.Add(new_pos);
		
		transform.position = new_pos;
		
		canMove = false;
	}
	
	
	public void Update(){
		
		// Keys, shooting included, are read only between steps. In each chain, up wins over down,
		// down over right, and right over left.
		if(!isMoving) {



           

            if (gameObject.tag.Equals("Player2"))
            {
                if (Input.GetKey(KeyCode.UpArrow))
                {
                    input = new Vector2(0, 1);
                }
                else if (Input.GetKey(KeyCode.DownArrow))
                {
                    input = new Vector2(0, -1);
                }
                else if (Input.GetKey(KeyCode.RightArrow))
                {
                    input = new Vector2(1, 0);
                }
                else if (Input.GetKey(KeyCode.LeftArrow))
                {
                    input = new Vector2(-1, 0);
                }
                if (Input.GetKeyDown(KeyCode.RightControl))
                {
                    shoot();
                }
            }
            else if (gameObject.tag.Equals("Player1")){
               
                if (Input.GetKey(KeyCode.W))
                {
                    input = new Vector2(0, 1);
                }
                else if (Input.GetKey(KeyCode.S))
                {
                    input = new Vector2(0, -1);
                }
                else if (Input.GetKey(KeyCode.D))
                {
                    input = new Vector2(1, 0);
                }
                else if (Input.GetKey(KeyCode.A))
                {
                    input = new Vector2(-1, 0);
                }
                if (Input.GetKeyDown(KeyCode.LeftControl))
                {
                    shoot();
                }    
            }
		}
		
		// canMove is set by the manager's tick, which limits the player to one step per tick. A
		// tick that comes during a step waits for it to end.
		if(canMove && !isMoving){
			canMove = false;
			startPosition = transform.position;
		
			// Refuses a step that would leave the grid. With 8 horizontal cells, x must stay below
			// 80. canMove is already cleared, so a refused step waits for the next tick.
			if(input != Vector2.zero && 
					gridMatrix.getHorizontalCellNumber()*gridSize >startPosition.x + input.x * gridSize && 
					0<= startPosition.x + input.x &&
					0 <= startPosition.y + input.y * gridSize && 
					gridMatrix.getVerticalCellNumber()*gridSize> startPosition.y + input.y*gridSize){
				StartCoroutine(move());
			}
        }
	}

    private void shoot() {

        EnemyScript targetEnemy = null;
        Vector3 currentPos = transform.position;
        List<EnemyScript> destroyList = new List<EnemyScript>();
        // An empty result skips straight to the rival check.
        EnemyScript[] scripts =  (EnemyScript[]) FindObjectsOfType(typeof(EnemyScript));

       
        
       
        if (scripts != null && scripts.Length > 0)
        {
            // Every enemy found no farther than the current target, the first one included, and
            // within 11 units becomes the target and is queued. One shot can remove several enemies.
            targetEnemy = scripts[0];
            for (int i = 0; i < scripts.Length; i++)
            {
                float newDiffPos = Vector3.Distance(currentPos, scripts[i].transform.position);
                // Example with enemies at distances 8, 12 and 5 in that order: 8 is queued, 12 is
                // skipped as farther, and 5 is queued, so both are destroyed.
                float oldDiffPos = Vector3.Distance(currentPos, targetEnemy.transform.position);
                
                if (newDiffPos <= oldDiffPos)
                {
                        if (newDiffPos <= 11)
                        {
                            targetEnemy = scripts[i];
                            Instantiate(my_explo.gameObject, targetEnemy.transform.position, Quaternion.identity);
                            destroyList.Add(targetEnemy);
                        }
                   
                }
            }
            
        }

        for (int i = 0; i < destroyList.Count; ++i) {
            // Destroyed after the scan, so the distance loop never reads a removed object.
            DestroyImmediate(destroyList[i].gameObject, true);
        }

        controlEnemy();

    }

    private void controlEnemy() {
        GameObject hedef;
        if (gameObject.tag.Equals("Player1"))
        {
            hedef = GameObject.FindWithTag("Player2");
        }
        else {
            hedef = GameObject.FindWithTag("Player1"); 
        }

        Debug.Log(gameObject.tag);
        // The rival is gone during the delay after it was shot.
        if (hedef == null) return;
        float newDiffPos = Vector3.Distance(transform.position, hedef.transform.position);
        if(newDiffPos < 11)
        {
            Instantiate(boing_expo.gameObject, hedef.transform.position, Quaternion.identity);
            DestroyImmediate(hedef, true);
            scoreName = gameObject.tag + "Score";
            // The stored tally plus one. Below three, PlayerShooted saves the new value just
            // before the reload.
            score = PlayerPrefs.GetInt(scoreName);
            Debug.Log(gameObject.tag + " " + score);
            GameManagerScript manager = GameObject.FindGameObjectWithTag("GameController").GetComponent("GameManagerScript") as GameManagerScript;
            // Stops all ticks, so nothing moves during the one-second delay before the next scene.
            manager.CancelInvoke();
            score = score + 1;
            if (score < 3)
            {
                Invoke("PlayerShooted", 1f);
            }
            else
            {
                PlayerPrefs.SetInt(scoreName, score);
                Invoke("gameOver", 1f);
            }
        }
    }

    public void PlayerShooted()
    {
        PlayerPrefs.SetInt(scoreName, score);
        // Reloading the current scene starts a new round. The tallies carry over in PlayerPrefs.
        Application.LoadLevel(Application.loadedLevel);
    }

    public void gameOver()
    {
        Application.LoadLevel("win");
    }
	
	/// <summary>
	/// Called on each manager tick. Update consumes the flag at most once per step.
	/// </summary>
	public void setMove(){
		canMove = true;
	}
	
	public IEnumerator move () 
	{
		isMoving = true;
		startPosition  = transform.position;
		t = 0;
		
		endPosition = new Vector3(startPosition.x + input.x * gridSize, startPosition.y + input.y * gridSize,  startPosition.z);
		
		while(t < 1){
			// With moveSpeed 20 and gridSize 10, t reaches 1 after half a second. Vector3.Lerp
			// clamps t, so the step ends exactly on endPosition.
			t += Time.deltaTime * (moveSpeed/gridSize);
			transform.position = Vector3.Lerp (startPosition, endPosition, t);
			yield return null;
		}
		
		isMoving = false;
		yield return 0;
	}
	
	public float getObjectSize(){
		// Fixed cell size used by the manager, RandomMovement and this class's own step length.
		return 10f;
	}
}
