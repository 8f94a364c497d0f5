/*
 * Turns on the listed objects one at a time, 0.1 seconds apart, each time this object is enabled;
 * disabling it stops the coroutine, and objects already on stay on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class activechild : MonoBehaviour
{
    public GameObject[] AllChild;
    void OnEnable() {
        StartCoroutine(ActiveNow());
    }
     IEnumerator ActiveNow() {

        for (int a = 0; a < AllChild.Length; a++)
        {
            AllChild[a].SetActive(true);
             yield return new WaitForSeconds(0.1f);
        }

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
