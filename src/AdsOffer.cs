/*
 * A four-step rewarded-ad offer whose progress and start time are kept in PlayerPrefs. GiveReward
 * advances the step and grants that step's reward, and the first step stamps the start of a
 * 12-hour window. SetData rebuilds the buttons and lock panels from the stored values.
 * StartOfferTimer counts down the shared remaintime field once per second.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdsOffer : MonoBehaviour
{
	public GameObject MenuAdBtn;
	public int NowProgress;
	public GameObject[] AllShowBtn;
	public GameObject[] AllLockPanel;
	public int OfferStartTime;
	public Text Timetxt;
	int remaintime;
	public GameObject timepanle;
	string str;
	int m;
	int h;
	int s;
	void SetData()
	{
		for (int i = 0; i < AllLockPanel.Length; i++)
		{
			AllLockPanel[i].SetActive(false);
		}
		for(int i=0;i<AllShowBtn.Length;i++)
		{
			AllShowBtn[i].SetActive(false);
		}
		NowProgress = PlayerPrefs.GetInt("AdsOfferProgrees", 0);

		// Seconds left in the 12-hour (43200 s) window. After Reset the start time is 0, so this
		// is negative and the offer is cleared.
		remaintime = PlayerPrefs.GetInt("AdsOfferStartTime") + (12 * (60 * 60)) - LocalDataCtrl.ins.NowUnix;
		if (remaintime > 0)
		{
			MenuAdBtn.SetActive(true);
		}
		else
		{
			MenuAdBtn.SetActive(false);
			Reset();
		}
		timepanle.SetActive(false);
		Timetxt.text = "";
		if (NowProgress > 0 )
		{
			MenuAdBtn.SetActive(true);
			timepanle.SetActive(true);
			remaintime = PlayerPrefs.GetInt("AdsOfferStartTime") + (12 * (60 * 60)) - LocalDataCtrl.ins.NowUnix;
			if (remaintime <= 0)
			{
				PlayerPrefs.SetInt("AdsOfferProgrees", 0);
				// Progress has just been stored as 0, so the second pass skips this branch and the
				// recursion stops.
				SetData();
				return;
			}
			else
			{
				// Without this, a second SetData call would start another countdown chain, and the
				// timer would tick faster.
				CancelInvoke();
				StartOfferTimer();
			}
		}
		for (int i=0;i< NowProgress; i++)
		{
			AllShowBtn[i].SetActive(false);
		}
		for (int i = 0; i < NowProgress; i++)
		{
			AllLockPanel[i].SetActive(true);
		}
		// At progress 4 every step is done, so no next button is shown.
		if (NowProgress < 4)
		{
			AllShowBtn[NowProgress].SetActive(true);
		}
		else {
			MenuAdBtn.SetActive (false);
		}

	}
	void OnEnable()
	{
		SetData();
	}

	public void Reset()
	{
		PlayerPrefs.SetInt("AdsOfferProgrees", 0);
		PlayerPrefs.SetInt("AdsOfferStartTime", 0);
		timepanle.SetActive(false);

	}

	public void GiveReward()
	{

		PlayerPrefs.SetInt("AdsOfferProgrees", PlayerPrefs.GetInt("AdsOfferProgrees", 0) + 1);
		Debug.Log("ads offer GiveReward");
		NowProgress = PlayerPrefs.GetInt("AdsOfferProgrees", 0);
		if(NowProgress==1)
		{
			EncryptDecrypt.ins.AddCoinToServer(150);
			PlayerPrefs.SetInt("AdsOfferStartTime",LocalDataCtrl.ins.NowUnix);
		}
		if (NowProgress == 2)
		{
			EncryptDecrypt.ins.AddEnergyToServer(25);
		}
		if (NowProgress == 3)
		{
			EncryptDecrypt.ins.AddGemToServer(15);
		}
		if (NowProgress == 4)
		{
			GuiManager.ins.MenuPackOpener.BuyPack(-1);
		}
		SetData();

	}


	void StartOfferTimer()
	{
		
		if (remaintime > 0)
		{
			// The value is decremented before it is formatted. For example, 3700 becomes 3699,
			// which gives h=1 and m=(3699%3600)/60=1.
			remaintime--;
			if (remaintime > 60*60)
			{
				h = remaintime / (60*60);
				m = (remaintime %3600)/60;
				if(m>0)
				{
					Timetxt.text = h.ToString() + " ساعت و " + m.ToString() + " دقیقه ";

				}
				else
				{
					Timetxt.text = h.ToString() + " ساعت  ";

				}

			}
			else if (remaintime > 60)
			{
				m = remaintime / (60 );
				Timetxt.text = m.ToString()  + " دقیقه دیگر ";
			}
			else
			{
				Timetxt.text = remaintime.ToString() + " ثانیه دیگر ";
			}
			// The method reschedules itself each second until remaintime reaches 0.
			Invoke("StartOfferTimer", 1f);
		}
		else
		{
			MenuAdBtn.SetActive(false);
		}
	}
}
