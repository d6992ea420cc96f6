/*
 * Runs one escape-game stage on top of GameManager: taps on 3D objects reach Gimmic by object name
 * and branch to item pickups, item uses and scene moves, while BackBtnAction handles follow-ups
 * that are due. Progress lives in shared counters: event_flg goes from 0 to 1 on the first arrival
 * at screen 5, and from 1 to 2 when the next BackBtnAction hands over the wrapping.
 * clear_event_flg is set to 1 by picking up the water and moved to 2 when BackBtnAction starts the
 * clear sequence. Two keypad components report back through InputClear and InputFaild, keyed 1 for
 * the number pad and 2 for the fire puzzle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using AdExtension;

public class Manager08 : GameManager {

	public GameObject st08_handle;
	public GameObject st08_magnifying;
	public GameObject st08_tool;
	public GameObject st08_match;
	public GameObject st08_water;
	public GameObject sc06_carpet;
	public GameObject st08_stairs;
	public GameObject[] st08_pile;
	public TweenAlpha st08_water_mark;

	public GameObject st08_fire_dummys;
	public GameObject[] st08_box_open;
	public GameObject st08_set_handle;

	public GameObject st08_input_obj_01;
	public St08_Input_01 st08_input_01;
	public GameObject[] st08_input_btns;

	public St08_Input_02 st08_input_02;
	public GameObject[] st08_input_fires;

	public UI_Fade white_fade;

	/// <summary>
	/// Set once the magnifier has been used at the carpet spot; the handle branch of UseCarpetItems
	/// requires it.
	/// </summary>
	bool use_magnifying;

	int event_flg;
	/// <summary>
	/// Counts piles removed with the tool; the third removal finishes that puzzle.
	/// </summary>
	int pile_cnt;



	/// <summary>
	/// The order matters: UI, items and screens are initialised and the start location is set
	/// behind the blocker, InitStage runs a second later, and the intro text appears only after the
	/// fade-out and toolbar fade have finished.
	/// </summary>
	protected override IEnumerator Start(){

		ui.InitUI();
		item.InitItem();
		screen.InitScreen();
		up_screen.InitUpscreen();

		screen.blocker.SetActive(true);
		LocationMove(""+start_location);

		yield return new WaitForSeconds(1f);

		InitStage();

		StartCoroutine( AdsInit() );

		yield return StartCoroutine( HintTextInit(GameEngine.stage_num) );

		AudioController.PlayMusic("bgm_end");
		yield return StartCoroutine( ui.fade.FadeOut(2.0f, 1.0f, 0.0f) );
		yield return StartCoroutine( ToolbarFade("in", 0.5f) );

		// The top banner is skipped only when the stored terminal type is "ios_tablet".
		if( PlayerPrefs.GetString("use_terminal", "") != "ios_tablet"){
			AdManager.Instance.BannerShow( new string[]{ "上段バナー" } );
		}

		UpscreenShow("TextUp", "upscreen");
		TextShow("Intro", 0);

	}


	protected override void StageUpdate () {}

	protected override void Gimmic( Transform obj3d = null, Transform obj2d = null ){

		base.Gimmic (obj3d, obj2d);

		string gimmic_3d = string.Empty;
		string gimmic_2d = string.Empty;

		if(obj3d != null){
			gimmic_3d = obj3d.name;
			switch( gimmic_3d ){
				case "Up_Wrapping_01": GetSetItems(); break;
				case "St08_Magnifying": GetMagnifying(); break;
				case "St08_Handle": GetHandle(); break;
				case "St08_Tool": GetTool(); break;
				case "St08_Match": GetMatch(); break;
				case "St08_Set_Handle": UseCarpetItems(); break;
				// Both "St08_Set_Handle" and "St08_Up_Hole" can lead to OpenLockDoor, but only the
				// carpet route checks use_magnifying.
				case "St08_Up_Hole": UseHandle(); break;
				case "St08_Stairs": AudioController.Play("btn_move"); LocationMove("7"); break;
				case "St08_Pile_01": UseTool(0); break;
				case "St08_Pile_02": UseTool(1); break;
				case "St08_Pile_03": UseTool(2); break;
				case "St08_Water": GetWater(); break;
				case "Up_Box_Open": St08_Box_Open(false); break;
				case "Up_Box_Close": TextClose(); St08_Box_Open(true); break;
				case "St08_Input_01": TextClose(); break;
			}
		}

		if(obj2d != null){
			gimmic_2d = obj2d.name;
			switch( gimmic_2d ){

			}
		}
	}

	public override void TapBtnAction(){

		base.TapBtnAction();
		switch (ui.text.text_gimmic) {
			case "bgm_stop": AudioController.StopMusic(); AudioController.Stop("bgm_rain"); break;
			case "bgm_event": AudioController.PlayMusic("bgm_event"); break;
			case "go_ending": StartCoroutine( GoEnding() ); break;
		}
	}

	public override void BackBtnAction(){

		base.BackBtnAction();
		// intro_flg is set once, so the town and church moves unlock and the stage music starts a
		// single time.
		if (!intro_flg) {
			intro_flg = true;

			screen.move_town.SetActive( true );
			screen.move_church.SetActive( true );

			AudioController.StopMusic( 2.0f );
			AudioController.PlayMusic("bgm_stage");
		}

		// LocationEvent sets event_flg to 1; moving it to 2 here hands over the wrapping exactly
		// once.
		if( event_flg == 1 ){
			event_flg = 2;
			GetWrapping();
		}

		// An unsolved pad loses any partial entry on every back action, while a solved pad keeps
		// its state.
		if( !st08_input_01.clear_flg ){
			st08_input_01.TenkeyReset();
		}

		if( !st08_input_02.clear_flg ){
			st08_input_02.TenkeyReset();
			// For the fire puzzle, lit fires are hidden again and their colliders turned back on
			// so each fire can be tapped afresh.
			for (int i = 0; i < st08_input_fires.Length; i++) {
				st08_input_fires[i].GetComponent<SpriteRenderer>().enabled = false;
				st08_input_fires[i].GetComponent<Collider>().enabled = true;
			}
		}

		// GetWater sets clear_event_flg to 1, so the clear sequence starts on the first back
		// action after the water is picked up.
		if( clear_event_flg == 1 ){
			clear_event_flg = 2;
			StartCoroutine( ClearEvent() );
		}
	}

	public override void LocationEvent( int screen_num ){

		base.LocationEvent (screen_num);
		switch( screen_num ){
			case 5:

				// The bell event plays only on the first arrival at screen 5.
				if( event_flg == 0 ){
					event_flg = 1;
					StartCoroutine( Event_01() );
				}

				break;
		}
	}



	//アイテム獲得時
	public void GetWrapping(){//包み紙
		ItemGet("item_wrapping_01", true);
		UpscreenClose();
		UpscreenShow("item_wrapping_01", "item");
		TextShow("Item", 0);
	}

	/// <summary>
	/// Consumes the wrapping and gives both the second box and the photo in one step.
	/// </summary>
	public void GetSetItems(){//写真

		ItemUse("item_wrapping_01");
		ItemGet("item_box_02",true);
		ItemGet("item_photo_01", true);
		UpscreenClose();
		UpscreenShow("St08_SetItems", "item");
		TextShow("Item", 2);
	}

	public void GetMagnifying(){//虫眼鏡
		st08_magnifying.SetActive(false);
		ItemGet("item_magnifying_01", true);
		UpscreenClose();
		UpscreenShow("item_magnifying_01", "item");
		TextShow("Item", 4);
	}

	public void GetHandle(){//ハンドル
		st08_handle.SetActive(false);
		ItemGet("item_handle_01", true);
		UpscreenClose();
		UpscreenShow("item_handle_01", "item");
		TextShow("Item", 6);

	}

	public void GetTool(){//工具
		st08_tool.SetActive(false);
		ItemGet("item_tool_01", true);
		UpscreenClose();
		UpscreenShow("item_tool_01", "item");
		TextShow("Item", 8);
	}

	public void GetMatch(){//マッチ
		st08_match.SetActive(false);
		ItemGet("item_match_01", true);
		UpscreenClose();
		UpscreenShow("item_match_01", "item");
		TextShow("Item", 10);
	}

	public void GetWater(){//水の容器
		st08_water.SetActive(false);
		ItemGet("item_water_01", true);
		UpscreenClose();
		UpscreenShow("item_water_01", "item");
		TextShow("Item", 12);
		// Picking up the water arms the clear sequence, which then runs from BackBtnAction.
		clear_event_flg = 1;
	}

	public void UseCarpetItems(){

		// The checks run in order: holding the magnifier shows the hole and sets use_magnifying.
		// The handle branch is reached only when the magnifier is not held and use_magnifying is
		// already set. Any other case shows a generic message.
		if( item.item_state.Contains("item_magnifying_01") ){

			use_magnifying = true;
			UpscreenShow("St08_Hole", "upscreen");
			TextShow("Stage", 0);

		}else if( item.item_state.Contains("item_handle_01") && use_magnifying ){

			AudioController.Play("st_open_01");
			ItemUse( "item_handle_01" );
			StartCoroutine( OpenLockDoor() );

		}else{
			TextShow("Common_02", 12);
		}
	}

	public void UseHandle(){

		if( item.item_state.Contains("item_handle_01") ){

			AudioController.Play("st_open_01");
			ItemUse( "item_handle_01" );
			StartCoroutine( OpenLockDoor() );

		}
	}

	public void UseTool(int num){

		if( item.item_state.Contains("item_tool_01") ){

			AudioController.Play("st_unlock_02");
			// A deactivated pile can no longer be hit, so each pile raises pile_cnt once; on the
			// third, the tool is used up and the collider on up_screen.sc07_coffin_open[1] is
			// turned on.
			st08_pile[num].SetActive(false);
			pile_cnt++;

			if( pile_cnt == 3 ){
				ItemUse("item_tool_01");
				up_screen.sc07_coffin_open[1].GetComponent<Collider>().enabled = true;
				TextShow("Stage", 6);
			}

		}else{
			TextShow("Stage", 4);
		}
	}

	/// <summary>
	/// Presses on the first pad go through PushBtn so the button animates before the value reaches
	/// St08_Input_01.
	/// </summary>
	public void InputAction( int num ){
		StartCoroutine( PushBtn(num) );
	}

	public void InputAction2( int num ){
		PushFire(num);
	}

	/// <summary>
	/// num is 1 for the number pad and 2 for the fire puzzle; any other value does nothing.
	/// </summary>
	public void InputClear( int num ){
		if (num == 1) {
			StartCoroutine( OpenLockBox() );
		}else if (num == 2) {
			StartCoroutine( ShowWaterBottle() );
		}
	}

	public void InputFaild( int num ){

		if (num == 1) {
			TextShow("Common_01", 4);
		}else if (num == 2) {
			FireFaild();
		}
	}

	/// <summary>
	/// Locks input with EventMode, sets the ad state and switches the music, then after two seconds
	/// restores the bottom toolbar and shows the clear text.
	/// </summary>
	IEnumerator ClearEvent(){

		EventMode( true );
		AdsBanner(true);
		ads_limiter = true;

		AudioController.StopMusic( 2.0f );
		AudioController.PlayMusic("bgm_end");

		yield return new WaitForSeconds( 2.0f );

		ui.tool.bottom.obj.SetActive(true);
		ScreenActive( true );
		UpscreenClose();
		UpscreenShow("TextUp", "upscreen");
		TextShow("Clear", 0);
	}

	/// <summary>
	/// The two objects show opposite states: open=true activates index 0 and hides index 1, and
	/// false does the reverse.
	/// </summary>
	public void St08_Box_Open( bool open, bool sound=true){

		if( sound ){ AudioController.Play("st_open_03"); }

		st08_box_open[0].SetActive( open );
		st08_box_open[1].SetActive( !open );
	}



	IEnumerator Event_01(){

		EventMode( true );
		AudioController.Play("st_bell_01");
		yield return new WaitForSeconds(1.0f);
		EventMode( false );
		UpscreenClose();
		UpscreenShow("TextUp", "upscreen");
		TextShow("Event_01", 0);
	}

	IEnumerator OpenLockBox(){

		EventMode( true );
		AudioController.Play("st_unlock_02");
		yield return new WaitForSeconds(1.0f);
		EventMode( false );
		UpscreenClose();
		UpscreenShow("item_box_02", "upscreen");
		TextShow("Common_01", 2);

		// The pad is hidden and the collider on st08_box_open[1] is turned on, so the box becomes
		// tappable only after the code is solved.
		st08_input_obj_01.SetActive( false );
		st08_box_open[1].GetComponent<Collider>().enabled = true;
	}

	IEnumerator OpenLockDoor(){

		UpscreenClose();
		UpscreenShow("Sc06_Carpet", "upscreen");
		EventMode( true );
		sc06_carpet.SetActive(false);
		// The placed handle becomes visible but untappable, and the stairs appear only after the
		// one-second event lock.
		st08_set_handle.GetComponent<Collider>().enabled = false;
		st08_set_handle.GetComponent<SpriteRenderer>().enabled = true;
		yield return new WaitForSeconds(1.0f);
		EventMode(false);
		st08_stairs.SetActive( true );

		UpscreenClose();
		UpscreenShow("TextUp", "upscreen");
		TextShow("Stage", 2);
	}

	/// <summary>
	/// Timeline: one second locked, then the picture screen; half a second later the shine sound
	/// and water-mark tween start, and four more seconds pass before input returns and the fire
	/// dummies and water container appear.
	/// </summary>
	IEnumerator ShowWaterBottle(){

		EventMode( true );
		yield return new WaitForSeconds(1.0f);
		UpscreenClose();
		UpscreenShow("Sc07_Picture", "upscreen");
		yield return new WaitForSeconds(0.5f);
		AudioController.Play("st_shine_01");
		st08_water_mark.PlayForward();
		yield return new WaitForSeconds( 4.0f );
		EventMode( false );
		TextShow("Stage", 12);
		st08_fire_dummys.SetActive( true );
		st08_water.SetActive( true );
	}

	IEnumerator PushBtn( int num ){

		AudioController.Play("st_switch_02");
		// All pad colliders stay off for 0.1 seconds while the pressed key is grey, so a second
		// tap cannot land before the first is recorded; the digit reaches the pad only after that
		// delay.
		for (int i = 0; i < st08_input_btns.Length; i++) {
			st08_input_btns[i].GetComponent<Collider>().enabled = false;
		}
		st08_input_btns[num].GetComponent<SpriteRenderer>().color = Color.gray;

		yield return new WaitForSeconds(0.1f);

		for (int i = 0; i < st08_input_btns.Length; i++) {
			st08_input_btns[i].GetComponent<Collider>().enabled = true;
		}
		st08_input_btns[num].GetComponent<SpriteRenderer>().color = Color.white;

		st08_input_01.TenkeyInput( num );
	}

	void PushFire( int num ){

		// Without the match, only a hint text appears. With it, the fire is lit and its collider
		// turned off so the same fire cannot be entered twice, and its index is fed to the second
		// pad.
		if( item.item_state.Contains("item_match_01") ){

			AudioController.Play("st_fire_01");
			st08_input_fires[ num ].GetComponent<SpriteRenderer>().enabled = true;
			st08_input_fires[ num ].GetComponent<Collider>().enabled = false;
			st08_input_02.TenkeyInput( num );

		}else{
			TextShow("Stage", 8);
		}
	}

	/// <summary>
	/// Unlights every fire and makes each one tappable again, the same reset that BackBtnAction
	/// applies.
	/// </summary>
	void FireFaild(){

		AudioController.Play("st_fire_02");
		for (int i = 0; i < st08_input_fires.Length; i++) {
			st08_input_fires[i].GetComponent<SpriteRenderer>().enabled = false;
			st08_input_fires[i].GetComponent<Collider>().enabled = true;
		}
		TextShow("Stage", 10);
	}



	/// <summary>
	/// Progress is sent and saved before the visuals run: a three-second white fade plays while the
	/// music fades, then input is locked and the scene moves to "Ending" behind a second fade.
	/// </summary>
	IEnumerator GoEnding(){

		StartCoroutine( clear.ServerSend() );
		clear.StageSave();

		white_fade.Init();
		ui.tool.action.obj.SetActive(false);
		AudioController.StopMusic( 3.0f );

		yield return StartCoroutine( white_fade.FadeIn(3.0f, 0.0f, 1.0f) );

		EventMode( true );
		StartCoroutine (SceneMove("Ending", ui.fade.FadeIn(3.0f, 0.0f, 1.0f)));
	}

}
