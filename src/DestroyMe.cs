using UnityEngine;

public class DestroyMe : MonoBehaviour {
	public float life_time = 2f;

	// Use this for initialization
	void Start () {
		// The object removes itself life_time seconds after Start, so 2 seconds by default.
		Destroy(gameObject, life_time);

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
