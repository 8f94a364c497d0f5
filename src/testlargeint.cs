/*
 * Logs the sum of four long fields, set in the Inspector, when Calc is called.
 */
using UnityEngine;

public class testlargeint : MonoBehaviour
{
    public long a;
    public long b;
    public long c;
    public long d;
    // Use this for initialization
    void Start()
    {

    }
    public void Calc()
    {
        Debug.Log(a + b + c + d);
    }


}
