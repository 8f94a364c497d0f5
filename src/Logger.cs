/*
 * Appends messages, each prefixed by an underscore, to two UI text fields, reachable through the
 * static ins set at start.
 */
using UnityEngine;
using UnityEngine.UI;
public class Logger : MonoBehaviour
{
    public Text ErrorText1;
    public Text ErrorText2;
    public static Logger ins;
    int counter;
    void Start()
    {
        ins = this;
    }
    public void AddLog(string s)
    {
        // Messages 1 to 49 go to ErrorText1, later ones to ErrorText2; ResetLog clears the text
        // but not this count.
        counter++;
        if (counter < 50)
        {
            ErrorText1.text += "_" + s + System.Environment.NewLine;
        }
        else
        {
            ErrorText2.text += "_" + s + System.Environment.NewLine;
        }
    }
    public void ResetLog()
    {
        ErrorText1.text = "";
        ErrorText2.text = "";
    }
}
