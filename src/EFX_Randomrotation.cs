/*
 * Gives the object a random orientation once when it starts.
 */
using UnityEngine;

public class EFX_Randomrotation : MonoBehaviour
{


    void Start()
    {
        gameObject.transform.rotation = Random.rotation;
    }

}
