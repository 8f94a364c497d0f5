using UnityEngine;
using UnityEngine.UI;

public class EventPanel : MonoBehaviour
{
    public Text CaptionTxt, TimeTxt, DateTxt;

    /// <summary>
    /// Copies the strings into the UI as given, with no formatting, so callers pass the text
    /// already prepared.
    /// </summary>
    public void SetData(string Caption, string Time, string Date)
    {
        CaptionTxt.text = Caption;
        TimeTxt.text = Time;
        DateTxt.text = Date;

    }
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
