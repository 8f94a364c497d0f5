/*
 * Hides this normal card view and shows the pack opener's main card object.
 */
using UnityEngine;

public class PackOpenNorCard : MonoBehaviour {

	void Start () {
	
	}
	
  public void PlayMainCardAnim()
    {
        GuiManager.ins.MenuPackOpener.MainCardAnim.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }
}
