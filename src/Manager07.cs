/*
 * Runs the hidden-room stage. Taps on named 3D objects open and close the storage and book views,
 * pick up the flyer, memo, key, book and mask, reveal a hint and unlock the door. Two code inputs
 * report through InputClear: code 1 unlocks the storage and code 2 the book. Back presses drive
 * what follows. They close any open storage or book view without sound and hide the hint. After
 * the first key or book pickup they reopen the storage view. They also step clear_event_flg to run
 * ClearEvent and then ClearEvent2, whose clear_flg lets a later back press start StageClear.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Manager07 : GameManager
{
	//-------------------------------------------------
	// 06 隠し部屋
	//-------------------------------------------------
	public GameObject	st07_flyer;
	public GameObject	st07_memo;
	public GameObject	st07_key;
	public GameObject	st07_hint;
	public GameObject	st07_book;
	public GameObject	st07_mask;
	/// <summary>
	/// Pair switched by St07_Strage_Open: element 0 is active when open is true and element 1
	/// otherwise, so exactly one of them shows.
	/// </summary>
	public GameObject[]	st07_strage_open;
	/// <summary>
	/// Same pairing for the book view, switched by St07_Book_Open.
	/// </summary>
	public GameObject[]	st07_book_open;

	public GameObject	st07_input_obj_01;
	public GameObject	st07_input_obj_02;

	/// <summary>
	/// Holds 0 before any key or book pickup and 1 after the first one. A back press then sets 2,
	/// so the storage view is reopened only once.
	/// </summary>
	int item_pickup;

	protected override IEnumerator Start () {

		yield return StartCoroutine(base.Start ());

		//バナー表示　タブレット以外
		if (PlayerPrefs.GetString("use_terminal", "") != "ios_tablet"){
			AdManager.Instance.BannerShow(new string[]{"上段バナー"});
		}

		UpscreenShow("TextUp","upscreen");

		TextShow("Intro");
	}

	protected override void StageUpdate () {
	}

	protected override void Gimmic (Transform obj3d = null, Transform obj2d = null) {

		base.Gimmic (obj3d,obj2d);

		string target3d = string.Empty;

		//Raycastが入った時のみ
		if (obj3d != null){
			target3d = obj3d.name;
			switch (target3d) {
				case "St07_Storage_Open":
					St07_Strage_Open(false);
					break;
				case "St07_Storage_Close":
					// Closes the current text before the storage view switches.
					TextClose();
					St07_Strage_Open(true);
					break;
				case "Up_Book_Open":
					St07_Book_Open(false);
					break;					
				case "Up_Book_Close":
					St07_Book_Open(true);
					break;
				case "St07_Flyer":
					GetFlyer();
					break;
				case "St07_Memo":
					GetMemo();
					break;
				case "St07_Key":
					GetKey();
					break;
				case "St07_Book":
					GetBook();
					break;
				case "St07_HintMemo":
					UseMemo();
					break;
				case "St07_DoorLock":
					UseKey ();
					break;
				case "St07_Mask":
					GetMask();
					break;
				case "St07_Input_02":
					TextClose();
					break;
				case "St07_Storage":
					TextShow("Stage",4);
					break;
				default:
					break;
			}
		}
	}

	//新テキストはボタン毎にスクリプトにギミックを仕掛ける
	public override void TapBtnAction(){
		base.TapBtnAction();
		switch (ui.text.text_gimmic) {
			case "bgm_stop":
				AudioController.StopMusic (0.5f);
				break;
			default:
				break;
		}
	}

	//戻るボタンが押された時の処理
	public override void BackBtnAction(){
		base.BackBtnAction ();

		//スクリーン選択　タウンへ
		if (!intro_flg){
			intro_flg = true;
			screen.move_town.SetActive(true);
			screen.move_church.SetActive(true);
		}

		//クリアしてたら
		if (clear_flg){StartCoroutine (StageClear());}

		//収納箱の開閉処理
		if (st07_strage_open[0].activeSelf){
			St07_Strage_Open(false,false);
		}
		//ブックの開閉処理
		if (st07_book_open[0].activeSelf){
			St07_Book_Open(false,false);
		}

		//ヒントが表示されていたら
		if (st07_hint.GetComponent<SpriteRenderer>().enabled){
			st07_hint.GetComponent<SpriteRenderer>().enabled = false;
			st07_hint.GetComponent<Collider>().enabled = true;
        }
		// After the first key or book pickup, this back press returns to the storage view, shown
		// open and without sound.
		if (item_pickup == 1){
			item_pickup = 2;
			UpscreenShow("St07_Storage","upscreen");
			St07_Strage_Open(true,false);
		}
		// GetMask sets 1, and each back press advances one step. The mask leads to ClearEvent, the
		// next press to ClearEvent2, and a later one to StageClear through clear_flg.
		if (clear_event_flg == 1){
			clear_event_flg = 2;
			StartCoroutine (ClearEvent());
		} else if (clear_event_flg == 2){
			clear_event_flg = 3;
			StartCoroutine (ClearEvent2());
		}
		
	}

	public override void LocationEvent(int screen_num){
		base.LocationEvent (screen_num);
	}

	//チラシを手に入れた
	public void GetFlyer(){
		st07_flyer.SetActive (false);
		ItemGet("item_flyer_02");
		UpscreenClose();
		UpscreenShow("item_flyer_02","item");
		TextShow("Item");
	}

	//メモを手に入れた
	public void GetMemo(){
		st07_memo.SetActive (false);
		ItemGet("item_memo_01");
		UpscreenClose();
		UpscreenShow("item_memo_01","item");
		TextShow("Item",2);
	}

	//鍵を手に入れた
	public void GetKey(){
		// Only the first key or book pickup moves item_pickup to 1. A later pickup leaves 2
		// unchanged.
		if (item_pickup == 0){item_pickup = 1;}
		st07_key.SetActive (false);
		ItemGet("item_key_03");
		UpscreenClose();
		UpscreenShow("item_key_03","item");
		TextShow("Item",4);
	}

	//ブックを手に入れた
	public void GetBook(){
		if (item_pickup == 0){item_pickup = 1;}
		st07_book.SetActive (false);
		ItemGet("item_book_01");
		UpscreenClose();
		UpscreenShow("item_book_01","item");
		TextShow("Item",6);
	}

	//仮面を手に入れた
	public void GetMask(){
		st07_mask.SetActive (false);
		ItemGet("item_mask_01");						//アイテムを入手
		UpscreenClose();
		UpscreenShow("item_mask_01","item");
		TextShow("Item",8);
		clear_event_flg = 1;
	}

	//鍵を使う
	public void UseKey (){
		// The key is used only when item_state holds it. Otherwise a common text is shown.
		if (item.item_state.Contains("item_key_03")) {
			ItemUse("item_key_03");
			StartCoroutine (OpenLockDoor());
		} else {
			TextShow ("Common_01");
		}
	}

	//暗号メモをヒントに
	public void UseMemo(){
		if (item.item_state.Contains("item_memo_01")) {
			AudioController.Play("st_paper_01");
			// While the hint shows, its collider is off, so tapping it does nothing until
			// BackBtnAction reverses both.
			st07_hint.GetComponent<SpriteRenderer>().enabled = true;
			st07_hint.GetComponent<Collider>().enabled = false;
			TextShow ("Stage",2);
		} else {
			TextShow ("Common_02",10);
		}
	}

	public void InputAction(){
	}

	//チェックアンサーからの指令
	public void InputClear(int num){
		if (num == 1) {
			StartCoroutine (OpenLockStorage());
		} else if (num == 2){
			StartCoroutine (OpenLockBook ());
		}
	}

	public void InputFaild(){
	}

	//クリアイベント
	IEnumerator ClearEvent(){
		EventMode(true);
		AdsBanner(true);
		ads_limiter = true;
		// Fades in, moves to location "6" behind the fade, waits a second, then fades out before
		// the toolbar and screens return.
		yield return StartCoroutine(ui.fade.FadeIn(1, 0, 1));
		LocationMove ("6");
		yield return new WaitForSeconds(1);
		yield return StartCoroutine(ui.fade.FadeOut(1, 1, 0));

		ui.tool.bottom.obj.SetActive(true);
		ScreenActive(true);

		UpscreenShow("TextUp","upscreen");
		TextShow("Clear");
	}

	//クリアイベント2
	IEnumerator ClearEvent2(){
		EventMode(true);
		AdsBanner(true);
		ads_limiter = true;

		AudioController.Play("st_shine_02");
		// Waits six seconds while the sound plays. clear_flg is set only at the end, and a later
		// back press reads it.
		yield return new WaitForSeconds(6);
		ui.tool.bottom.obj.SetActive(true);
		ScreenActive(true);
		AudioController.PlayMusic ("bgm_event");
		UpscreenClose();
		UpscreenShow("TextUp","upscreen");
		TextShow("Clear",6);
		clear_flg = true;
	}

	public void St07_Strage_Open(bool open, bool sound = true){
		if (sound){AudioController.Play("st_open_01");}
		st07_strage_open[0].SetActive(open);
		st07_strage_open[1].SetActive(!open);
	}
	public void St07_Book_Open(bool open, bool sound = true){
		if (sound){AudioController.Play("st_open_01");}
		st07_book_open [0].SetActive (open);
		st07_book_open [1].SetActive (!open);
	}

	IEnumerator OpenLockStorage(){
		EventMode(true);
		AudioController.Play("st_unlock_01");
		yield return new WaitForSeconds(1);
		EventMode(false);
		St07_Strage_Open(true);
		TextShow("Common_01",2);
		st07_input_obj_01.SetActive(false);
		// Element 1 of the storage pair gets a working collider only after the code is solved.
		st07_strage_open [1].GetComponent<Collider>().enabled = true;

	}

	IEnumerator OpenLockBook(){
		EventMode(true);
		AudioController.Play("st_unlock_02");
		yield return new WaitForSeconds(1);
		EventMode(false);
		UpscreenClose();
		UpscreenShow("item_book_01","upscreen");
		TextShow("Common_01",2);
		st07_input_obj_02.SetActive(false);		
		// Element 1 of the book pair gets a working collider only after code 2 is solved.
		st07_book_open [1].GetComponent<Collider>().enabled = true;
	}

	IEnumerator OpenLockDoor(){
		// Sets screen.church_lock before the unlock pause, then moves to location "6" and shows
		// the stage text.
		screen.church_lock = true;

		EventMode(true);
		AudioController.Play ("st_unlock_01");
		yield return new WaitForSeconds(1);
		EventMode(false);
		LocationMove("6");
		UpscreenClose();
		UpscreenShow("TextUp","upscreen");
		TextShow("Stage");
	}
}
