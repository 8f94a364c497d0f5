using UnityEngine;
using UnityEngine.UI;

public class UibackLight : MonoBehaviour
{
    private Text jordanText;
    // Start is called before the first frame update
    void Start()
    {
        // Needs an active object with exactly this name in the scene; otherwise GetComponent
        // throws here.
        jordanText = GameObject.Find("Jordan Text").GetComponent<Text>();
        jordanText.text = "Hi";
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
