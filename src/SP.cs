/*
 * Picks a numbered animator state at random on start, then replays it from frame zero every two to
 * three seconds while a named scene object is active.
 */
using UnityEngine;



public class SP : MonoBehaviour
{

    GameObject MySalonParent;
    Animator anim;
    
    
    int i;
    public bool Must;

    int r;
    // Start is called before the first frame update
    void Start()
    {
        MySalonParent = GameObject.Find("boss refee new");

        anim = GetComponent<Animator>();
        if (Must)
        {
            // Integer Random.Range excludes its maximum, so Must rules out 7, the value that skips
            // replay.
            i = Random.Range(0, 7);
        }
        else
        {
            i = Random.Range(0, 8);
        }

        if (i != 7)
        {
            InvokeRepeating("PlayerAgain", 1, Random.Range(2.0f, 3.0f));
            anim.speed = Random.Range(1.0f, 1.5f);
        }

    }
    void PlayerAgain()
    {
        if (MySalonParent.activeInHierarchy)
        {
            anim.Play(i.ToString(), 0, 0);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }





}
