/*
 * Swaps a pair of objects between the open and closed window look; any state other than
 * closed-only, including both or neither shown, ends as closed.
 */
using UnityEngine;

public class HallwayWindow : MonoBehaviour
{
		public GameObject hallWindowOpen;
		public GameObject hallWindowClose;

		public void HallWindowAct(){
				if (hallWindowOpen.activeInHierarchy == false && hallWindowClose.activeInHierarchy == true) {
						hallWindowOpen.SetActive (true);
						hallWindowClose.SetActive (false);
				} else {
						hallWindowOpen.SetActive (false);
						hallWindowClose.SetActive (true);
				}
		}
}
