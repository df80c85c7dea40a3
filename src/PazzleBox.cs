/*
 * Forwards a press on this box to the puzzle manager, which moves it on the next flick.
 */
using UnityEngine;

public class PazzleBox : MonoBehaviour
{
		[SerializeField] Pazzle pazzleManager;

		// 自分のポジション
		Vector2 position;

		public Vector2 Position{
				get{ return position; }
		}

		public void OnPress(){

				Debug.Log (" aaaaaaaaaaaaaaaaaaaaaaaaaaaaa " + name);

				// タッチされたら親を入れ替える
				pazzleManager.touchedBox = this;
		}
}
