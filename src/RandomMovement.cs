/*
 * Plans one grid step for each enemy on every manager tick. The constructor caches the grid's
 * width and height in world units from the cell counts and the 10-unit player size. move tries
 * random directions for each enemy. It keeps the first whose target is inside the grid, off both
 * players, and not claimed by an earlier enemy in the same tick.
 */
using UnityEngine;

public class RandomMovement {
	private float horizontalSize;
	private float verticalSize;
	private float playerSize;
	
	public RandomMovement(){
		GridMove playerScript = GameObject.FindWithTag("Player1").GetComponent("GridMove") as GridMove;
		playerSize = playerScript.getObjectSize();
		GridMatrix orgin =GameObject.Find("OrginGameObject").GetComponent("GridMatrix") as GridMatrix;
		
		horizontalSize = orgin.getHorizontalCellNumber() * playerSize;
		verticalSize = orgin.getVerticalCellNumber() * playerSize;
	}
	
	public Vector3[] move(GameObject[] enemies){
		
		Vector3[] nextMoves = new Vector3[enemies.Length];
		
		for(int i = 0; i < enemies.Length; ++i){
			bool isEmpty = false;
			Vector3 next_move = Vector3.zero;
			int tried = 0;
			// Retries random directions until one is accepted. An enemy with no acceptable
			// neighbour stays on its cell once all four were tried.
			do{
				
				int command = Random.Range(0, 4);
				// Records each tried direction as a bit. The value 15 means all four bits are set,
				// which ends the retry loop.
				tried |= 1 << command;
				
				switch(command){
					case 0: 
						next_move = new Vector3(enemies[i].transform.position.x, enemies[i].transform.position.y + playerSize,0);
						break;
					case 1: 
						next_move= new Vector3(enemies[i].transform.position.x, enemies[i].transform.position.y - playerSize,0);
						break;
					case 2:
						next_move= new Vector3(enemies[i].transform.position.x + playerSize, enemies[i].transform.position.y,0);
						break;
					case 3:
						next_move= new Vector3(enemies[i].transform.position.x - playerSize, enemies[i].transform.position.y,0);
						break;
				} 
				
				
				isEmpty = CheckLocationIsAvailable(next_move, nextMoves, i);
			}while(!isEmpty && tried != 15);
			if(!isEmpty){
				// Staying put still writes the current cell, so later enemies avoid it.
				next_move = enemies[i].transform.position;
			}
			
			nextMoves[i] = next_move;
		}
		
		return nextMoves;
	} 
	
	private bool CheckLocationIsAvailable(Vector3 next_move, Vector3[] next_moves, int filled){

		if(!CheckIsObjectInBorder(next_move) || !CheckIsCrossPlayer(next_move)){
			
			return false;	
		}
		
		for(int i = 0; i < next_moves.Length; ++i){
			
			// Entries from filled on are not planned yet, so the scan stops at the first one.
			if(i == filled){
				return true;
			}
			else if(next_moves[i].Equals(next_move)){
			 	return false;	
			}
		}
		return true;
	}
  
	private bool CheckIsCrossPlayer(Vector3 next_move) {
        Vector3 pos1 = GameObject.FindWithTag("Player1").transform.position ;
		// Both players must exist. Exact comparison means a player in the middle of a step matches
		// no cell.
		Vector3 pos2 = GameObject.FindWithTag("Player2").transform.position;
		if(pos1.Equals(next_move) || pos2.Equals(next_move)){
			return false;
		}
		return true;
	}
	
	private bool CheckIsObjectInBorder(Vector3 obje){
		// Valid coordinates run from 0 up to but not including the grid size. With 8 cells, x = 80
		// is rejected.
		if(obje.x < 0f || obje.y < 0f){
			return false;
		}
		else if(obje.x < horizontalSize && obje.y < verticalSize ){
			return true; 
		}
		
		return false;
	}
}
