/*
 * Component holding an array of Transforms and a ShowPar method that takes an id.
 */
using UnityEngine;

public class BoomPar : MonoBehaviour {

	public Transform[] AllTecPos;
	public void ShowPar(int id)
	{
	}
}
