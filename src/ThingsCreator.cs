/*
 * Spawns up to five copies of obj, each at a random AllPos transform, at random delays between
 * mintime and maxtime. Each copy is destroyed after ObjLife seconds. StartCreat cancels any
 * pending spawn and restarts the count.
 */
using UnityEngine;

public class ThingsCreator : MonoBehaviour {
    public GameObject obj;
    public Transform[] AllPos;
    public float mintime, maxtime;
    public float ObjLife;
    int count = 0;
    GameObject spawned;

    public void StartCreat() {
        CancelInvoke();
        count = 0;
        Invoke("Create", mintime);
    }

    void Create() {
        // The chain also stops, without rescheduling, once the parent object is inactive.
        if (count < 5 && transform.parent.gameObject.activeSelf) {
            count++;
            spawned = Instantiate(obj, AllPos[UnityEngine.Random.Range(0, AllPos.Length)]);
            Destroy(spawned, ObjLife);
            Invoke("Create", UnityEngine.Random.Range(mintime, maxtime));
        }

    }

    // Update is called once per frame
    void Update() {
        
    }
}
