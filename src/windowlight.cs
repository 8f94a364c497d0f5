/*
 * Replays the Go animation from its start every ten seconds while enabled; each run starts the
 * next coroutine, and enabling the object again restarts the cycle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class windowlight : MonoBehaviour
{
    Animator MyAnim;
    void OnEnable() {
        MyAnim = GetComponent<Animator>();
        StartCoroutine(Go());
    }
     IEnumerator Go() {
        MyAnim.Play("Go",0,0f);
        yield return new WaitForSeconds(10);
        StartCoroutine(Go());

    }
    
    // Update is called once per frame
    void Update()
    {
        
    }
}
