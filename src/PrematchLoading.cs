/*
 * Shows one random AllMsg entry each time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrematchLoading : MonoBehaviour
{
    public Text message;
    public string[] AllMsg;

    void OnEnable()
    {
        message.text = AllMsg[Random.Range(0, AllMsg.Length)];
    }

    void Update()
    {

    }
}
