/*
 * Slides an enemy to a position given by setMove; Update starts one Move coroutine per setMove
 * call.
 */
using UnityEngine;
using System.Collections;

public class EnemyScript : MonoBehaviour {
	private bool canMove;
	private Vector3 nextPosition;
	public float moveSpeed;

	// Use this for initialization
	void Awake () {
		canMove = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(canMove){
			StartCoroutine(Move());
		}
	}
	
	public IEnumerator Move () 
	{
		canMove = false;
		
		float t = 0;
		while(t < 1){
			// Each frame lerps from the current position, so the enemy closes a growing share of
			// the remaining gap at a rate of moveSpeed over its renderer width.
			t += Time.deltaTime * (moveSpeed/ getObjectSize());
			transform.position = Vector3.Lerp (transform.position, nextPosition, t);
			yield return null;
		}
		yield return 0;
	}
	
	public void setMove(Vector3 position){
		canMove = true;
		nextPosition = position;
	}
	
	public float getObjectSize(){
		return gameObject.renderer.bounds.size.x;
	}
}
