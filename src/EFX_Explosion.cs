/*
 * On start, plays one randomly chosen clip if any are set, then pushes each rigidbody found within
 * Radius away from the object's position.
 */
using System.Collections.Generic;
using UnityEngine;

public class EFX_Explosion : MonoBehaviour
{
    public int Force;
    public int Radius;
    public AudioClip [] Sounds;

    void Start()
    {
        Vector3 spawnexplosion = transform.position;
        Collider [] colliders = Physics.OverlapSphere(spawnexplosion, Radius);
        if(Sounds.Length > 0){
        AudioSource.PlayClipAtPoint(Sounds [Random.Range(0, Sounds.Length)], transform.position);
        }
        // Tracks bodies already pushed, so a rigidbody with several colliders inside the sphere
        // gets the force only once.
        HashSet<Rigidbody> pushed = new HashSet<Rigidbody>();
        foreach(Collider hit in colliders)
        {
            if(hit.GetComponent<Rigidbody>() && pushed.Add(hit.GetComponent<Rigidbody>())){
            hit.GetComponent<Rigidbody>().AddExplosionForce(Force,spawnexplosion,Radius,3.0F);
            }
        }
    }
}
