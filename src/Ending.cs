/*
 * Runs the closing scene of the game as a GameManager subclass. Start prepares the UI, items and
 * screens, moves to the start location, fades in, reveals the bottom toolbar and shows the first
 * ending text. After that, each back-button press advances ending_flg. The first press runs
 * EndingEvent, which moves to location "0" and shows a later text block. The second press runs
 * ResultShow, which reveals the result panel and its frames in timed steps. Later presses change
 * nothing in this class.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// エンディング
public class Ending : GameManager {
    /// <summary>
    /// Tracks progress through the ending: 0 before any back press, 1 once EndingEvent has started,
    /// 2 once ResultShow has started.
    /// </summary>
    private int ending_flg;

    // ヘッダパーツ
    public GameObject result_obj;

    /// <summary>
    /// ResultShow activates these four frames: the top frame 2 s after the result object, the other
    /// three 2 s after that.
    /// </summary>
    public GameObject top_frame;
    public GameObject center_frame;
    public GameObject bottom_frame;
    public GameObject description_frame;

    // --------------------
    //   MonoBehaviour
    // --------------------
    protected override IEnumerator Start() {
        // The UI, items and screens are initialised before the first LocationMove so the move has
        // them to work with.
        ui.InitUI ();
        item.InitItem ();
        screen.InitScreen ();
        up_screen.InitUpscreen ();
		screen.blocker.SetActive(true);

        // Concatenating with an empty string turns start_location into the string key that
        // LocationMove takes.
        LocationMove ("" + start_location);

        yield return new WaitForSeconds(1f);

        InitStage ();
        StartCoroutine (AdsInit ());

        ads_limiter = true;
        // This is awaited, so the toolbar and ending text below only appear once the fade has
        // finished.
        yield return StartCoroutine (ui.fade.FadeOut (2f, 1f, 0f));
        var top_fade = ui.tool.top.obj.GetComponent<TweenAlpha> ();
        var bottom_fade = ui.tool.bottom.obj.GetComponent<TweenAlpha> ();
        // Buttons stay limited for the 0.01 s that the bottom toolbar's alpha tween takes, then
        // are released again.
        btn.AllBtnLimiter (true);
        bottom_fade.gameObject.SetActive (true);
        bottom_fade.duration = 0.01f;
        bottom_fade.PlayForward ();

        yield return new WaitForSeconds (0.01f);
        btn.AllBtnLimiter (false);
        ScreenActive (true);
        UpscreenShow ("TextUp", "upscreen");
        TextShow ("Ending", 0);
    }

    protected override void StageUpdate() {

    }

    // クリックメソッド
    protected override void Gimmic(Transform obj3d=null, Transform obj2d=null) {
        base.Gimmic (obj3d, obj2d);

        if (obj3d != null) {
            switch (obj3d.name) {
            default:
                break;
            }
        }

        if (obj2d != null) {
            switch (obj2d.name) { }
        }
    }


    // ボタンメソッド
    public override void TapBtnAction() {
        base.TapBtnAction ();

        switch (ui.text.text_gimmic) {
        case "bell":
                AudioController.Play("st_bell_02");
            break;
            case "change_bgm":
                break;
        default:
            break;
        }
    }

    public override void BackBtnAction() {
        base.BackBtnAction ();

        // Each branch moves the flag on before starting its coroutine, so a repeated press cannot
        // start the same sequence twice.
        if (ending_flg == 0) {
            ending_flg = 1;
            StartCoroutine (EndingEvent ());
        } else if (ending_flg == 1) {
            ending_flg = 2;
            StartCoroutine (ResultShow ());
        }
    }

    // ロケーション内イベント
    public override void LocationEvent(int screen_num) {
        base.LocationEvent (screen_num);

        switch (screen_num) { }
    }

    public void InputAction() {
        
    }

    public void InputClear() {
        
    }

    public void InputFaild() {
        
    }

    // エンディングイベント
    private IEnumerator EndingEvent() {
        EventMode (true);
        AdsBanner (true);
        ads_limiter = true;
		// The very short fade covers the screen before LocationMove, so the switch to location "0"
		// is hidden during the 2 s wait.
		yield return StartCoroutine (ui.fade.FadeIn(0.01f,0f,1f));
        LocationMove ("0");
        yield return new WaitForSeconds (2f);

        AudioController.PlayMusic ("bgm_select");
        yield return StartCoroutine (ui.fade.FadeOut (2f, 1f, 0f));
        ads_limiter = true;

        ui.tool.bottom.obj.SetActive (true);
        ScreenActive (true);
        UpscreenShow ("TextUp", "upscreen");
        TextShow ("Ending", 14);
    }

    private IEnumerator ResultShow() {
        EventMode (true);
        // Music fades out over 2 s while the result panel appears, and the title music starts once
        // that wait ends.
        AudioController.StopMusic (2f);
        result_obj.SetActive (true);

        yield return new WaitForSeconds (2f);

        AudioController.PlayMusic ("bgm_title");
        top_frame.SetActive (true);

        yield return new WaitForSeconds (2f);

        center_frame.SetActive (true);
        bottom_frame.SetActive (true);
        description_frame.SetActive (true);
    }
}
