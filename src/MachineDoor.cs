/*
 * Toggles the machine door object's active state each time MachineAct is called.
 */
using UnityEngine;

public class MachineDoor : MonoBehaviour
{
		public GameObject machineDoor;

		public void MachineAct(){
				if (machineDoor.activeInHierarchy == false) {
						machineDoor.SetActive (true);
				} else {
						machineDoor.SetActive (false);
				}
		}
}
