/*
 * Shows a randomly chosen look for a short time and then switches itself off. Each enable hides
 * R0Sp, picks one index for all three sprite arrays, and shows R0Sp after a random delay. Four
 * seconds later the whole object is deactivated.
 */
using UnityEngine;

public class LightObj : MonoBehaviour
{
    private GameObject Child;
    public SpriteRenderer R0Sp;
    public SpriteRenderer R1Sp;
    public SpriteRenderer R2Sp;
    public Sprite[] R0AllSp;
    public Sprite[] R1AllSp;
    public Sprite[] R2AllSp;
    private int r;
    void OnEnable()
    {
        R0Sp.gameObject.SetActive(false);
        // The same index r is used for R1AllSp and R2AllSp, so both arrays need at least as many
        // entries as R0AllSp.
        r = UnityEngine.Random.Range(0, R0AllSp.Length);
        R0Sp.sprite = R0AllSp[r];
        R1Sp.sprite = R1AllSp[r];
        R2Sp.sprite = R2AllSp[r];
         // The delay is a float between 0.5 and 2.5 seconds.
         Invoke("Show", UnityEngine.Random.Range(.5f,2.5f));
        
    }
    void Show()
    {
        R0Sp.gameObject.SetActive(true);
        
        // Deactivating the object means the next enable restarts the whole cycle from OnEnable.
        Invoke("Deactive", 4);
    }
    void Deactive()
    {
        gameObject.SetActive(false);
       
    }
}
