/*
 * Runs stage three: Gimmic maps tapped 3D objects by name to handlers, while StageUpdate polls
 * device tilt through st03_flip whenever the shoes item view is shown. Collecting the wetsuit,
 * shoes, glove and goggle raises get_item to 4. The back button then steps clear_event_flg through
 * its values, playing ClearEvent and ClearEvent2 on successive presses before clear_flg lets
 * StageClear start. FlipShoes plays the key-fall tweens and hands over the key that opens the door
 * lock, and InputClear opens the shoe box.
 */
using UnityEngine;
using System.Collections;

public class Manager03 : GameManager {
	public GameObject st03_newspaper;
	public GameObject[] st03_wetsuit;
	public GameObject st03_shoes;
	public GameObject[] st03_glove;
	public GameObject st03_goggle;

	public TweenAlpha[] st03_key_fall;

	public GameObject st03_input_obj;

	public St03_Flip st03_flip;

	/// <summary>
	/// Counts the four wearable pickups; only the value 4 matters, checked in BackBtnAction.
	/// </summary>
	int get_item;

	// Use this for initialization
	protected override IEnumerator Start () {
		yield return StartCoroutine (base.Start ());

		if(PlayerPrefs.GetString("use_terminal","") != "ios_tablet"){
			AdExtension.Singleton<AdManager>.Instance.BannerShow(new string[]{"上段バナー"});
		}

		//上段最初
		UpscreenShow ("TextUp", "upscreen");
		TextShow ("Intro", 0);
	}
	
	protected override void StageUpdate(){
		// Tilt is read only while the shoes item is on the upper screen and the flip is not yet
		// solved.
		if(!st03_flip.flip_clear && up_screen.now_up == "item_shoes_01"){
			st03_flip.FlipCheck();
		}
	}
	
	//Gimmickを事前処理するGimmickCheck（Objectを叩いた際のアクション）
	protected override void Gimmic(Transform obj3d = null, Transform obj2d = null){
		string get3d = "";
		string get2d = "";

		base.Gimmic (obj3d, obj2d);

		//3D画面処理
		if (obj3d != null) {
			get3d = obj3d.name;

			switch(get3d){
			case "St03_NewsPaper":
				GetNewsPaper();
				break;

			case "St03_WetSuit":
				GetWetSuit();
				break;

			case "St03_Shoes":
				GetShoes();
				break;

			case "St03_KeyLock":
				UseKey();
				break;

			case "St03_Glove":
				GetGlove();
				break;

			case "St03_Goggle":
				UseGlove();
				break;

			case "St03_Input":
				TextShow("Common_01",0);
				break;

			default:
				break;
			}
		}

		//2D画面処理
		if (obj2d != null) {
			get2d = obj2d.name;
			switch(get2d){
			default:
				break;
			}
		}
	}

	public override void TapBtnAction(){
		base.TapBtnAction ();
		switch(ui.text.text_gimmic){
		case "shower":
			AudioController.Play("st_shower_01");
			break;

		case "bgm_stop":
			AudioController.StopMusic();
			AudioController.Stop("bgm_rain");
			break;

		default:
			break;
		}
	}

	public override void BackBtnAction(){
		base.BackBtnAction ();

		if (!intro_flg) {
			intro_flg = true;
			screen.move_town.SetActive(true);
		}

		if (clear_flg) {
			StartCoroutine(StageClear ());
		}

		// One step per back press: flag 0 with all four items shows the Clear 0 text and sets 1; 1
		// becomes 2 and plays ClearEvent, which ends at 3; 3 becomes 4 and plays ClearEvent2,
		// which sets clear_flg so the next press starts StageClear. Moving to 2 and 4 before each
		// coroutine starts keeps further presses from starting it again.
		if(get_item == 4 && clear_event_flg == 0){
			ItemAllGet();
		}else if(clear_event_flg == 1){
			clear_event_flg = 2;
			StartCoroutine(ClearEvent());
		}else if(clear_event_flg == 3){
			clear_event_flg = 4;
			StartCoroutine(ClearEvent2());
		}
	}

	public override void LocationEvent(int screen_num){
		base.LocationEvent (screen_num);
		switch (screen_num) {
		case 0:
			break;
		
		case 1:
			break;
		
		}
	}

	public void GetNewsPaper(){
		st03_newspaper.SetActive (false);
		ItemGet ("item_newspaper_01",true);
		UpscreenClose ();
		UpscreenShow ("item_newspaper_01", "item");
		TextShow ("Item", 8);
	}

	public void GetWetSuit(){
		st03_wetsuit [0].SetActive (false);
		st03_wetsuit [1].SetActive (false);
		get_item++;
		ItemGet ("item_wetsuit_01",true);
		UpscreenClose ();
		UpscreenShow ("item_wetsuit_01", "item");
		TextShow ("Item", 0);
	}

	public void GetShoes(){
		st03_shoes.SetActive (false);
		get_item++;
		ItemGet ("item_shoes_01",true);
		UpscreenClose ();
		UpscreenShow ("item_shoes_01", "item");
		TextShow ("Item", 2);
	}

	public void GetKey(){
		ItemGet ("item_key_02",true);
		UpscreenClose ();
		UpscreenShow ("item_key_02", "item");
		TextShow ("Item", 4);
	}

	public void GetGlove(){
		st03_glove[0].SetActive (false);
		st03_glove[1].SetActive (false);
		get_item++;
		ItemGet ("item_glove_02",true);
		UpscreenClose ();
		UpscreenShow ("item_glove_02", "item");
		TextShow ("Item", 6);
	}

	public void GetGoggle(){
		st03_goggle.SetActive (false);
		get_item++;
		ItemGet ("item_goggle_01",true);
		UpscreenClose ();
		UpscreenShow ("item_goggle_01", "item");
		TextShow ("Item", 10);
	}

	public void UseKey(){
		if(item.item_state.Contains("item_key_02")){
			ItemUse ("item_key_02");
			StartCoroutine(OpenLockDoor());
		}else{
			// Without the key the tap only plays the locked sound and the hint.
			AudioController.Play("st_lock_01");
			TextShow("Common_01",0);
		}
	}

	public void UseGlove(){
		if (item.item_state.Contains ("item_glove_02")) {
			// The goggle can be taken only while the glove is held, and the glove is not spent.
			GetGoggle();
		} else {
			TextShow ("Stage", 2);
		}
	}

	public void InputAction(){
		
	}

	public void InputClear(){
		StartCoroutine (OpenLockShoeBox ());
	}

	public void InputFaild(){
		
	}
		
	IEnumerator ClearEvent(){
		EventMode(true);
		AdsBanner(true);
		ads_limiter = true;
		// The first fade finishes before the move to location 2 and the equip sound; the second
		// runs after a two-second wait.
		yield return StartCoroutine(ui.fade.FadeIn(1.0f,0.0f,1.0f));
		LocationMove("2");
		AudioController.Play("st_equip_01",1.0f,0,0);
		yield return new WaitForSeconds (2.0f);
		yield return StartCoroutine(ui.fade.FadeOut(1.0f,1.0f,0.0f));
		ui.tool.bottom.obj.SetActive(true);
		ScreenActive(true);
		UpscreenShow ("TextUp", "upscreen");
		TextShow("Clear",2);
		// 3 arms the next back press to play ClearEvent2.
		clear_event_flg = 3;
	}

	IEnumerator ClearEvent2(){
		EventMode(true);
		AdsBanner(true);
		ads_limiter = true;
		AudioController.Stop("st_shower_01",1.0f);
		yield return StartCoroutine(ui.fade.FadeIn(1.0f,0.0f,1.0f));
		AudioController.PlayMusic ("bgm_stage");
		AudioController.Play("bgm_rain");
		yield return new WaitForSeconds (1.0f);
		yield return StartCoroutine(ui.fade.FadeOut(1.0f,1.0f,0.0f));
		ui.tool.bottom.obj.SetActive(true);
		ScreenActive(true);
		UpscreenShow ("TextUp", "upscreen");
		TextShow("Clear",10);
		clear_flg = true;
	}

	public void FlipShoes(){
		StartCoroutine(KeyFall());
	}

	void ItemAllGet(){
		btn.top_limiter = true;
		UpscreenClose();
		UpscreenShow ("TextUp", "upscreen");
		TextShow("Clear",0);
		clear_event_flg = 1;
	}

	IEnumerator OpenLockShoeBox(){
		EventMode(true);
		AudioController.Play("st_unlock_01");
		yield return new WaitForSeconds (1.0f);
		EventMode(false);
		UpscreenClose();
		UpscreenShow ("Sc00_ShoeBox", "upscreen");
		TextShow ("Common_01", 2);
		st03_input_obj.SetActive(false);
		up_screen.sc00_shoebox_open[1].GetComponent<Collider>().enabled = true;
	}

	/// <summary>
	/// Plays tween 0 forward then back and tween 1 the same, 0.25 s apart, then waits 0.5 s: one
	/// second with event mode on before the key item is given.
	/// </summary>
	IEnumerator KeyFall(){
		EventMode (true);
		st03_key_fall [0].PlayForward ();
		yield return new WaitForSeconds (0.25f);
		st03_key_fall [0].PlayReverse ();
		st03_key_fall [1].PlayForward ();
		yield return new WaitForSeconds (0.25f);
		st03_key_fall [1].PlayReverse ();
		yield return new WaitForSeconds (0.5f);
		EventMode (false);
		GetKey ();
	}

	IEnumerator OpenLockDoor(){
		// bathroom_lock is set before the unlock wait, and the view then moves to location 2.
		screen.bathroom_lock = true;
		EventMode(true);
		AudioController.Play("st_unlock_01");
		yield return new WaitForSeconds (1.0f);
		EventMode(false);
		LocationMove("2");
		UpscreenClose();
		UpscreenShow ("TextUp", "upscreen");
		TextShow ("Common_01", 2);
	}
}
