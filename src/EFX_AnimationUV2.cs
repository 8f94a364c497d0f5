using UnityEngine;

public class EFX_AnimationUV2 : MonoBehaviour
{
	public float speed = 0.5f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		Vector2 uvOFFset = GetComponent<Renderer>().material.mainTextureOffset;
		uvOFFset.x += speed * Time.deltaTime;
		// Wraps the offset into 0..1 so it never grows without bound; a negative speed scrolls the
		// other way.
		if(uvOFFset.x > 1f)
			uvOFFset.x = 0f;
		if(uvOFFset.x < 0f)
			uvOFFset.x = 1f;
		GetComponent<Renderer>().material.mainTextureOffset = uvOFFset;
	}
}
