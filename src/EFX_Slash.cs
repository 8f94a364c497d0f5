/*
 * Stretches the object's local x and y scale each frame by speed per second, never letting y drop
 * below zero.
 */
using UnityEngine;

public class EFX_Slash : MonoBehaviour
{
    public Vector3 speed = Vector3.one;
    void Update()
    {
        Vector3 ls = transform.localScale;

        ls.x += speed.x * Time.deltaTime;
        ls.y += speed.y * Time.deltaTime;

        if(ls.y<0)
        {
            ls.y = 0;
        }

        transform.localScale = ls;
    }
}
