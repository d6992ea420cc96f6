using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Base of every scene manager: taps, the text box, close-up views, items, locations, fades and
/// the stage clear. Stages add their own gimmicks by overriding Gimmic, TapBtnAction,
/// BackBtnAction and LocationEvent.
/// </summary>
public abstract class GameManager : MonoBehaviour {
	public int start_location;

	public UIParts ui = new UIParts();
	public ItemParts item = new ItemParts();
	public ScreenParts screen = new ScreenParts();
	public UpscreenParts up_screen = new UpscreenParts();
	public ButtonParts btn = new ButtonParts();
	public ClearParts clear = new ClearParts();

	protected bool intro_flg;
	protected bool clear_flg;
	protected int clear_event_flg;
	protected bool ads_limiter;
	protected bool item_text_hide;

	/// <summary>
	/// While on, taps on the scene and the puzzle buttons are dropped; the back button and the
	/// text box still act.
	/// </summary>
	public bool event_mode { get; private set; }

	// --------------------
	//   MonoBehaviour
	// --------------------
	/// <summary>
	/// The common stage start: parts, blocker, the first location, hints, music, the fade-out and
	/// the tool bars.
	/// </summary>
	protected virtual IEnumerator Start(){
		ui.InitUI();
		item.InitItem();
		screen.InitScreen();
		up_screen.InitUpscreen();
		screen.blocker.SetActive(true);

		LocationMove("" + start_location);
		yield return new WaitForSeconds(1f);

		InitStage();
		StartCoroutine(AdsInit());
		yield return StartCoroutine(HintTextInit(GameEngine.stage_num));

		AudioController.Play("bgm_rain");
		AudioController.PlayMusic("bgm_stage");
		yield return StartCoroutine(ui.fade.FadeOut(2f, 1f, 0f));
		yield return StartCoroutine(ToolbarFade("in", 0.5f));
	}

	/// <summary>
	/// A tap on the scene goes to Gimmic unless input is locked; StageUpdate runs every frame.
	/// </summary>
	void Update(){
		if(Input.GetMouseButtonDown(0) && !event_mode){
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			Transform obj3d = Physics.Raycast(ray, out hit) && Reachable(hit.transform) ? hit.transform : null;
			Transform obj2d = Physics2D.GetRayIntersection(ray).transform;
			if(obj2d != null && !Reachable(obj2d)){ obj2d = null; }
			if(obj3d != null || obj2d != null){
				Gimmic(obj3d, obj2d);
			}
		}
		StageUpdate();
	}

	/// <summary>
	/// Whether a tap can reach obj: not behind a blocker, and on the top close-up view, or with
	/// no view shown, outside every view.
	/// </summary>
	public bool Reachable(Transform obj){
		if(screen.blocker.activeSelf || up_screen.blocker.activeSelf){ return false; }
		if(up_screen.shown.Count == 0){
			return !up_screen.views.Any(v => obj.IsChildOf(v.transform));
		}
		GameObject top = up_screen.View(up_screen.now_up);
		return top != null && obj.IsChildOf(top.transform);
	}

	protected abstract void StageUpdate();

	/// <summary>
	/// What every stage shares: an object named after a view opens it, and a tap on a closed or
	/// open box of the up_screen pairs opens or closes it.
	/// </summary>
	protected virtual void Gimmic(Transform obj3d = null, Transform obj2d = null){
		Transform obj = obj3d ?? obj2d;
		if(obj == null){ return; }
		if(up_screen.View(obj.name) != null){
			UpscreenShow(obj.name, "upscreen");
		}
		foreach(var pair in up_screen.Pairs){
			if(obj.gameObject == pair[1]){ PairOpen(pair, true, true); }
			else if(obj.gameObject == pair[0]){ PairOpen(pair, false, true); }
		}
	}

	/// <summary>
	/// The tap on the text box: the tag of the line tapped past goes to ui.text.text_gimmic, then
	/// the next line shows.
	/// </summary>
	public virtual void TapBtnAction(){
		AudioController.Play("btn_text");
		ui.text.Next();
	}

	/// <summary>
	/// The back button: closes the text and the top view; open boxes close silently.
	/// </summary>
	public virtual void BackBtnAction(){
		AudioController.Play("btn_close");
		TextClose();
		UpscreenPop();
		foreach(var pair in up_screen.Pairs){ PairOpen(pair, false, false); }
	}

	public virtual void LocationEvent(int screen_num){}

	// --------------------
	//   Text
	// --------------------
	public void TextShow(string key, int num = 0){
		ui.text.Show(key, num);
	}

	public void TextClose(){
		ui.text.Close();
	}

	// --------------------
	//   Views
	// --------------------
	/// <summary>
	/// Shows the view on top of those already shown. type is "upscreen" or "item"; a name with no
	/// view object still counts as shown.
	/// </summary>
	public void UpscreenShow(string name, string type){
		GameObject view = up_screen.View(name);
		if(view != null){ view.SetActive(true); }
		up_screen.shown.Add(name);
	}

	public void UpscreenClose(){
		foreach(var v in up_screen.views){ v.SetActive(false); }
		up_screen.shown.Clear();
	}

	/// <summary>
	/// Replaces the top view with name.
	/// </summary>
	public void UpscreenChange(string name){
		UpscreenPop();
		UpscreenShow(name, "upscreen");
	}

	/// <summary>
	/// Closes the top view, if any.
	/// </summary>
	void UpscreenPop(){
		if(up_screen.shown.Count == 0){ return; }
		GameObject top = up_screen.View(up_screen.now_up);
		if(top != null){ top.SetActive(false); }
		up_screen.shown.RemoveAt(up_screen.shown.Count - 1);
	}

	// --------------------
	//   Items
	// --------------------
	public void ItemGet(string name, bool flag = false){
		if(!item.item_state.Contains(name)){ item.item_state.Add(name); }
	}

	/// <summary>
	/// Uses up an item; an item that isn't held is left alone.
	/// </summary>
	public void ItemUse(string name){
		item.item_state.Remove(name);
	}

	/// <summary>
	/// The item bar's tap on a held item shows its item view again, as when it was got.
	/// </summary>
	public void ItemTap(string name){
		if(!item.item_state.Contains(name)){ return; }
		UpscreenClose();
		UpscreenShow(name, "item");
	}

	// --------------------
	//   Scene state
	// --------------------
	public void EventMode(bool on){
		event_mode = on;
	}

	/// <summary>
	/// Lifts (true) or raises (false) the blocker over the scene.
	/// </summary>
	public void ScreenActive(bool on){
		screen.blocker.SetActive(!on);
	}

	public void AdsBanner(bool on){
		if(on){ AdManager.Instance.BannerShow("下段バナー"); }else{ AdManager.Instance.BannerHide(); }
	}

	/// <summary>
	/// Shows location screen n (a move button passes its screen number as text) and runs its
	/// event.
	/// </summary>
	public void LocationMove(string num){
		int n = int.Parse(num);
		for(int i = 0; i < screen.locations.Length; i++){
			screen.locations[i].SetActive(i == n);
		}
		screen.now_location = n;
		LocationEvent(n);
	}

	/// <summary>
	/// Sets GameEngine.stage_num from the scene name: Stage03 gives 3.
	/// </summary>
	public void InitStage(){
		string digits = new string(SceneManager.GetActiveScene().name.Where(char.IsDigit).ToArray());
		GameEngine.stage_num = digits.Length == 0 ? 0 : int.Parse(digits);
	}

	public IEnumerator AdsInit(){
		yield return AdInterstitial.DataDeserialize();
		AdInterstitial.Instance.Init();
	}

	/// <summary>
	/// Loads stage num's hints: the Hint entries of its texts.
	/// </summary>
	public IEnumerator HintTextInit(int num){
		List<List<TextParameter>> hints;
		ui.text.hints = TextParts.Read("Stage" + num.ToString("00")).TryGetValue("Hint", out hints) ? hints : new List<List<TextParameter>>();
		yield return null;
	}

	/// <summary>
	/// "in" shows the top and bottom tool bars and the action bar, then lifts the blocker after t
	/// seconds.
	/// </summary>
	public IEnumerator ToolbarFade(string mode, float t){
		bool show = mode == "in";
		ui.tool.top.obj.SetActive(show);
		ui.tool.bottom.obj.SetActive(show);
		ui.tool.action.obj.SetActive(show);
		yield return new WaitForSeconds(t);
		ScreenActive(show);
	}

	/// <summary>
	/// Saves the clear, reports it to the server and returns to the stage select.
	/// </summary>
	public IEnumerator StageClear(){
		if(btn.scene_moving){ yield break; }
		clear.StageSave();
		StartCoroutine(clear.ServerSend());
		AudioController.StopMusic(2f);
		yield return StartCoroutine(SceneMove("Select", ui.fade.FadeIn(2f, 0f, 1f)));
	}

	/// <summary>
	/// Runs the fade, then loads the scene. A scene that isn't in the build leaves this one as it
	/// is.
	/// </summary>
	public IEnumerator SceneMove(string scene, IEnumerator fade){
		btn.scene_moving = true;
		yield return StartCoroutine(fade);
		SceneManager.LoadScene(scene);
		yield return null;
		btn.scene_moving = false;
	}

	// --------------------
	//   Boxes
	// --------------------
	public void Sc01_Shelf_Open_01(bool open, bool sound = true){ PairOpen(up_screen.sc01_shelf_01_open, open, sound); }
	public void Sc01_Shelf_Open_02(bool open, bool sound = true){ PairOpen(up_screen.sc01_shelf_02_open, open, sound); }
	public void Sc03_Garbage_Open(bool open, bool sound = true){ PairOpen(up_screen.sc03_garbage_open, open, sound); }

	/// <summary>
	/// Exactly one of the pair is active: [0] when open, [1] otherwise.
	/// </summary>
	void PairOpen(GameObject[] pair, bool open, bool sound){
		if(sound){ AudioController.Play("st_open_01"); }
		pair[0].SetActive(open);
		pair[1].SetActive(!open);
	}
}
