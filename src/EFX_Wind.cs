/*
 * Accelerates the object's rigidbody every frame by speed per second, with speed nudged once at
 * start.
 */
using UnityEngine;

public class EFX_Wind : MonoBehaviour
{
    public Vector3 speed; 
    public Vector3 speedRedirect;
    void Start()
    {
        // Each axis gets an offset between minus and plus its speedRedirect value.
        speed += new Vector3(Random.Range(-speedRedirect.x, speedRedirect.x), Random.Range(-speedRedirect.y, speedRedirect.y), Random.Range(-speedRedirect.z, speedRedirect.z));
    }

    
    void Update()
    {
        GetComponent<Rigidbody>().velocity += speed * Time.deltaTime;
    }
}
