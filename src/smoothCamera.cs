using UnityEngine;
public class smoothCamera : MonoBehaviour {
	public Transform target;
	public float smoothTime; 
	/// <summary>
	/// SmoothDamp keeps this velocity between frames; it starts pointing down.
	/// </summary>
	private Vector3 velocity=Vector3.down;
	// Update is called once per frame
	void Update () {
		// Follow a point five units below the target in its local space.
		Vector3 targetPosition=target.TransformPoint (new Vector3(0,-5,0));
		transform.position=Vector3.SmoothDamp(transform.position,
		                                      targetPosition,ref velocity,smoothTime);
		//quit to menu.
		if(Input.GetKeyDown(KeyCode.Escape)){
			Application.LoadLevel("mainMenu");//switch to main menu keyCode.Escape
		}
	}


	
}
