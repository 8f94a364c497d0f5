using UnityEngine;
using UnityEngine.UI;

public class UibackLight : MonoBehaviour
{
    private Text text1;
    // Start is called before the first frame update
    void Start()
    {
        // Needs an active object with exactly this name in the scene; otherwise GetComponent
        // throws here.
        text1 = GameObject.Find("Jordan Text").GetComponent<Text>();
        text1.text = "Hi";
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
