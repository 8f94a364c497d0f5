/*
 * Fills a pack row from a card code: a Persian caption, an x-prefixed count and a sprite from
 * AllSP. AllSP needs six sprites in code order c, p, up, l, ul, m.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PackData : MonoBehaviour
{
	public Image Myim;
	public Text Counttxt;
	public Text Cap;
	public Sprite[] AllSP;

	private void Start() { }

	public void SetData(string Type, int Count)
	{
		// Unknown codes leave caption, count and image unchanged; e.g. Type p with Count 3 shows
		// x3 and AllSP[1].
		if (Type == "c")
		{
			Cap.text = "کارت معمولی";
			Counttxt.text = "x" + Count;
			Myim.sprite = AllSP[0];
		}
		else if (Type == "p")
		{
			Cap.text = "کارت حرفه ای";
			Counttxt.text = "x" + Count;
			Myim.sprite = AllSP[1];
		}
		else if (Type == "up")
		{
			Cap.text = "کارت فوق حرفه ای";
			Counttxt.text = "x" + Count;
			Myim.sprite = AllSP[2];
		}
		else if (Type == "l")
		{
			Cap.text = "کارت افسانه ای";
			Counttxt.text = "x" + Count;
			Myim.sprite = AllSP[3];
		}
		else if (Type == "ul")
		{
			Cap.text = "کارت فوق افسانه ای";
			Counttxt.text = "x" + Count;
			Myim.sprite = AllSP[4];
		}
		else if (Type == "m")
		{
			Cap.text = "کارت اسطوره";
			Counttxt.text = "x" + Count;
			Myim.sprite = AllSP[5];
		}
	}
}
