using UnityEngine;

/// <summary>
/// Turns to face target on the horizontal plane only.
/// </summary>
public class refreeparent : MonoBehaviour
{
  public Transform target;

    // Update is called once per frame
    void Update()
    {
        // Keeping this object's own height stops the look direction from tilting up or down.
        transform.LookAt(new Vector3(target.position.x,transform.position.y,target.position.z));
    }
    void Start()
    {
        
    }
}
