// Stand-in for the Unity Logs Viewer's Reporter, the in-game log window: plain, it draws nothing.

public class Reporter : UnityEngine.MonoBehaviour
{
    public void OnGUIDraw()
    {
    }
}
