/*
 * Defines a behaviour whose per-frame update does nothing.
 */
using UnityEngine;
using UnityEngine.Video;

public class ShowMovie : MonoBehaviour
{
    void Update()
    {
    }
}
