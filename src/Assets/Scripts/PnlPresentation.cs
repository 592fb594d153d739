/*
 * Hides the assigned presentation panel object whenever exitPresentation is called.
 */
using UnityEngine;

public class PnlPresentation : MonoBehaviour {
    public GameObject pnlPresentation;
    
   public  void exitPresentation () {

        pnlPresentation.SetActive(false);
	}

}
