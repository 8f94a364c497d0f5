/*
 * Provides a public method that destroys the GameObject this component is on.
 */
using UnityEngine;

public class Destroyer : MonoBehaviour
{
    public void DestroyObj(GameObject a)
    {

    }
    public void Destroyme()
    {
        Destroy(this.gameObject);
    }

}
