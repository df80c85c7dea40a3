/*
 * Toggles wall objects: all of them when the parameterless overload passes null, otherwise only
 * those whose name matches one of the given names.
 */
using UnityEngine;
using System.Collections.Generic;


public class WallDoor : MonoBehaviour
{
		public  List<GameObject> wallObjs;

		public void WallDoorChange(params string[] objnames){
				
				for (int i = 0; i < wallObjs.Count; i++) {
					GameObject obj = wallObjs [i];
						if (objnames == null) {
								obj.SetActive (!obj.activeSelf);
						} else {
								for (int j = 0; j<objnames.Length; j++) {
										if (obj.name == objnames [j]) {
												obj.SetActive (!obj.activeSelf);
												// The break keeps a name listed twice from toggling
												// the object back.
												break;
										}
								}
						}
				}
				
		}

		public void WallDoorChange(){
				
				WallDoorChange (null);
				
		}
}
