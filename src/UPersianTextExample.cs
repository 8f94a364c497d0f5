using UnityEngine;
using UPersian.Components;
using UPersian.Utils;

/// <summary>
/// Shows the same Persian string as assigned, as BaseText, and after RtlFix, so the three results
/// can be compared in the console.
/// </summary>
public class UPersianTextExample : MonoBehaviour
{

    [SerializeField]
    private RtlText upText;

    // Use this for initialization
    void Awake()
    {
        //مشکلی وجود ندارد!
        upText.text = "سلام بدون نیاز به تغییر متن!";

        //متن اصلی بدون هیچگونه تغییری لاتین بودن آن را نشان خواهد داد
        print(upText.text);

        //متن پردازش شده که نیازی به این بخش کد نخواهد بود :)
        print(upText.BaseText);

        //متن پردازش با استفاده از متد های کمکی متن فارسی
        print( UPersianUtils.RtlFix(upText.BaseText));
    }

}
