// Stand-in for the Taptap SDK: the game imports the namespace but calls nothing in it.

namespace Taptap
{
    public static class TapSDK
    {
    }
}
