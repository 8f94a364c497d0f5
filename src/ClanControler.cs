using UnityEngine;

/// <summary>
/// Inspector references for two message objects and a root transform; Start and Update do nothing.
/// </summary>
public class ClanControler : MonoBehaviour {
	public GameObject MyMsg;
	public GameObject OtherMsg;
	public Transform MsgRoot;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
