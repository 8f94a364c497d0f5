/*
 * Turns off the object's animator every time the object is enabled.
 */
using UnityEngine;

public class MapTargetPanel : MonoBehaviour
{
    Animator Anim;
    void Awake()
    {
        Anim = GetComponent<Animator>();
    }
    void OnEnable()
    {
        Anim.enabled = false;
    }
}
