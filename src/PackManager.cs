/*
 * Places packs into the menu slots. AddPack saves a new pack record in the first empty slot, and
 * InsPack instantiates the language-specific Pack prefab in a slot, sets its type and runs Init.
 * AddPackInMenu drops an intro pack into the slot that InsPack filled last. The static ins is
 * assigned in Start, so callers that run before that see null.
 */
using UnityEngine;

public class PackManager : MonoBehaviour
{
   public Transform[]     AllSlot;
   int r;
   public Pack          PackFa;
   public Pack          PackEn;
   public static PackManager ins;
   public GameObject TrainPack;
    void Start()
    {
        ins = this;
    }

    int packid;
    public void AddPack(int type) {
            

            // Type 10 is the training pack; it is always saved in slot 0 with its own type and
            // skips the search for a free slot.
            if (type==10)
            {
                pack newPack = new pack();
                newPack.place= 0;
                newPack.type =10;
                EncryptDecrypt.ins.Addpack(newPack);
                return;
            }

          int EmptyPlace = -1;
         for (int a = 0; a < AllSlot.Length; a++)
         {
             // A slot counts as free when it has no child objects; when every slot is filled,
             // AddPack returns without saving anything.
             if (AllSlot[a].childCount<=0)
             {
                 EmptyPlace = a;
                 break;
             }
         }
         if (EmptyPlace!=-1)
         {
             pack newPack = new pack();
               newPack.place= EmptyPlace;
                newPack.type =type;
             EncryptDecrypt.ins.Addpack(newPack);

         }
    }
    Pack ptemp;
    public bool PackAddedToMenu;
    public int MenuPackId;
    public GameObject[] IntroPacks;
    int LastPackPlace;
    public void AddPackInMenu() {
        // PackAddedToMenu makes this a one-shot until it is reset; MenuPackId chooses the intro
        // prefab.
        if (GuiManager.ins.EndGamewindow.CanGetPack&& !PackAddedToMenu)
        {
            PackAddedToMenu  =true;
            Instantiate(IntroPacks[MenuPackId],AllSlot[LastPackPlace].transform);
            Invoke("ShowPack",1.2f);
        }
        
    }

    /// <summary>
    /// Activates ptemp, the Pack from the most recent InsPack call and not the intro instance, so
    /// InsPack must have run before this fires.
    /// </summary>
    void ShowPack() {
        ptemp.gameObject.SetActive(true);
    }
    public void InsPack(int place,int type , bool DirectAdd) {
        LastPackPlace = place;
       
        if (LocalDataCtrl.ins.NowLanguage == LocalDataCtrl.Lang.EN)
        {
             ptemp = Instantiate(PackEn,AllSlot[place].transform);
        }
        else
        {
             ptemp = Instantiate(PackFa,AllSlot[place].transform);
        }
        if (type==0)
            {
                ptemp.PackType = Pack.PType.common;

            }
            else if (type==1)
            {
                ptemp.PackType = Pack.PType.Pro;

            }
            else if (type==2)
            {
                ptemp.PackType = Pack.PType.UltraPro;

            }
            else if (type==3)
            {
                ptemp.PackType = Pack.PType.Legend;

            }
            else if (type==4)
            {
                ptemp.PackType = Pack.PType.UltraLegend;

            }
            else if (type==10)
            {
                ptemp.PackType = Pack.PType.TrainPack;

            }

            // Init runs before activation; with DirectAdd false, the pack stays as instantiated
            // until ShowPack or other code activates it.
            ptemp.Init();
            if (DirectAdd)
            {
            ptemp.gameObject.SetActive(true);
           
            }
    }
}
