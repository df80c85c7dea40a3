/*
 * Drives a screenshot panel and a share panel over a backdrop that blocks clicks. Awake closes
 * both panels and hides the backdrop and the ClipBoard child under Frame. It also shows the menu's
 * close button. OnScreenShot captures the screen into a sprite and shows its panel after a fade,
 * and OnSNS opens the share panel. OnClose hides whichever panel is open and brings back the ad
 * views that were hidden when it opened.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Linq;

public class Share : MonoBehaviour
{
		// UICollBgをON　クリック阻止
		[SerializeField] GameObject uicoll;
		[SerializeField]
		Menu menu;

		// ON OFF すると全达 ON OFF が動くように
		[SerializeField] ScreenShotObj screenshot;
		[SerializeField] ShareObj shareobj;

		[Serializable]
		public class ScreenShotObj{

				[SerializeField] GameObject obj;

				[SerializeField] UI2DSprite screenshot;
				[SerializeField] int size = 580;
				[SerializeField] float takeflash = 0.05f;

				public Transform GetTransform{ get { return obj.transform;}}
				public bool IsActive{ 
						get{ return obj.activeSelf;} 
						set {obj.SetActive(value);}
				}

				public int Size{ get{ return size;} }
				public float TakeFlash{ get{ return takeflash;} }

				public UI2DSprite GetScreenShot{get{ return screenshot;}}
		}
		[Serializable]
		public class ShareObj{
				[SerializeField] GameObject shareobj;
				public bool IsActive{ 
						get{ return shareobj.activeSelf;} 
						set {shareobj.SetActive(value);}
				}
		}
		public bool IsActive
		{// 一つでもアクティブだったら
				get{ return screenshot.IsActive || shareobj.IsActive;}
				set{
						screenshot.IsActive = value;
						shareobj.IsActive = value;
				}
		}
	
		public bool IsUICollActive{
				get{ return uicoll.activeSelf;}
				set {uicoll.SetActive(value);}
		}

		public bool IsMenuCloseActive{
				// With no menu assigned, this reads false and ignores writes, so Awake's attempt
				// to set it true has no effect.
				get{ return menu != null? menu.IsCloseButton: false;}
				set {if(menu != null){   menu.IsCloseButton = value;}}
		}
		void Awake(){
				if (IsActive) {
						IsActive = false;
				}
				if (IsUICollActive) {
						IsUICollActive = false;
				}
				if (!IsMenuCloseActive) {
						IsMenuCloseActive = true;
				}

				foreach (Transform child in screenshot.GetTransform.Cast<Transform>().OrderBy( t => t.name)) {
						if (child.name == "Frame") {

								foreach (Transform frameChild in child.Cast<Transform>().OrderBy(t => t.name)) {
										if (frameChild.name == "ClipBoard") {
												frameChild.SetActive (false);
										}
								}
						}
				}
		}

		public void OnScreenShot(){
				IsUICollActive = true;
				StartCoroutine (IScreenShot ());
		}

		IEnumerator IScreenShot(){
				// The capture coroutine is started without being awaited, so the fade below runs
				// alongside it.
				StartCoroutine (ScreenShot.ITakeScreenShot (() => {
						if(Singleton<AdManager>.Instance != null){
								Singleton<AdManager>.Instance.BannerHide();
						}
						
						var tex = (Texture2D) ScreenShot.LoadScreenShot(480);
						// Scales the width so that the larger screen side maps to Size. Example: a
						// 720x1280 screen with Size 580 gives 580/1280*720 = 326, a 326x580
						// sprite; a 1280x720 screen gives 580 by 580.
						int showimageSize =  (int)((float)screenshot.Size/(float)Mathf.Max(Screen.width, Screen.height) * (float)Screen.width);
						var sprite = Sprite.Create(tex, new Rect(0,0, showimageSize ,screenshot.Size),Vector2.zero, 100);
						sprite.texture.filterMode = FilterMode.Point;
						sprite.texture.Apply();
						screenshot.GetScreenShot.sprite2D = sprite;
						screenshot.GetScreenShot.MakePixelPerfect();
				}, screenshot.Size));

				// The fade's callback plays a sound effect and shows the screenshot panel.
				yield return StartCoroutine (Singleton<FadeManager>.Instance.TransFade (screenshot.TakeFlash, () => {
						// SE
						AudioController.Play ("撮影");
						screenshot.IsActive = true;
				}));
		}

		public void OnSNS(){
				if(Singleton<AdManager>.Instance != null){
						Singleton<AdManager>.Instance.RectangleHide();
				}
				IsUICollActive = true;
				shareobj.IsActive = true;
				// Hides the menu close button, so this panel is left through OnClose, which shows
				// the button again.
				IsMenuCloseActive = false;
		}


		public void OnClose(){
				AudioController.Play ("タップ");
				
				IsUICollActive = false;
				IsMenuCloseActive = true;
				// The banners hidden when the screenshot was taken come back only if that panel
				// was open.
				if (screenshot.IsActive) {
						if(Singleton<AdManager>.Instance != null){
							Singleton<AdManager>.Instance.BannerShow("上段バナー");
							Singleton<AdManager>.Instance.BannerShow("下段バナー");
						}
					screenshot.IsActive = false;
				}
				if (shareobj.IsActive) {
						shareobj.IsActive = false;

						// The rectangle ad is shown again after a 0.1 s delay rather than at once.
						CoroutineCommon.CallWaitForSeconds (0.1f, 
								() => {
									if(Singleton<AdManager>.Instance != null){		
										Singleton<AdManager>.Instance.RectangleShow();
									}
								}
						);
				}
		}

		public void OnClipBoardCopy(){
				// Writes a fixed string through the clipboard helper.
				ClipBoardHelper.ClipBoard = "テスト1";
		}
}
