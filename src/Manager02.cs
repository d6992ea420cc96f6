/*
 * Runs stage two's puzzle chain: Gimmic routes each tapped 3D object by its name to a handler that
 * hides scene objects, adds or spends inventory items by string key and shows an item or text
 * view. The key opens the shelf lock, the coded box yields the blade, and setting the blade turns
 * on the mixer. Garlic and tomato fill the mixer, the switch turns them into juice, and spending
 * the pin on the juice marks the stage cleared. The back button drives the deferred steps: it
 * starts StageClear once clear_flg is set and reopens the shelf view while item_pickup is 1.
 */
using UnityEngine;
using System.Collections;

public class Manager02 : GameManager {
	public GameObject st02_key;
	public GameObject[] st02_tomato;
	public GameObject st02_box;
	public GameObject st02_garlic;
	public GameObject st02_pin;
	public GameObject st02_blade;

	public GameObject st02_lock;
	public GameObject[] st02_box_open;

	public GameObject st02_set_blade;
	public GameObject st02_mixer;
	public GameObject st02_switch;
	public GameObject[] st02_set_ingredients;
	public GameObject st02_mix;
	public GameObject[] st02_juice;

	public GameObject st02_input_obj;
	public St02_Input st02_input;
	public GameObject[] st02_input_btns;

	/// <summary>
	/// 0 until the box or garlic is taken, 1 while other shelf items remain so the next back press
	/// reopens the shelf view, 2 once box, garlic and pin are all gone or that reopen has happened.
	/// </summary>
	private int item_pickup;

	protected override IEnumerator Start () {
		yield return StartCoroutine (base.Start ());

		// The top banner is requested on every terminal except the one stored as ios_tablet.
		if(PlayerPrefs.GetString("use_terminal","") != "ios_tablet"){
			AdExtension.Singleton<AdManager>.Instance.BannerShow(new string[]{"上段バナー"});
		}

		//上段最初
		UpscreenShow ("TextUp", "upscreen");
		TextShow ("Intro", 0);
	}

	protected override void StageUpdate(){
	}

	
	//Gimmickを事前処理するGimmickCheck（Objectを叩いた際のアクション）
	protected override void Gimmic(Transform obj3d = null, Transform obj2d = null){
		base.Gimmic (obj3d, obj2d);
		string get3d = "";
		string get2d = "";

		//3D画面処理
		if (obj3d != null) {
			get3d = obj3d.name;

			switch(get3d){
			case "St02_Key":
				GetKey();
				break;

			case "St02_Tomato":
				GetTomato();
				break;

			case "St02_Lock":
				UseKey();
				break;

			case "St02_Box":
				GetBox();
				break;

			case "St02_Garlic":
				GetGarlic();
				break;

			case "St02_Pin":
				GetPin();
				break;

			case "St02_Blade":
				GetBlade();
				break;

			case "St02_Input":
				TextClose();
				break;

			case "St02_Set_Blade":
				UseBlade();
				break;

			case "St02_Mixer":
				// Both are tried on one tap and each acts only if its item is held, so a single
				// tap can place both ingredients.
				UseTomato();
				UseGarlic();
				break;

			case "St02_Switch":
				StartCoroutine(MixIngredients());
				break;

			case "St02_Juice":
				UsePin();
				break;

			case "St02_Box_Open":
				St02_Box_Open(false);
				break;

			case "St02_Box_Close":
				TextClose();
				St02_Box_Open(true);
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
		// text_gimmic is the cue string attached to the current text; each case plays or stops the
		// matching audio.
		switch(ui.text.text_gimmic){
		case "change_screen":
			UpscreenChange("TextUp");
			break;

		case "drink":
			AudioController.Play("st_drink_01");
			break;

		case "ping":
			AudioController.Play("st_ping_01");
			break;

		case "bell":
			AudioController.PlayMusic ("bgm_stage");
			AudioController.Play("bgm_rain");
			AudioController.Play("st_bell_02");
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
			// ClearEvent only sets clear_flg, so the stage-clear sequence starts on the back press
			// that dismisses the clear text.
			StartCoroutine(StageClear ());
		}

		// Closes an open box view without the open sound when backing out.
		if(st02_box_open[0].activeSelf){
			St02_Box_Open(false,false);
		}

		// Setting 2 first makes the shelf reopen once per box or garlic pickup, until GetBox or
		// GetGarlic sets 1 again.
		if(item_pickup == 1){
			item_pickup = 2;
			UpscreenShow ("Sc01_Shelf_01", "upscreen");
			Sc01_Shelf_Open_01(true,false);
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

	public void GetKey(){
		st02_key.SetActive (false);
		ItemGet ("item_key_01",true);
		UpscreenClose ();
		UpscreenShow ("item_key_01", "item");
		TextShow ("Item", 0);
	}

	public void GetTomato(){
		st02_tomato [0].SetActive (false);
		st02_tomato [1].SetActive (false);
		ItemGet ("item_tomato_01",true);
		UpscreenClose ();
		UpscreenShow ("item_tomato_01", "item");
		TextShow ("Item", 8);
	}

	public void GetBox(){
		item_pickup = 1;
		st02_box.SetActive (false);
		ItemGet ("item_box_01",true);
		UpscreenClose ();
		UpscreenShow ("item_box_01", "item");
		TextShow ("Item", 2);
		// With box, garlic and pin all inactive nothing is left on the shelf, so the reopen in
		// BackBtnAction is skipped.
		if(!st02_box.activeSelf && !st02_garlic.activeSelf && !st02_pin.activeSelf){
			item_pickup = 2;
		}
	}

	public void GetGarlic(){
		item_pickup = 1;
		st02_garlic.SetActive (false);
		// The pin cannot be tapped until the garlic has been taken.
		st02_pin.GetComponent<Collider> ().enabled = true;
		ItemGet ("item_garlic_01",true);
		UpscreenClose ();
		UpscreenShow ("item_garlic_01", "item");
		TextShow ("Item", 4);
		if(!st02_box.activeSelf && !st02_garlic.activeSelf && !st02_pin.activeSelf){
			item_pickup = 2;
		}
	}

	public void GetPin(){
		st02_pin.SetActive (false);
		ItemGet ("item_pin_01",true);
		UpscreenClose ();
		UpscreenShow ("item_pin_01", "item");
		TextShow ("Item", 6);
		if(!st02_box.activeSelf && !st02_garlic.activeSelf && !st02_pin.activeSelf){
			item_pickup = 2;
		}
	}

	public void GetBlade(){
		st02_blade.SetActive (false);
		// The blade comes out of the unlocked box, so the box item is spent here.
		ItemUse ("item_box_01");
		ItemGet ("item_blade_01",true);
		UpscreenClose ();
		UpscreenShow ("item_blade_01", "item");
		TextShow ("Item", 10);
	}

	public void UseKey(){
		if (item.item_state.Contains ("item_key_01")) {
			ItemUse ("item_key_01");
			StartCoroutine(OpenLockShelf ());
		} else {
			TextShow ("Common_01", 0);
		}
	}

	public void UseBlade(){
		if (item.item_state.Contains ("item_blade_01")) {
			AudioController.Play("st_set_01");
			ItemUse ("item_blade_01");
			// The visible blade sprite marks it as set; MixIngredients reads this renderer's
			// enabled flag to pick its hint, and turning off the collider stops a second
			// placement.
			st02_set_blade.GetComponent<SpriteRenderer>().enabled = true;
			st02_set_blade.GetComponent<Collider> ().enabled = false;
			st02_mixer.SetActive(true);
			TextShow("Stage",2);
		} else {
			TextShow ("Stage", 0);
		}
	}

	public void UseGarlic(){
		if (item.item_state.Contains ("item_garlic_01")) {
			TextClose();
			ItemUse ("item_garlic_01");
			St02_SetMixier(0);
		}
	}

	public void UseTomato(){
		if (item.item_state.Contains ("item_tomato_01")) {
			TextClose();
			ItemUse ("item_tomato_01");
			St02_SetMixier(1);
		}
	}

	public void UsePin(){
		if (item.item_state.Contains ("item_pin_01")) {
			ItemUse("item_pin_01");
			// Spending the pin on the juice is the clear condition.
			ClearEvent();
		} else {
			TextShow("Stage",6);
		}
	}

	public void InputAction(int num){
		StartCoroutine (PushBtn (num));
	}

	public void InputClear(){
		StartCoroutine (OpenLockBox ());
	}

	public void InputFaild(){		
	}

	void ClearEvent(){
		ui.tool.top.obj.SetActive (false);
		AdsBanner(true);
		ads_limiter = true;
		TextShow ("Clear", 0);
		clear_flg = true;
	}

	/// <summary>
	/// Shows index 0 of st02_box_open when open is true and index 1 otherwise; sound is false only
	/// when called from BackBtnAction.
	/// </summary>
	public void St02_Box_Open(bool open,bool sound = true){
		if (sound) {
			AudioController.Play ("st_open_01");
		}
		st02_box_open [0].SetActive (open);
		st02_box_open [1].SetActive (!open);
	}

	/// <summary>
	/// num 0 is garlic and 1 is tomato; once both slots are active the mixer collider is turned off
	/// so no more taps reach it.
	/// </summary>
	public void St02_SetMixier(int num){
		st02_set_ingredients [num].SetActive (true);
		if (st02_set_ingredients [0].activeSelf && st02_set_ingredients [1].activeSelf) {
			st02_mixer.GetComponent<Collider>().enabled = false;
		}
	}




	IEnumerator OpenLockShelf(){
		EventMode(true);
		AudioController.Play("st_unlock_01");
		yield return new WaitForSeconds (1.0f);
		EventMode(false);
		UpscreenClose();
		UpscreenShow ("Sc01_Shelf_01", "upscreen");
		TextShow ("Common_01", 2);
		st02_lock.SetActive(false);
		// The shelf becomes tappable only after the lock is removed.
		up_screen.sc01_shelf_01_open[1].GetComponent<Collider>().enabled = true;
	}

	IEnumerator OpenLockBox(){
		EventMode(true);
		AudioController.Play("st_unlock_01");
		yield return new WaitForSeconds (1.0f);
		EventMode(false);
		UpscreenClose();
		UpscreenShow ("item_box_01", "upscreen");
		TextShow ("Common_01", 2);
		st02_input_obj.SetActive(false);
		// After the code is solved the input panel is hidden and the box view at index 1 gets its
		// collider.
		st02_box_open[1].GetComponent<Collider>().enabled = true;
	}

	/// <summary>
	/// Blocks every input button for 0.1 s and greys the pressed one as feedback, then restores
	/// them and forwards num to st02_input, where 100 checks the code, 101 resets it and other
	/// values step that dial.
	/// </summary>
	IEnumerator PushBtn(int num){
		AudioController.Play("st_switch_01");
		for(int i = 0;i < st02_input_btns.Length;i++){
			st02_input_btns [i].GetComponent<Collider> ().enabled = false;
		}
		st02_input_btns [num].GetComponent<SpriteRenderer> ().color = Color.gray;
		yield return new WaitForSeconds (0.1f);
		for(int i = 0;i < st02_input_btns.Length;i++){
			st02_input_btns [i].GetComponent<Collider> ().enabled = true;
		}
		st02_input_btns [num].GetComponent<SpriteRenderer> ().color = Color.white;
		st02_input.ToggleInput (num);
	}

	IEnumerator MixIngredients(){
		// Three outcomes: both ingredients set runs the two-second mix that fades them and shows
		// the juice; otherwise a set blade gives the Stage 4 hint and a missing blade the Stage 0
		// hint.
		if (st02_set_ingredients [0].activeSelf && st02_set_ingredients [1].activeSelf) {
			EventMode (true);
			AudioController.Play ("st_mixier_01");
			st02_switch.SetActive (false);
			st02_set_ingredients [0].GetComponent<TweenAlpha> ().PlayForward ();
			st02_set_ingredients [1].GetComponent<TweenAlpha> ().PlayForward ();
			st02_mix.GetComponent<TweenAlpha> ().PlayForward ();
			yield return new WaitForSeconds (2.0f);
			st02_mix.SetActive (false);
			st02_juice [0].SetActive (true);
			st02_juice [1].SetActive (true);
			EventMode (false);
			TextShow ("Stage", 6);
		} else if (st02_set_blade.GetComponent<SpriteRenderer>().enabled) {
			TextShow ("Stage",4);
			yield return null;
		} else {
			TextShow ("Stage", 0);
			yield return null;
		}
	}
}
