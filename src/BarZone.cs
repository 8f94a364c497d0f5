/*
 * Runs a bar zone that removes its own parent. Enabling it copies the "text 2" label into "Set
 * Text" and schedules the parent's destruction in 2 seconds. Check stops the index bar's animator,
 * turns on physics and schedules destruction in 0.5 seconds. Colliders tagged "Index" that enter
 * turn yellow.
 */
using UnityEngine;
using UnityEngine.UI;

public class BarZone : MonoBehaviour
{
    public GameObject IndexBar;
    Rigidbody2D Myrig;
    Text setText;
    Animator IndexAnim;
    // Start is called before the first frame update
    void Start()
    {
        Myrig = GetComponent<Rigidbody2D>();
        IndexAnim = IndexBar.GetComponent<Animator>();
    }
    public void OnEnable()
    {
        setText = GameObject.Find("Set Text").GetComponent<Text>();
        setText.text = GameObject.Find("text 2").GetComponent<Text>().text;
        Destroy(transform.parent.gameObject, 2);
    }
    /// <summary>
    /// Uses Myrig and IndexAnim, which Start fills, so Start must have run first.
    /// </summary>
    public void Check()
    {
        IndexAnim.enabled = false;
        Myrig.simulated = true;
        Destroy(transform.parent.gameObject, .5f);

    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Index")
        {
            Debug.Log("in zone");
            other.GetComponent<Image>().color = Color.yellow;
        }
    }

}
