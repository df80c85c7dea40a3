/*
 * Flickers a sprite by enabling its renderer only on randomly chosen frames.
 */
using UnityEngine;
using System;

public class RoomLight : MonoBehaviour
{

		private SpriteRenderer light;

		private bool lightSwtich = false;

		void Awake(){
				
				light = GetComponent<SpriteRenderer> ();

		}
	
		void Update()
		{
			// The integer Range excludes 40, so drawing 1 is a 1-in-40 chance: at 60 fps the light
			// is on for about 1.5 frames a second.
			int rand = UnityEngine.Random.Range (0, 40);
			if (rand == 1) {
				lightSwtich = true;
			} else {
				lightSwtich = false;
			}
			LightSwitch ();
		}

		void LightSwitch(){
				if (lightSwtich == true) {
						light.enabled = true;

				}else if (lightSwtich == false) {
						light.enabled = false;

				}
		}
}
