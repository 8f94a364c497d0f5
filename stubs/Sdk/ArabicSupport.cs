// Stand-in for ArabicSupport (Arabic/Persian letter joining): the game imports the namespace but calls
// nothing in it.

namespace ArabicSupport
{
    public static class ArabicFixer
    {
    }
}
