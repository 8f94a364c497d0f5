/*
 * Shows a text message in a UI label and can remove its own game object.
 */
using UnityEngine;
using UnityEngine.UI;

public class MatchMessage : MonoBehaviour
{
    public Text MyMessagTxt;

    public void ShowMessage(string Message)
    {
        MyMessagTxt.text = Message;
    }

    public void DestroyMe()
    {
        Destroy(gameObject);
    }
}
