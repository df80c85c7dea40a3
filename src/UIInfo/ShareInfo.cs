/*
 * Shows a share panel. Init downloads the share text, then reveals the Android button and copies
 * the text into its input. The share methods put either the stored screenshot or a newly taken one
 * on the panel's texture.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace UIInfo {
	public class ShareInfo : BaseUIInfo {

			[SerializeField] GameObject colliderbg;
			[SerializeField] UITexture screenshot;

			[SerializeField] ShareButton button;
			[Serializable]
			public class ShareButton{
					public GameObject android;
					public GameObject ios;
			}
			public string ShareText{ get; private set;}

			public override void Init(){
					ShareText = string.Empty;
					StartCoroutine ("ShareTextDL");
			}

			[SerializeField] UIInput android_label;
			public void SetShareText(){
					android_label.value = ShareText;
			}

			IEnumerator ShareTextDL(){
					WWWForm form = new WWWForm();
					form.AddField("com",0);
					string texturl =  PublicMethod.StringBuild ("share/str.php", "?os=android");
					using (WWW www = new WWW (texturl, form)) {
							yield return www;
							try{
									// On an error the text stays empty and the Android button
									// stays hidden, because the method ends before reaching it.
									if(www.isDone && string.IsNullOrEmpty(www.error)){
											ShareText = www.text;
									}else{
											Debug.Log(www.error);
											yield break;
									}
							}catch(Exception e){
									Debug.LogError(e.Message);
									yield break;
							}
					}
					// ここにきてからAPPDLを表示する
					button.android.SetActive (true);
					SetShareText ();
			}

			// 画面全体のスクリーンショット
			public void OnShare(){

					Texture screenshot = null;	
					screenshot = ScreenShot.LoadScreenShot(480);
					ShareOpne (screenshot);
			}
			// タッチした座標等を含んだスクリーンショット
			public void OnScreenShotShare(){

					Texture _screenshot = null;
					// The texture is loaded inside the callback, not right away as OnShare does.
					StartCoroutine( ScreenShot.ITakeScreenShot(() => {
							_screenshot = ScreenShot.LoadScreenShot(480);
							ShareOpne(_screenshot);
					}, 480));
			}

			private void ShareOpne(Texture _screenshot){
					AudioController.Play ("ボタン");
					// MakePixelPerfect resizes the widget to match the new texture.
					screenshot.mainTexture = _screenshot;
					screenshot.MakePixelPerfect();
			}
	}
}
