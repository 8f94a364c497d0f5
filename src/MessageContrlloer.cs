/*
 * Clones a message template under a parent and turns on an alarm indicator for each new message.
 * Enabling the component hides the indicator again.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageContrlloer : MonoBehaviour
{
    public GameObject Msgobj;
    public Transform Root;
    public GameObject AlarmObj;
    GameObject msgtemp;
    private void OnEnable()
    {
        AlarmObj.SetActive(false);
    }
    public void AddMsg(string text)
    {
        msgtemp = Instantiate(Msgobj,Root);
        // The template's first child must hold a Text component to receive the message.
        msgtemp.transform.GetChild(0).GetComponent<Text>().text = text;
        AlarmObj.SetActive(true);
    }
    void Update()
    {
        
    }
}
