using UnityEngine;

public class TutorialPanel : MonoBehaviour
{
    public Animator HelperAnim,MessageAnim;
    public int NextTime;
    public bool IsForUp;
    /// <summary>
    /// Shows the message, then the helper 0.3 s later. With IsForUp the game is frozen 1 s after
    /// that.
    /// </summary>
    private void OnEnable()
    {
        ShowMessage();
    }

    void ShowHelper()
    {
        if (HelperAnim!=null)
        {
            HelperAnim.Play("Show");
            
        }
        if (IsForUp)
        {
            Invoke("StopTime", 1);
        }
        
    }
    void StopTime()
    {
        Time.timeScale = 0;
    }
    public void ShowMessage()
    {
        this.gameObject.SetActive(true);
        MessageAnim.gameObject.SetActive(true);
        MessageAnim.Play("Show");
       

        Invoke("ShowHelper", 0.3f);
    }
    public void HideMessage()
    {
        // Must run before the Invoke below, because Invoke uses scaled time and never fires while
        // timeScale is 0. A stop still pending from ShowMessage is dropped.
        CancelInvoke();
        Time.timeScale = 1;
        MessageAnim.Play("Hide");
        Invoke("HideHelper", 0.3f);
    }
    void HideHelper()
    {
        MessageAnim.gameObject.SetActive(false);
        if (HelperAnim!=null)
        {
            HelperAnim.Play("Hide");
        }
        Invoke("DeactiveSelf", 1f);
    }
    void DeactiveSelf()
    {
        this.gameObject.SetActive(false);
    }
    
}
