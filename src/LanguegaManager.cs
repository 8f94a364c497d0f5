/*
 * Loads paired Persian and English UI strings from a JSON text asset at Start and applies the
 * language chosen by Mylang. Switching to English records the language in LocalDataCtrl and writes
 * the English string into each main-menu Text by index. It also swaps fonts on the text and number
 * arrays and tells the GuiManager's DownBtn to switch as well.
 */
using GameAnalyticsSDK;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LanguegaManager : MonoBehaviour {
    public LanguageType Mylang;

    public Font EnFont;
    public Font FaFont;

    public Font FaNumfont;

    public Font EnNumFont;

    public enum LanguageType { FA, EN }

    public Text[] AllMainMenuTxt;

    public List<string> AllFaText = new List<string>();
    public List<string> AllENText = new List<string>();
    SimpleJSON.JSONNode uiTexts;


    public TextAsset AllUiText;

    private void Start()
    {
        // Expects a JSON array whose elements each hold FA and EN keys. Element i feeds
        // AllMainMenuTxt[i], so the order in the asset must match the Inspector array, and there
        // must be at least as many elements as texts.
        uiTexts = SimpleJSON.JSONNode.Parse(AllUiText.text);

        for (int i = 0; i < uiTexts.Count; i++)
        {
            AllFaText.Add(uiTexts[i]["FA"]);
            AllENText.Add(uiTexts[i]["EN"]);
        }

        if (Mylang == LanguageType.FA)
        {
            ChangeToFa();
        }
        else
        {
            ChangeToEn();
        }
       
    }

    public void ChangeToEn()
    {
        // The language is recorded before any text changes, so scripts that read NowLanguage see
        // English from here on.
        LocalDataCtrl.ins.NowLanguage = LocalDataCtrl.Lang.EN;

        for (int i = 0; i < AllMainMenuTxt.Length; i++)
        {
            AllMainMenuTxt[i].text =AllENText[i]; 
            AllMainMenuTxt[i].font = EnFont;

        }

        for (int i = 0; i < AllTxtFontChange.Length; i++)
        {
            AllTxtFontChange[i].font = EnFont;

        }
        GuiManager.ins.Downbtn.ChangeToEn();

        for (int i = 0; i < AllTxtNum.Length; i++)
        {
            AllTxtNum[i].font = EnNumFont;
        }
    }

    public void ChangeToFa()
    {

    }

    public Text[] AllTxtFontChange;
    public Text[] AllTxtNum;
}
