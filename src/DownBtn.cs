/*
 * Shows the sprite for a chosen button id, from AllBtnSp or, after ChangeToEn, from AllBtnSpEn.
 * CurId keeps the last id, so switching language redraws the same choice.
 */
using UnityEngine;

public class DownBtn : MonoBehaviour
{
    public UnityEngine.UI.Image MyIm;
    public Sprite[] AllBtnSp;
    public Sprite[] AllBtnSpEn;
    public Sprite[] AllSp;
    int CurId;
    public bool IsEn = false;
    float ScrollValue;
    private void Awake()
    {
        // Replaces any inspector-assigned array with five empty slots.
        AllSp = new Sprite[5];
    }
    // Start is called before the first frame update
    void Start()
    {
        CurId = 2;
    }
    public void ChangeToEn()
    {
        IsEn = true;
        ChangeBtn(CurId);
    }
    public void ChangeBtn(int id)
    {
        if (IsEn)
        {
            MyIm.sprite = AllBtnSpEn[id];
        }
        else
        {
            MyIm.sprite = AllBtnSp[id];
        }
        CurId = id;
    }
    public void IChange()
    {
    }
    void Update()
    {
    }
}
