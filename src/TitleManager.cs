/*
 * Runs the title scene: Awake prepares the UI and fades and records whether the device is a
 * tablet, and Start initialises interstitial ads before choosing a path. A stored "title_events"
 * of "servercheck" goes straight to the title; otherwise ActAdsEvent may first show the
 * NGUIActPackage page, and closing it or failing to show it leads to ShowTitle. ShowTitle stores
 * "title" in that key and enables the buttons only after every fade has finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using AdExtension;

public class TitleManager : GameManager {

	public GameObject title_base;
	public UI_Fade title_frame;
	public UI_Fade btn_frame;
	public GameObject btn_start;

	/* エスケープ用変更 */
	public NGUIActPackage actpackage;
	public AdEscapeBanner adescapebanner;

	public bool btn_limiter{ get; set; }

	//アンケート送信
	public UI_Fade btn_report;

    public UI_Fade btn_policy;

	const string POLICY_URL = "https://games.example/api/template/escape/privacypolicy.html";

	void Awake(){

		ui.InitUI();
		screen.InitScreen();

		title_frame.Init();
		btn_frame.Init();
		btn_report.Init();
        btn_policy.Init();

        CheckDevice();
	}

	protected override IEnumerator Start(){

		ui.InitUI();

		if (AdInterstitial.Instance != null)
		{
			// The deserialised data must be ready before Init is called.
			yield return AdInterstitial.DataDeserialize();
			AdInterstitial.Instance.Init();
		}

		if( PlayerPrefs.GetString("title_events", "none") == "servercheck"){

			BootEvent();

		}else{

			ActAdsEvent();
		}
	}

	protected override void StageUpdate () {}

	protected override void Gimmic( Transform obj3d = null, Transform obj2d = null ){

		string gimmic_3d = string.Empty;
		string gimmic_2d = string.Empty;

		if(obj3d != null){
			gimmic_3d = obj3d.name;
			switch( gimmic_3d ){

			}
		}

		if(obj2d != null){
			gimmic_2d = obj2d.name;
			switch( gimmic_2d ){

			}
		}
	}

	public override void TapBtnAction(){

		switch ( ui.text.text_gimmic ) {

		}
	}

	public override void BackBtnAction(){


	}

	public override void LocationEvent( int screen_num ){

		switch( screen_num ){

		}
	}

	/// <summary>
	/// Runs when the page is dismissed: restores the banner, hides the package and starts the title
	/// sequence.
	/// </summary>
	public void ActPackageClose()
	{
		AudioController.Play( "btn_close" );
		adescapebanner.Show();
		actpackage.Close();
		actpackage.gameObject.SetActive(false);
		AudioController.PlayMusic("title");
		StartCoroutine( ShowTitle() );
	}

	public void BtnStart()
	{
		if (!btn.system_limiter){

			AudioController.Play( "btn_start" );
			adescapebanner.Hide();

			// "FirstStart" defaults to "yes", so only the first start goes to the "Start" scene
			// and later ones go to "Select".
			if (PlayerPrefs.GetString("FirstStart","yes") == "yes")
			{
				/*　初回時のみstart画面へ */
				PlayerPrefs.SetString("FirstStart", "no");
				AudioController.StopMusic(1.8f);
				StartCoroutine( SceneMove( "Start", ui.fade.FadeIn(2.0f, 0.0f, 1.0f) ));
			}
			else
			{
				/*　相棒選択画面へ */
				AudioController.StopMusic(1.8f);
				StartCoroutine( SceneMove( "Select", ui.fade.FadeIn(2.0f, 0.0f, 1.0f) ));
			}
			StartCoroutine( btn.SystemButtonLimiter(0.01f) );
		}
	}

	public void BtnSelect()
	{
		if( !btn.system_limiter ){
			AudioController.Play( "btn_start" );
			adescapebanner.Hide();
			StartCoroutine( SceneMove( "Select", ui.fade.FadeIn(2.0f, 0.0f, 1.0f) ));
			StartCoroutine( btn.SystemButtonLimiter(0.01f) );
		}
	}

    public void BtnPolicy()
    {
		Application.OpenURL(POLICY_URL);
    }

	void CheckDevice()
	{
		// Always overwrites "use_terminal" with one of two values.
		if (DeviceInfo.IsTablet)
		{
			PlayerPrefs.SetString("use_terminal", "and_tablet");
		}
		else
		{
			PlayerPrefs.SetString("use_terminal", "smartphone");
		}
    }

	IEnumerator ShowTitle(){

		PlayerPrefs.SetString("title_events", "title");
		yield return new WaitForSeconds(1.0f);

		AudioController.Play("st_chaim_01");
		yield return StartCoroutine( title_frame.FadeIn(1.5f, 0.0f, 1.0f) );
		yield return StartCoroutine( btn_frame.FadeIn(1.5f, 0.0f, 1.0f) );
		AudioController.PlayMusic("bgm_title");

		// The report and policy buttons fade together, with only the policy fade awaited;
		// colliders are switched on last so nothing can be pressed mid-fade.
		StartCoroutine(btn_report.FadeIn(0.01f, 0.0f, 1.0f));
		yield return StartCoroutine(btn_policy.FadeIn(0.01f, 0.0f, 1.0f));
		btn_report.GetComponent<Collider2D>().enabled = true;
		btn_policy.GetComponent<Collider2D>().enabled = true;
		btn_start.GetComponent<Collider2D>().enabled = true;
	}

	void BootEvent(){
		actpackage.gameObject.SetActive(false);

		AudioController.PlayMusic("title");
		StartCoroutine( ShowTitle() );
	}

	/*エスケープ用ボタンイベント*/
	void ActAdsEvent()
	{
		if(AdUtility.IsAd)
		{
			adescapebanner.Init();
			// A page that isn't shown or fails to load leads to the title.
			actpackage.OnUniWebComplete = (success) => OnActPackageLoad(success, "ActAd: page not shown");
			// The callback is attached first because EnableDisplay can call it with false straight
			// away, which then shows the title.
			if (actpackage.EnableDisplay())
			{
				actpackage.LoadUniWebView();
			}
		}
		else
		{
			BootEvent();
		}

	}

	void OnActPackageLoad(bool issucces, string message)
	{
		// A successful load shows the page, and a failure goes to ShowTitle.
		if (issucces)
		{
			actpackage.Display();
		}
		else
		{
			StartCoroutine(ShowTitle());
		}
		Debug.Log(issucces);
		Debug.Log("actpackage------------>" + message);
	}
}
