using UnityEngine;

public class CurAddObj : MonoBehaviour {
	// Use this for initialization
	void Start ()
	{
		// Removes this object 2 seconds after Start runs.
		Destroy(gameObject , 2);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
