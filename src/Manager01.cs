/*
 * Drives the first stage: startup audio and intro, click handling on scene objects, an item chain
 * and a button-combination lock. Start initialises the screens, loads hint text for the current
 * stage, starts rain and stage music, fades in, rings a bell during a short event lock, then shows
 * the toolbar, an optional banner and the intro text. Clicks are dispatched by object name: the
 * glove leads to the fork, which needs the glove; the fork opens the way to the knife, which also
 * needs the glove; the knife cuts the apple. The apple itself comes from AppleFall via
 * FlipTerminal. Back-button presses advance the pickup_folk and clear_event_flg flags, ending with
 * ClearEvent and then StageClear.
 */
using UnityEngine;
using System.Collections;
using AdExtension;

public class Manager01 : GameManager {
    public GameObject st01_glove;
    public GameObject st01_knife;
    public GameObject st01_up_shelf_02;
    public GameObject st01_folk;
    public GameObject st01_mark;
    /// <summary>
    /// AppleFall addresses indices 0 to 3, so this needs at least four tweens.
    /// </summary>
    public TweenAlpha[] st01_apples;
    public GameObject st01_apple_dummy;

    public GameObject st01_input_obj;
    public St01_Input st01_input;
    /// <summary>
    /// PushBtn indexes this array with the same number it later passes to St01_Input.ToggleInput.
    /// </summary>
    public  GameObject[] st01_input_btns;
    public Flip st01_flip;

    /// <summary>
    /// 0 until the fork is taken with the glove, 1 after that, and 2 once a back press has reopened
    /// the shelf view.
    /// </summary>
    private int pickup_folk = 0;

    // --------------------
    //   MonoBehaviour
    // --------------------
    protected override IEnumerator Start() {
        ui.InitUI ();
        item.InitItem ();
        screen.InitScreen ();
        up_screen.InitUpscreen ();
		screen.blocker.SetActive(true);
        
        LocationMove ("" + start_location);
        yield return new WaitForSeconds (1f);
        InitStage ();
        StartCoroutine (AdsInit ());

        // Hint text for GameEngine.stage_num is loaded before the music starts and the screen
        // fades in.
        yield return StartCoroutine (HintTextInit (GameEngine.stage_num));

        AudioController.Play ("bgm_rain");
        AudioController.PlayMusic ("bgm_stage");
        
        yield return StartCoroutine (ui.fade.FadeOut (2f, 1f, 0f));

        // Event mode is held for the 1.5 s of the opening bell.
        EventMode (true);
        AudioController.Play ("st_bell_01");
        yield return new WaitForSeconds(1.5f);
        EventMode (false);

        yield return StartCoroutine (ToolbarFade ("in", 0.01f));

        // A missing key yields "", so the top banner is shown unless the stored terminal is
        // exactly "ios_tablet".
        if (PlayerPrefs.GetString ("use_terminal", "") != "ios_tablet") {
                Singleton<AdManager>.Instance.BannerShow (new string[] { "上段バナー" });
        }

        UpscreenShow ("TextUp", "upscreen");
        TextShow ("Intro", 0);
    }

    protected override void StageUpdate() {
        // The Flip component is active only while the St01_Bottle close-up is the current up
        // screen, and it is switched off again whenever another view is up.
        if (up_screen.now_up == "St01_Bottle") {
            st01_flip.enabled = true;
        } else {
            st01_flip.enabled = false;
        }
    }

    // クリックメソッド
    protected override void Gimmic(Transform obj3d=null, Transform obj2d=null) {
        base.Gimmic (obj3d, obj2d);

        if (obj3d != null) {
            switch (obj3d.name) {
            case "St01_Glove":
                GetGlove ();
                break;
            case "St01_Shelf_01":
                TextShow ("Common_01", 0);
                break;
            case "St01_Folk":
                UseGlove_01 ();
                break;
            case "St01_Knife":
                UseGlove_02 ();
                break;
            case "Up_Apple_01":
                UseKnife ();
                break;
            // Clicking the input panel only closes the current text.
            case "St01_Input":
                TextClose ();
                break;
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
        // Stops both the music and the rain loop that Start began.
        case "bgm_stop":
            AudioController.StopMusic ();
            AudioController.Stop ("bgm_rain");
            break;
        case "bgm_event":
            AudioController.PlayMusic ("bgm_event");
            break;
        default:
            break;
        }
    }

    public override void BackBtnAction() {
        base.BackBtnAction ();

        // The first back press after the intro enables the town-move control.
        if (!intro_flg) {
            intro_flg = true;
            screen.move_town.SetActive (true);
        }

        // clear_flg is set inside ClearEvent, so the back press that follows the clear text starts
        // StageClear.
        if (clear_flg) {
            StartCoroutine (StageClear ());
        }

        // CutApple sets this to 1; moving it to 2 here runs ClearEvent exactly once.
        if (clear_event_flg == 1) {
            clear_event_flg = 2;
            StartCoroutine (ClearEvent ());
        }

        if (pickup_folk == 1) {
            pickup_folk = 2;
            Sc01_Shelf_Open_02 (true, false);
        }
    }

    // ロケーション内イベント
    public override void LocationEvent(int screen_num) {
        base.LocationEvent (screen_num);

        switch (screen_num) { }
    }

    public void GetGlove() {
        st01_glove.SetActive (false);
        // Each pickup hides or skips the scene object, adds the item, shows it in the up screen
        // and opens an "Item" text block; the knife and apple use blocks 2 and 4.
        ItemGet ("item_glove_01", true);
        UpscreenClose ();
        UpscreenShow ("item_glove_01", "item");
        TextShow ("Item");
    }

    public void GetKnife() {
        st01_knife.SetActive (false);
        ItemGet ("item_knife_01", true);
        UpscreenClose ();
        UpscreenShow ("item_knife_01", "item");
        TextShow ("Item",2);
    }

    public void GetApple() {
        ItemGet ("item_apple_01", true);
        UpscreenClose ();
        UpscreenShow ("item_apple_01", "item");
        TextShow ("Item",4);
    }

    // フォークにてクリックイベント
    public void UseGlove_01() {
        // The fork can be taken only with the glove. Without it, the default "Stage" text is shown
        // instead.
        if (item.item_state.Contains ("item_glove_01")) {
            pickup_folk = 1;
            // The knife's collider is enabled only here, so the knife cannot be clicked before the
            // fork has been taken.
            st01_knife.GetComponent<Collider> ().enabled = true;
            st01_folk.SetActive (false);

            UpscreenClose ();
            UpscreenShow ("Sc01_Shelf_02", "upscreen");
            UpscreenShow ("St01_PickUp", "upscreen");
            TextShow ("Stage", 2);
		} else {
            TextShow ("Stage");
        }
    }

    // グローブにてクリックイベント
    public void UseGlove_02() {
        if (item.item_state.Contains ("item_glove_01")) {
            GetKnife ();
        } else {
            TextShow ("Stage");
        }
    }

    // ナイフにてクリックイベント
    public void UseKnife() {
        // Only the knife is checked, but both the apple and the knife are consumed before the cut
        // plays.
        if (item.item_state.Contains ("item_knife_01")) {
            ItemUse ("item_apple_01");
            ItemUse ("item_knife_01");
            StartCoroutine (CutApple ());
        } else {
            TextShow ("Stage", 4);
        }
    }

    public void InputAction(int num) {
        StartCoroutine (PushBtn (num));
    }

    public void InputClear() {
        StartCoroutine (OpenLockShelf ());
    }

    public void InputFaild() {
        
    }

    private IEnumerator ClearEvent() {
        EventMode (true);
        AdsBanner (true);
        ads_limiter = true;
        AudioController.Play ("st_eat_01");
        yield return new WaitForSeconds (2f);

        ui.tool.bottom.obj.SetActive (true);
        ScreenActive (true);
        clear_flg = true;
        UpscreenClose ();
        UpscreenShow ("TextUp", "upscreen");
        TextShow ("Clear");
    }

    public void FlipTerminal() {
        StartCoroutine (AppleFall ());
    }

    private IEnumerator PushBtn(int num) {
        AudioController.Play ("st_switch_01");
        // Every button's collider is disabled for 0.1 s while the pressed one shows grey, so no
        // second press lands mid-animation. The value is toggled only after they are re-enabled.
        for (int i = 0; i < st01_input_btns.Length; i++) {
            st01_input_btns [i].GetComponent<Collider> ().enabled = false;
        }
        st01_input_btns [num].GetComponent<SpriteRenderer> ().color = Color.gray;
        yield return new WaitForSeconds(0.1f);

        for (int i = 0; i < st01_input_btns.Length; i++) {
            st01_input_btns [i].GetComponent<Collider> ().enabled = true;
        }
        st01_input_btns [num].GetComponent<SpriteRenderer> ().color = Color.white;

        st01_input.ToggleInput (num);
    }

    private IEnumerator OpenLockShelf() {
        EventMode (true);
        AudioController.Play ("st_unlock_01");
        yield return new WaitForSeconds (1f);
        EventMode (false);
        UpscreenClose ();
        UpscreenShow ("Sc01_Shelf_02", "upscreen");
        TextShow ("Common_01", 2);
        // Unlocking hides the input panel and the closed-shelf object, then enables the collider
        // on the second open-shelf element so its contents become clickable.
        st01_input_obj.SetActive (false);
        st01_up_shelf_02.SetActive (false);
        up_screen.sc01_shelf_02_open [1].GetComponent<Collider>().enabled = true;
    }


    private IEnumerator AppleFall() {
        EventMode (true);
        st01_apple_dummy.SetActive (false);
        // The tweens run as a staggered chain: each 0.25 s step reverses the previous tween and
        // starts the next. After 3 is reversed, a further 0.5 s wait follows, so event mode lasts
        // 1.25 s before the apple is given.
        st01_apples [0].PlayForward ();
        st01_apples [1].PlayForward ();
        yield return new WaitForSeconds (0.25f);
        st01_apples [1].PlayReverse ();
        st01_apples [2].PlayForward ();
        yield return new WaitForSeconds (0.25f);

        st01_apples [2].PlayReverse ();
        st01_apples [3].PlayForward ();
        yield return new WaitForSeconds (0.25f);

        st01_apples [3].PlayReverse ();

        yield return new WaitForSeconds (0.5f);
        EventMode (false);
        GetApple ();
    }

    private IEnumerator CutApple() {
        EventMode (true);
        AudioController.Play ("st_cut_01");
        yield return new WaitForSeconds (1f);
        EventMode (false);
        UpscreenClose ();
        UpscreenShow ("St01_Cut_Apple", "upscreen");
        TextShow ("Item", 6);

        // Setting clear_event_flg to 1 makes the next back press start ClearEvent.
        btn.top_limiter = true;
        clear_event_flg = 1;
    }
}
