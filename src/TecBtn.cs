/*
 * Labels a technique button with its name and point value. The names of ids "Tec4" and "Tec5" are
 * fixed per language.
 */
using UnityEngine;
using UnityEngine.UI;

public class TecBtn : MonoBehaviour
{
    public int mypoint;
    public Text MyNameTxt;
    public Text MypointTxt;
    public string myId;
    public Tecnique Mytec;
   

    public void Setdata(Tecnique t)
    {
        Mytec = t;
        mypoint = t.Point;
        if (t.Id == "Tec4")
        {
            // English shows the English name. Any other language shows the second text.
            if (LocalDataCtrl.ins.NowLanguage == LocalDataCtrl.Lang.EN)
                MyNameTxt.text = "Fireman's Carry";
            else
                MyNameTxt.text = "یک دست\nیک پا";
        }
        else if (t.Id == "Tec5")
        {
            if (LocalDataCtrl.ins.NowLanguage == LocalDataCtrl.Lang.EN)
                MyNameTxt.text = "Double leg\npickup";
            else
                MyNameTxt.text = "دوخم درخت کن";
        }
        else 
            MyNameTxt.text = t.Name;
        MypointTxt.text = mypoint.ToString();
    }
    
}
