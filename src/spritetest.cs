using UnityEngine;
using UnityEngine.UI;

public class spritetest : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Scales against a 1280x720 reference, e.g. 1920x1080 gives 1.5 on both axes.
        transform.localScale = new Vector3(Screen.width/ 1280f, Screen.height/720f, 1);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
