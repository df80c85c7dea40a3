/*
 * Runs a sliding-box puzzle on a 4x4 grid of blocks numbered 0 to 15, and reads each box's slot
 * from its parent block's name. A press on a box stores it in touchedBox. The next flick from
 * TouchManager moves it one slot if the target is inside the grid, unlocked and empty. A move
 * reparents the box, records its new slot in onBoxPlaceNumber and plays its position tween. The
 * end of each tween runs the answer check, which reports the result to the game manager.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using System.Linq;


public class Pazzle : MonoBehaviour {
	//　あるブロックが既にロックがかかっているかどうか、trueならまだ入れることができる
	//　falseだと入れられずtrueにするとその場所に入ることができる
	[SerializeField]
	List<bool> block_flag = new List<bool> ();
	
	[SerializeField] Transform blockParent;
	[SerializeField] Transform originBoxParent;

	// 左端のブロック
	[SerializeField]
	List<int> leftSideblock = new List<int> ();
	// 右端のブロック
	[SerializeField]
	List<int> rightideblock = new List<int> ();

	// あらかじめ一番下のブロックリストにに入っているBox
	[SerializeField]
	List<GameObject> block_list = new List<GameObject> ();

	// シーン上にあるBoxのList
	[SerializeField]
	List<PazzleBox> box_list = new List<PazzleBox> ();
	// BoxがどのBlockにあるかを格納する（index）
	List<int> onBoxPlaceNumber = new List<int> ();

	// ブロックの正解リスト 
	[SerializeField] List<Transform> answerBlocks = new List<Transform> ();
	// ブロックボックスに入る名前
	string[] answerKeyWord = new string[] { "Red", "Green", "Blue", "Yellow" };

	TouchManager	touchManager;

	// タッチされたBox
	public PazzleBox touchedBox{ get; set; }

	// タッチされたBoxが入っているブロックの番号
	public int touchedBoxsParentNo{
		get{ return ReturnBoxParentNo (touchedBox.transform); }
	}

	// 親のブロック名から番号を取り出す
	int ReturnBoxParentNo(Transform _object){
		// Strips the "Block" prefix, so a parent named Block6 gives 6. Parent names must match
		// their index in block_list and block_flag, and int.Parse throws if the rest is not
		// numeric.
		int parentNo = int.Parse (_object.parent.name.Replace ("Block", string.Empty));
		return parentNo;
	}

	bool IsCanMoveBlock(int _blockNo){
		return block_flag [_blockNo];
	}

	bool IsPlaceLeftSide(int _no){
		return leftSideblock.Contains (_no);
	}

	bool IsPlaceRightSide(int _no){
		return rightideblock.Contains (_no);
	}

	// FlickでBoxを移動
	void OnFlick( object sender, FlickEventArgs _flick ){

		if (touchedBox == null)
			return;
		int touchedBoxBlockNo = touchedBoxsParentNo;

		//タッチされたブロックから上下にフリックされたとき
		int placeTo = touchedBoxBlockNo;

		// Up and down step a whole row of four; left and right step one slot unless the box sits
		// on that edge. Example: from slot 5, up gives 1 and down gives 9; from slot 7, right
		// stays 7 if 7 is listed as a right-side block.
		if (_flick.Direction == FlickEventArgs.Direction4.Up)
			placeTo = touchedBoxBlockNo - 4;
		// 下
		else if (_flick.Direction == FlickEventArgs.Direction4.Down)
			placeTo = touchedBoxBlockNo + 4;
		// 右
		else if (_flick.Direction == FlickEventArgs.Direction4.Right && !IsPlaceRightSide (touchedBoxBlockNo))
			placeTo = touchedBoxBlockNo + 1;
		// 左
		else if (_flick.Direction == FlickEventArgs.Direction4.Left && !IsPlaceLeftSide (touchedBoxBlockNo))
			placeTo = touchedBoxBlockNo - 1;

		// ブロックの範囲外の場合は何もしない
		if (placeTo < 0 | placeTo >= 16)
			return;

		// 移動先のブロックロックがかかっていた場合　何もしない
		if (IsCanMoveBlock (placeTo) == false)
			return;

		// 移動先のブロックにBoxが入っていない場合 ブロックの親を変える
		if (onBoxPlaceNumber.Contains (placeTo) == true) {
			// An occupied slot stops the move. This also ends a flick that changed nothing,
			// because placeTo then equals the box's own slot, which is listed.
			return;
		}

		ChangeParent (placeTo);
	}

	// 次に入れるところの配列番号からBoxの親を変える
	void ChangeParent(int _blockNo){
		touchedBox.transform.parent = block_list [_blockNo].transform;
		// This must run before PlayTween, because PlayTween clears touchedBox, which
		// UpdatePlaceNumber needs to find the box's index.
		UpdatePlaceNumber (_blockNo);
		PlayTween ();
	}

	void PlayTween(){
		var tween = touchedBox.GetComponent<TweenPosition> ();
		// Setting Transform.parent keeps the world position, so the new local position is where
		// the tween starts.
		Vector3 tweenStartPos = tween.transform.localPosition;
		tween.from = tweenStartPos;
		tween.ResetToBeginning ();
		tween.PlayForward ();
		touchedBox = null;
	}
	// 親を変えた後のプレイスする箇所をを更新する
	// 移動した場所のBoxを調値して移動した場所の配列番号を渡す
	void UpdatePlaceNumber(int _afterPlaceBlockNo){
		// onBoxPlaceNumber is indexed the same way as box_list, so the box's list index picks the
		// entry to overwrite.
		int changeNumber = box_list.IndexOf( touchedBox );
		onBoxPlaceNumber [changeNumber] = _afterPlaceBlockNo;
	}


	// クリアチェック
	void AnswerChecer(){

		List<bool> flags = new List<bool> ();
		// Each answer block is paired by index with one keyword, so answerBlocks can hold at most
		// as many entries as answerKeyWord. The block's first child is checked; an empty block is
		// checked by its own name.
		for (int i = 0; i < answerBlocks.Count; i++) {
			var _answerBlocks = answerBlocks [i];
			if (_answerBlocks.childCount >= 1) {
				_answerBlocks = answerBlocks[i].GetChild (0);
			}
			bool kw = _answerBlocks != null && _answerBlocks.name.Contains (answerKeyWord [i]);
			if (kw) {
				flags.Add(true);
			}else{
				flags.Add(false);
			}
		}

		// リストにfalseが入っていなかった場合　ブロックが正解の位置にある
		bool isRight = flags.Contains (false) == false;

		// A correct layout disables the box colliders so no more presses register. The result is
		// sent on every tween finish, right or wrong.
		if (isRight) {
			// Boxをタッチできなくする
			box_list.ForEach (t => t.GetComponent<BoxCollider2D> ().enabled = false);
		}

		// 正解かどうかを解答フロウに送る
		Singleton<BaseGameManager>.Instance.ReceiveResult (isRight);
			
	}

	void Awake(){

		touchManager = TouchManager.Instance;
		touchManager.FlickComplete += OnFlick;

		Init ();
	}

	void Init(){
		// ブロックヒエラルキー上に直接置くと親が移動した際に幅を認識してしまうからこの時に置いておく
		box_list [0].transform.parent = block_list [5].transform;
		box_list [1].transform.parent = block_list [6].transform;
		box_list [2].transform.parent = block_list [9].transform;
		box_list [3].transform.parent = block_list [10].transform;

		// Slots are recorded only after parenting, so onBoxPlaceNumber starts as 5, 6, 9 and 10 in
		// box_list order.
		box_list.ForEach (t => {
			int blockPlaceNumber = ReturnBoxParentNo(t.transform);
			onBoxPlaceNumber.Add(blockPlaceNumber);
		});

		box_list.ForEach (t => {
			t.GetComponent<TweenPosition> ().SetOnFinished (AnswerChecer);
		});
	}
}
