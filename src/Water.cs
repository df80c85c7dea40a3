/*
 * Flips the active state of tap water objects, all of them when called without names, otherwise
 * only those with matching names.
 */
using UnityEngine;
using System.Collections.Generic;

public class Water : MonoBehaviour
{
		public List<GameObject> tapWaters;

		public void WaterAct(params string[] objnames){
				for (int i = 0; i < tapWaters.Count; i++) {
						GameObject water = tapWaters [i];
						if (objnames == null) {
								water.SetActive (!water.activeSelf);
						} else {
								for (int j = 0; j< objnames.Length; j++) {
										if (water.name == objnames [j]) {
												water.SetActive (!water.activeSelf);
												break;
										}
								}
						}
				}
		}
		public void WaterAct(){
		
				// Passing null reaches the branch that toggles every water object.
				WaterAct (null);
		
		}
}
