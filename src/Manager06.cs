/*
 * Runs the church stage. Taps on 3D objects, text-button gimmicks, back presses and arrivals on a
 * screen lead to item pickups, an outfit-code input and timed events. Progress is kept in small
 * int flags that later handlers read. After GetParts sets get_parts, the next back press runs
 * Event_02, which arms the portrait text. ChangeCloth sets picture_flg, so the next arrival on
 * screen 5 either starts the clear event or restores the other outfit through OldCoordinate. The
 * St06_Input_02 component holds the code entry, and its results come back through InputClear and
 * InputFaild.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Manager06 : GameManager
{
	//-------------------------------------------------
	// 03 教会
	//-------------------------------------------------
	public GameObject	st06_butterfly;
	public GameObject	st06_parts;
	public GameObject[]	st06_cloth_obj;
	public Sprite[]		st06_cloth_ui;

	public GameObject	st06_inputshow;
	public GameObject	st06_input_obj_01;
	public GameObject	st06_input_obj_02;
	public St06_Input_02 st06_input_02;
	public GameObject	st06_input_ok;

	public GameObject	st06_flash;	

    /// <summary>
    /// Set on the first arrival at screen 5 so that Event_01 plays only once.
    /// </summary>
    private bool		first_photo;
    /// <summary>
    /// Holds 0 before the pickup and 1 after GetParts until the next back press. Event_02 then sets
    /// it to 2, so that event runs once.
    /// </summary>
    private int			get_parts;
    /// <summary>
    /// Holds 1 while the outfit input is open, so a back press can close it and restore the top
    /// toolbar. InputClear sets 2, so that back press leaves the closing to ChangeCloth.
    /// </summary>
    private int			choice_cloth;
    /// <summary>
    /// Holds 1 after outfit 2 and 2 after outfit 3. On arrival at screen 5, LocationEvent turns 1
    /// into 3 and starts ClearEvent, or turns 2 into 0 and starts OldCoordinate.
    /// </summary>
    private int			picture_flg;
    /// <summary>
    /// The portrait text shows only while this is 1, which Event_02 sets. OldCoordinate moves it to
    /// 2.
    /// </summary>
    private int			watch_picture;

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
				case "St06_butterfly":
					GetButterfly();
					break;
				case "St06_Parts":
					GetParts();
					break;
				case "St06_InputShow":
					InputShow();
					break;
				case "Sc00_Portrait":
					if (watch_picture == 1){TextShow("Stage",6);}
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
			case "change_screen":
				UpscreenChange("TextUp");
				break;
			case "shutter":
				AudioController.StopMusic ();
				AudioController.Stop("bgm_rain");
				st06_flash.SetActive(true);
				AudioController.Play("st_shutter_01");
				break;
			case "bgm_event":
				AudioController.PlayMusic("bgm_event");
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

		// Runs on the first back press after the parts pickup. Event_02 moves get_parts to 2, so
		// it does not repeat.
		if (get_parts == 1){Event_02();}
		
		if (choice_cloth == 1){
			choice_cloth = 0;
			ui.tool.top.obj.SetActive(true);
			st06_input_obj_02.SetActive(false);
		}
	
		// clear_flg is set at the end of ClearEvent, so StageClear starts on a back press after
		// that event has finished.
		if (clear_flg){StartCoroutine (StageClear());}



	}

	public override void LocationEvent(int screen_num){
		base.LocationEvent (screen_num);
		switch (screen_num){
		case 5:
			if (!first_photo){
				first_photo = true;
				StartCoroutine (Event_01());
			}

			if (picture_flg == 1){
				picture_flg = 3;
				StartCoroutine (ClearEvent());
			}
			else if (picture_flg == 2){
				picture_flg = 0;
				StartCoroutine (OldCoordinate());
			}
			break;
		default:
			break;
		}

	}

	//蝶を手に入れた
	public void GetButterfly(){
		st06_butterfly.SetActive(false);
		ItemGet("item_butterfly_01");						//アイテムを入手
		UpscreenClose();
		UpscreenShow("item_butterfly_01","item");
		TextShow("Item");
	}

	//パーツを手に入れた
	public void GetParts(){
		get_parts = 1;
		st06_parts.SetActive(false);
		ItemGet("item_parts_01");						//アイテムを入手
		UpscreenClose();
		UpscreenShow("item_parts_01","item");
		TextShow("Item",2);
	}

	public void InputAction(){
		StartCoroutine (PushOpenBtn ());

	}

	//チェックアンサーからの指令
	public void InputClear(int num){
		// Codes 2 and 3 both change the outfit. Setting choice_cloth to 2 keeps BackBtnAction from
		// closing the input, which ChangeCloth closes itself after its pause.
		if (num == 1) {
			StartCoroutine (OpenLockToolbox());
		} else if (num == 2){
			choice_cloth = 2;
			StartCoroutine (ChangeCloth(num));
		} else if (num == 3){
			choice_cloth = 2;
			StartCoroutine (ChangeCloth(num));
		}
	}

	public void InputFaild(){
		TextShow("Stage",2);
	}

	//クリアイベント
	IEnumerator ClearEvent(){
		EventMode(true);
		AdsBanner(true);
		ads_limiter = true;
		yield return new WaitForSeconds(1);
		ui.tool.bottom.obj.SetActive(true);
		ScreenActive(true);
		UpscreenClose();
		UpscreenShow("TextUp","upscreen");
		TextShow("Clear");
		clear_flg = true;
	}

	public void InputShow(){
		//服の色を解除
		ui.chara.setting[3].sprite = st06_cloth_ui[2];
		ui.chara.setting[8].sprite = st06_cloth_ui[3];
		choice_cloth = 1;
		ui.tool.top.obj.SetActive(!enabled);
		st06_input_obj_02.SetActive(true);
		TextShow("Stage",0);
	}

	//写真を見たら
	IEnumerator Event_01(){
		EventMode(true);
		AudioController.Play("st_bell_01");
		yield return new WaitForSeconds(1);
		EventMode(false);
		UpscreenClose();
		UpscreenShow("TextUp","upscreen");
		TextShow("Event_01");
	}

	//パーツを入手したら
	void Event_02(){
		get_parts = 2;
		watch_picture = 1;
		st06_parts.SetActive(false);
		st06_inputshow.SetActive(true);
		UpscreenClose();
		UpscreenShow("item_parts_01","upscreen");
		TextShow("Event_02");
	}

	IEnumerator OpenLockToolbox(){
		EventMode(true);
		AudioController.Play("st_unlock_02");
		yield return new WaitForSeconds(1);
		EventMode(false);
		UpscreenClose();
		UpscreenShow("Sc05_Toolbox","upscreen");
		TextShow("Common_01",2);
		st06_input_obj_01.SetActive(false);
		up_screen.sc05_toolbox_open[1].GetComponent<Collider>().enabled = true;
	}

	IEnumerator PushOpenBtn(){
		AudioController.Play("btn_tap");
		// The collider is turned off and the button greyed for 0.1 s, which blocks repeated taps
		// before the code is checked.
		st06_input_ok.GetComponent<Collider>().enabled = false;
		st06_input_ok.GetComponent<SpriteRenderer>().color = Color.gray;
		yield return new WaitForSeconds(0.1f);
		st06_input_ok.GetComponent<Collider>().enabled = true;
		st06_input_ok.GetComponent<SpriteRenderer>().color = Color.white;
		st06_input_02.ToggleCheck();
	}

	IEnumerator ChangeCloth(int num){
		if (num == 2){
			// Outfit 2 hides cloth objects 0 and 1 and puts sprite 0 in slots 3 and 8. Outfit 3
			// hides objects 2 and 3 and uses sprite 1.
			picture_flg = 1;
			st06_cloth_obj[0].SetActive(false);
			st06_cloth_obj[1].SetActive(false);
			ui.chara.setting[3].sprite = st06_cloth_ui[0];
			ui.chara.setting[8].sprite = st06_cloth_ui[0];
		}
		if (num == 3){
			picture_flg = 2;
			st06_cloth_obj[2].SetActive(false);
			st06_cloth_obj[3].SetActive(false);
			ui.chara.setting[3].sprite = st06_cloth_ui[1];
			ui.chara.setting[8].sprite = st06_cloth_ui[1];
		}
		// EventMode is held for two seconds while the equip sound plays. Then the input and its
		// trigger object are hidden.
		EventMode(true);
		AudioController.Play("st_equip_01");
		yield return new WaitForSeconds(2);
		EventMode(false);
		TextShow("Stage",4);
		ui.tool.top.obj.SetActive(true);
		st06_input_obj_02.SetActive(false);
		st06_inputshow.SetActive(false);

	}
	IEnumerator OldCoordinate(){
		EventMode(true);
		yield return new WaitForSeconds(1);
		EventMode(false);
		UpscreenClose();
		UpscreenShow("TextUp","upscreen");
		TextShow("Event_03");
		// Returns to the state before outfit 3. The input digits are reset, the trigger and cloth
		// objects 2 and 3 reappear, and watch_picture 2 stops the portrait text.
		watch_picture = 2;	
		st06_input_02.TenkeyReset();
		st06_inputshow.SetActive(true);
		st06_cloth_obj[2].SetActive(true);
		st06_cloth_obj[3].SetActive(true);
	}
}
