/*
 * A button holding a preset message: its label shows the text, and selecting it spawns a
 * MatchMessage that displays it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageBtn : MonoBehaviour
{
    public string MyMessage;
    public Text MyTxt;
    public MatchMessage MatchMesage;
    private MatchMessage shownMessage;
    private void Start()
    {
        MyTxt.text = MyMessage;
    }

    public void Iselected()
    {
        shownMessage = Instantiate(MatchMesage, SquenceControler.ins.TargetMenu.transform.parent);
        shownMessage.ShowMessage(MyMessage);
        // Hides the parent object, closing this button together with its siblings.
        transform.parent.gameObject.SetActive(false);

    }


}
