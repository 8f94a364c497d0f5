using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScreenThunder : MonoBehaviour
{
    Animator Anim;
    // Start is called before the first frame update
    void Start()
    {
        Anim = GetComponent<Animator>();
        StartCoroutine(Thunder());
    }
    IEnumerator Thunder() {
        Anim.Play("thunder",0,0);
        // The int overload excludes 7, so flashes come 4, 5 or 6 seconds apart.
        yield return new WaitForSeconds(Random.Range(4,7));
        StartCoroutine(Thunder());
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
