// Stand-in for UPersian (right-to-left Persian text for Unity UI). Text shaping for display is not
// rebuilt here: RtlFix is a plain stand-in that returns the text as given, and RtlText shows its text
// unchanged.
using UnityEngine.UI;

namespace UPersian.Components
{
    public class RtlText : Text
    {
        /// <summary>The text as handed to the base Text for drawing: RtlFix of text.</summary>
        public string BaseText => Utils.UPersianUtils.RtlFix(text);
    }
}

namespace UPersian.Utils
{
    public static class UPersianUtils
    {
        /// <summary>Plain stand-in: no letter joining or reordering, the text comes back as given.</summary>
        public static string RtlFix(string text)
        {
            return text;
        }
    }
}
