/*
 * Stretches this object's width once, in Start, by the screen aspect divided by 0.5625: a
 * 1080×2400 screen gives 0.45 / 0.5625 = 0.8, and 1080×1920 leaves the scale unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteResize : MonoBehaviour
{
    public        int     defaultWidth   = 720;
    public        int     defaultHeight  = 220;
    public        Vector3 scale;
    float ScaleFactor;
    float referenceAspect;
    float screenAspect;
    void Start()
    {
        referenceAspect = 0.5625f  ;
        screenAspect = (float)Screen.width / Screen.height;
        ScaleFactor=screenAspect / referenceAspect;
        transform.localScale = Vector3.Scale(transform.localScale, new Vector3(ScaleFactor, 1f, 1f));
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
