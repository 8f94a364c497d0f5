/*
 * Fills a panel with a wrestler's name, rate and team, shows it two seconds later and hides it
 * four seconds after that; SetData first cancels any earlier timers.
 */
using UnityEngine;
using UnityEngine.UI;
public class ComeData : MonoBehaviour {

	public Text NameTxt;
	public Text TeamTxt;
	public Text RateTxt;
	// Use this for initialization
	void Start () {
		
	}

	public void SetData(Wrestler w,string teamname)
	{
		CancelInvoke();
		gameObject.SetActive(false);
		NameTxt.text=w.MyName;
		RateTxt.text=w.GetRate().ToString();
		TeamTxt.text=teamname;
		Invoke("Show",2);
	}

	void  Show()
	{
		gameObject.SetActive(true);
		Invoke("hide",4);

	}

	public void hide()
	{
		gameObject.SetActive(false);
	}
}
