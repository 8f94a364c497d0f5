/*
 * On enable, shows the lock panel instead of the event when the stored onboarding level is below
 * 8, including the default -1 when unset.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventController : MonoBehaviour
{
    public GameObject LockPanel;
    public GameObject EventObj;

    public void OnEnable()
    {


        if (PlayerPrefs.GetInt("OnBoardingLevel", -1) < 8)
        {
            LockPanel.SetActive(true);
            EventObj.SetActive(false);


        }
        else
        {
            LockPanel.SetActive(false);
            EventObj.SetActive(true);

        }
    }




}
