using UnityEngine;

public class winManager : MonoBehaviour {

	public Transform playerOneWin;
	public Transform playerTwoWin;

	private Texture2D texture;
	private string winner;

	// Use this for initialization
	void Start () {
		int point1 = PlayerPrefs.GetInt("Player1Score");
		Debug.Log(point1);
		// Player 1 wins only with three or more points; any lower score goes to player 2.
		if (point1 >= 3){
			winner = "player1";
			playerOneWin.active = true;
		}
		else {
			winner = "player2";
			playerTwoWin.active = true;
		}
		
		
	}

	// Update is called once per frame
	void Update () {
		
	}
}
