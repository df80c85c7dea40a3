/*
 * Runs a shared text window that plays a list of dialogue lines as a coroutine, typing each
 * character after a delay or showing the line whole. TextSend drives the window and waits on flags
 * set by other calls. IsClick comes from the frame and next buttons to skip or advance, and
 * isclose comes from WindowClose to abort. While it runs, stagegroup.IsObjColl is held true and
 * the window's collider is switched per line. It ends by showing the close button and waiting
 * until closing hides it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

using DataFormat = TextData.Data;
using UIInfo;

public class TextWindow : Singleton<TextWindow>
{
		// 共通で使うテキストウィンドウ
		[SerializeField]
		GameObject textwindow;
		// テキストウィンドウラベル
		[SerializeField] UILabel textlabel;
		// 会話が終わった時に閉じるボタン
		[SerializeField] GameObject closebtn;
		[SerializeField] GameObject sendbtn;
		[SerializeField] GameObject ui_collbg;   // フレーム外をタッチしてテキスト送りのオブジェクト
		[SerializeField] GameObject next;   // Next表記（三角マーク）
		/// <summary>
		/// Fetched in Start. The IsActive setter and WindowClose check it for null, but TextSend
		/// uses it directly, so TextSend needs Start to have run.
		/// </summary>
		private StageGroup stagegroup;

		// "閉じる"表記を変えたい時用のラベル
		private UILabel closebtn_label;


		//----- Script側から呼び出す変数-----//
		public static bool IsLoad{ get; private set; }

		// 閉じるボタンを押した時にSEを鳴らすかどうかの判別フラグ
		public bool IsCloseSound{ get; set;}

		// 一度閉じて再度閉じる際の暗転をなくすフラグ
		public bool IsPriorCloseActive{ get; set;}

		public bool IsActive{ get{ return textwindow.activeSelf;} 
				set { bool act = value;
						textwindow.SetActive (act);
						// Windowを非アクティブにしたらボタンも隠す
						if (!act) {
								// Hiding the window also hides the close button, which ends
								// TextSend's final wait.
								IsCloseButtonActive = false;
								if (stagegroup != null) {
										// ウィンドウを閉じたらObjコリを使用する
										stagegroup.IsObjColl = false;
								}
						}
				}
		}

		public bool IsUICollid{ get {return ui_collbg.activeSelf;} set{ ui_collbg.SetActive(value);}}

		public bool IsClick{ get; set;}

		public bool IsCloseButtonActive{ get{ return closebtn.activeSelf;} set{ closebtn.SetActive (value);}}
		public bool IsSendButtonActive{ get{ return sendbtn.activeSelf;} set{ sendbtn.SetActive (value);}}

		public string TextLabel{ get{ return textlabel.text;} set{ textlabel.text = value;}}

		public GameObject Frame{ get{ return textwindow;}}
		public GameObject CloseButton{ get{ return closebtn;} }

		/// <summary>
		/// Set by WindowClose and cleared at the start of each TextSend. It is checked before each
		/// line, during typing and while waiting for a click.
		/// </summary>
		bool isclose;
	private bool istextsend;

		//-----//
		void Awake(){
			// Sorting by name makes the same labelled child get picked on every run.
			foreach (Transform child in closebtn.transform.Cast<Transform>().OrderBy(t => t.name)) {

					UILabel label = child.GetComponent<UILabel> ();
					if (label != null) {

							closebtn_label = label;
							break;
					}
			}
		}

		// Use this for initialization
		void Start(){
				stagegroup = StageGroup.Instance;
				IsCloseSound = true;
				if (IsActive) {
					IsActive = false;
				}
		}

		/// <summary>
		/// With isend_uicoll false, item collision stays on, since IsItemColl receives its
		/// negation. startmetod runs before the first line and endmetod after the last.
		/// </summary>
		public IEnumerator TextSend(List<DataFormat.Content.Line> textlist, float sendtime, bool isend_uicoll = false, bool is_closebutton = true,  Func<IEnumerator> startmetod = null, Func<IEnumerator> endmetod = null){
				// テキストを送ってるうちは閉じるボタン、次ボタンをOFF
				IsSendButtonActive = false;
				IsCloseButtonActive = false;

				if(ItemManager.Instance != null){
						ItemManager.Instance.IsItemColl(!isend_uicoll);
			}

						//-20160407　会話中はObjColledtをtrueにしテキストウィンドウ以外をタッチ不可

				stagegroup.IsObjColl = true;

				// ウィンドウ自体のコライダを有効にする（コルーチンで無効にしている箇所あるので）
				textwindow.GetComponent<Collider2D>().enabled = true;

				// Clears any abort left by an earlier close so that this run plays.
				isclose = false;
				TextLabel = string.Empty;

				if (!IsActive) {
						IsActive = true;
						// ToolBarを非表示にする
						UIManager.Instance.GetToolBar.IsToolBarInActive (ToolBar.Type.Bottom);
				}

				// A null list shows the message and stops with the window open and both buttons
				// hidden.
				if (textlist == null) {
						string msg = PublicMethod.StringBuild ("テキストデータがありません ");
						TextLabel = msg;
						yield break;// メソッド終了
				}
				if (startmetod != null) {
						yield return StartCoroutine (startmetod ());
				}

				for (int linenum = 0; linenum<textlist.Count; linenum ++) {

						// Turns back on the collider that the previous line switched off after it
						// finished.
						if (textwindow.GetComponent<Collider2D> ().enabled == false) {
								textwindow.GetComponent<Collider2D> ().enabled = true;
						}

						DataFormat.Content.Line linedata = textlist [linenum];

						var linetext = linedata.text;

						Plates (linedata);

						// 閉じるボタンが押された時用
						if (isclose) {
				
								// An abort from WindowClose empties the label and stops before
								// this line's actions run.
								TextLabel = string.Empty;
								if (stagegroup.IsObjColl) {
										stagegroup.IsObjColl = false;
								}
								break;

						}

						if (linedata.LinestartAction != null) {
								linedata.LinestartAction ();
						}


						if (linedata.IsLine) {
								TextLabel = linetext;
						} else {
								// 1文字だけ送るtmp.text += text[i] iEnumerableのように文章を送っていく
								for (int i = 0; i<linetext.Length; i++) {
										// Example: a 5-character line with sendtime 0.05 fills in
										// over about 0.25 s, and a click shows the rest at once.
										TextLabel += linetext [i];
										// 閉じるボタンが押された時用
										if (isclose) {

												TextLabel = string.Empty;
												if (stagegroup.IsObjColl) {
														stagegroup.IsObjColl = false;
												}
												// This break leaves only the character loop; the
												// click wait below and the next line's check
												// complete the abort.
												break;
										}

										// TextWindowフレームがクリックされたら
										if (IsClick) {
												TextLabel = linetext;
												break;
										}

										// ウェイトの値分ちょっとキャラクターをずらす
										yield return new WaitForSeconds (sendtime);
								}
						}

						// Clearing the click that skipped the typing keeps it from also advancing
						// to the next line.
						IsClick = false;
						// 最後の行以外は次行送り用ボタン表示
						if (!linedata.IsLine) {
								IsSendButtonActive = linenum < textlist.Count - 1;
						} else {
								IsSendButtonActive = true;
								textwindow.GetComponent<Collider2D> ().enabled = false;
						}

						if (linenum >= textlist.Count - 1) {
								if(ItemManager.Instance != null){
										ItemManager.Instance.IsItemColl(!isend_uicoll);
								}
								IsSendButtonActive = false;
								// On the last line, this preset click lets the wait loop pass at
								// once, so closing the window is left to the close button.
								IsClick = true;
						}

						// 一文表示完了時にウィンドウ自体のコライダを無効にする
						textwindow.GetComponent<Collider2D>().enabled = false;

						if (linedata.LineendAction != null) {
								linedata.LineendAction ();
						}


						if (linedata.LineendCoroutine != null) {

								// A line-end coroutine is awaited before the wait for a click;
								// without one, a single frame passes.
								yield return StartCoroutine (linedata.LineendCoroutine ());		
						} else {
								yield return null;
						}

						while (!IsClick) {

								if (isclose) {
										TextLabel = string.Empty;
										if (stagegroup.IsObjColl) {
												stagegroup.IsObjColl = false;
										}
										break;
								}

								yield return null;
						}
						IsSendButtonActive = false;

						if (linenum < textlist.Count - 1) {
								// The final line stays on screen under the close button.
								TextLabel = string.Empty;
						}

						IsClick = false;
						if (linedata.ClickEvent != null) {
								yield return StartCoroutine (linedata.ClickEvent ());
						}
				}

				if (endmetod != null) {
						yield return StartCoroutine (endmetod ());
				} else {
						yield return null;	
				}


				// 1つ上のTextWindowが閉じたときに暗転した後茶色くならないように、コルーチンの最後で暗転する前にtrue,falseにして阻止。1つ下のWindowを表示するときにfalseにして封じる
				if (IsActive && !IsPriorCloseActive) {
						// IsPriorCloseActive suppresses the close button for one run and is
						// cleared at the end.
						IsCloseButtonActive = is_closebutton;
				} else {
						IsCloseButtonActive = false;
				}
				yield return null;

				if (is_closebutton) {
						// Waits until something hides the close button, such as WindowClose hiding
						// the window.
						while (IsCloseButtonActive) {

								yield return null;
						}
				}

				IsPriorCloseActive = false;
			if(ItemManager.Instance != null){
				ItemManager.Instance.IsItemColl(true);
			}

		}

		/// <summary>
		/// テキストウィンドウのキャラクターの表情変化
		/// point プレートの場所（右or左）
		/// name　表情差分の名前(プレートの名前も兼ねる）
		/// </summary>
		void Plates(DataFormat.Content.Line linedeta){
				int point = 0;	// left
				if(linedeta.pointtype == TextPlate.PointType.Right){
						point = 1;	//right
				}
				// Only a named plate whose side is not None reaches AppliSetting; empty names and
				// the literal excluded name return early.
				if(!string.IsNullOrEmpty(linedeta.platename) && linedeta.platename != "無" && linedeta.pointtype != TextPlate.PointType.None){
						AppliSetting (linedeta.platename);

				}else{
						return;
				}
		}

		void AppliSetting(string platename){
		}

		// テキストをクリックしたらクリックフラグを立てる
		public void OnTextWindowFrame(){
				IsClick = true;
		}

		public void OnNextText(){
			AudioController.Play ("MoveAndItemChoise");
				IsClick = true;
		}

		// テキストウィンドウを閉じる
		public void OnTextWindowClose(){

				if (IsCloseSound) {
						AudioController.Play ("MoveAndItemChoise");
				}
				// Reset after every close, so clearing IsCloseSound mutes only the next close.
				IsCloseSound = true;
				WindowClose (false);
		}
		public void TextWindowClose(bool isobjcoll, bool issound = true){

				// Does nothing, not even the sound, when the window is already hidden.
				if (!IsActive) {
						return;
				}
				if (issound) {
						AudioController.Play ("MoveAndItemChoise");
				}
				WindowClose (isobjcoll);
		}

		void WindowClose(bool isobjcoll){
				textwindow.GetComponent<Collider2D>().enabled = true;
				if (stagegroup != null) {
						stagegroup.IsObjColl = isobjcoll;
				}
				// Aborts a running TextSend; hiding the window next also ends its close-button
				// wait.
				isclose = true;
				IsActive = false;
				IsClick =false;
				TextLabel = string.Empty;

				// Both checks can apply; when both do, the toolbar ends up hidden, because the
				// second check runs last.
				if (StageGroup.Instance != null && StageGroup.Instance.Location.Contains("工場")) {
						UIManager.Instance.GetToolBar.IsToolBarActive (ToolBar.Type.Bottom);
				}
				if (UpScreenGroup.Instance != null && UpScreenGroup.Instance.IsUp) {
						UIManager.Instance.GetToolBar.IsToolBarInActive (ToolBar.Type.Bottom);
				}
		}
		// オブジェクトから呼び出す閉じるボタン
		public void OnTextWindowObjClose(){
				// アクティブを非アクティブにするだけ
				IsActive = false;
				// Unlike WindowClose, this leaves isclose unset and the collider as it was.
				IsClick =false;
				TextLabel = string.Empty;
		}
}
