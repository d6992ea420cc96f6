/*
 * A stage controller built on GameManager that turns taps on named scene objects into a chain of
 * item pickups and item uses, with dialogue tags and back-button presses moving the stage forward.
 * Gimmic dispatches on the tapped object's name. The servant is handed over only when dialogue
 * tagged "get_servant" is tapped. Combining the umbrella with the tape sets clear_event_flg to 1.
 * BackBtnAction then runs ClearEvent, and StageClear follows on a later press. The OK button of
 * the garbage lock goes through PushOpenBtn into St04_Input.ToggleCheck, and InputClear opens the
 * lock through OpenGarbage.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

public class Manager04 : GameManager
{
    public GameObject st04_calendar;
    public GameObject st04_servant;
    public GameObject st04_flyer;
    public GameObject st04_candlestick;
    public GameObject st04_umbrella;
    public GameObject st04_tape;
    /// <summary>
    /// Candles come in pairs (0,1) and (2,3), and UseCandleStick reads indices 1 and 3, so the
    /// array needs at least four elements.
    /// </summary>
    public GameObject[] st04_candle;
    public GameObject st04_bath;
    public GameObject st04_input_obj;

    /// <summary>
    /// Puzzle component whose answer PushOpenBtn checks after each OK press.
    /// </summary>
    public St04_Input st04_input;
    /// <summary>
    /// OK button; PushOpenBtn disables its collider and greys it for the length of a press.
    /// </summary>
    public GameObject st04_input_ok;

    int get_servant    = 0;
    /// <summary>
    /// 0 before the candlestick is taken, 1 right after GetCandleStick, and 2 once BackBtnAction
    /// has opened the garbage view, so that opening happens only once.
    /// </summary>
    int get_candlestick = 0;

    override protected IEnumerator Start()
    {
        // Waits for the base start-up coroutine to finish before the banner and intro text are
        // shown.
        yield return StartCoroutine(base.Start());

        // A missing "use_terminal" preference reads as an empty string, so the banner shows unless
        // the stored value is exactly "ios_tablet".
        if(PlayerPrefs.GetString("use_terminal", string.Empty) != "ios_tablet"){
            AdManager.Instance.BannerShow("上段バナー");
        }

        //シーン情報
        UpscreenShow("TextUp","upscreen");
        TextShow("Intro", 0);
        // Stays set until GetServant clears it.
        item_text_hide = true;
    }

    protected override void StageUpdate(){}

    //------------------------------------------------------------------------------------
    // ギミック関係
    //------------------------------------------------------------------------------------
    override protected void Gimmic(Transform obj3d = null, Transform obj2d = null)
    {
        // The base handler runs first on every tap; the switches below only add stage-specific
        // reactions.
        base.Gimmic(obj3d, obj2d);
        string mode3d = string.Empty;
        string mode2d = string.Empty;

        if(obj3d != null){
		    mode3d = obj3d.name;
		    // Dispatch is by the tapped object's name, so renaming a scene object silently
		    // disconnects it; unknown names fall to the empty default.
		    switch(mode3d)
		    {
		        case "St04_Calendar":
                    GetCalendar();
		            break;
		        // This case only shows the Event_01 text; the servant is granted later, when
		        // TapBtnAction sees the "get_servant" tag.
		        case "St04_Servant":
                    UpscreenShow("TextUp","upscreen");
                    TextShow("Event_01", 0);
		            break;
		        case "St04_Flyer":
                    UseServant();
                    break;
                case "St04_CandleStick":
                    GetCandleStick();
                    break;
                case "St04_Umbrella":
                    GetUmbrella();
                    break;
                // Candle_01 passes 0 and Candle_02 passes 2, so each tap hides its own pair: (0,1)
                // or (2,3).
                case "St04_Candle_01":
                    UseCandleStick(0);
                    break;
                case "St04_Candle_02":
                    UseCandleStick(2);
                    break;
                case "St04_Bath":
                    UseCandle();
                    break;
                case "St04_Tape":
                    GetTape();
                    break;
                // Each up-view item calls the use method of the other item. Both methods consume
                // the umbrella and the tape and call GetUmbrella2, so either tap completes the
                // combination when the item that method checks for is held.
                case "Up_Umbrella_01":
                    UseTape();
                    break;
                case "Up_Tape_01":
                    UseUmbrella();
                    break;
		        default:
		            break;
		    }
		}

        if(obj2d != null){
            mode2d = obj2d.name;
            switch(mode2d)
            {
                default:
                    break;
            }
        }
    }

    //スクリーンタップ処理（オーバーライド）
    override public void TapBtnAction(){
        base.TapBtnAction();

        // Reacts to the gimmick tag of the text that was just tapped; untagged text does nothing
        // extra here.
        switch (ui.text.text_gimmic) {
        case "bgm_stop":
            AudioController.StopMusic();
            AudioController.Stop("bgm_rain");
            break;
        case "bgm_event":
            AudioController.PlayMusic("bgm_event");
            break;
        case "get_servant":
            // Stops the event music before the stage music starts again, then hands over the
            // servant.
            AudioController.StopMusic(2);
            AudioController.PlayMusic("bgm_stage");
            GetServant();
            break;
        }
    }

    override public void BackBtnAction(){
        base.BackBtnAction();

        // Only the first back press after the intro enables the town and church move buttons.
        if(!intro_flg){
            intro_flg = true;
            screen.move_town.SetActive(true);
            screen.move_church.SetActive(true);
        }

        // StageClear is checked before ClearEvent. ClearEvent sets clear_flg during this same
        // press, so StageClear starts only on the next back press.
        if(clear_flg){
            StartCoroutine(StageClear());
        }
        
        if(clear_event_flg == 1){
            ClearEvent();
        }

        // After the candlestick text is dismissed, the garbage view is opened once and the counter
        // moves to 2.
        if(get_candlestick == 1){
            get_candlestick = 2;
            Sc03_Garbage_Open(true, false);
        }
         
    }

    public override void LocationEvent(int screen_num){
        base.LocationEvent(screen_num);

        switch(screen_num){
            case 0:
                break;
            default:
                break;
        }
    }

    //------------------------------------------------------------------------------------

    public void GetCalendar(){
        // Hides the scene object, grants the calendar and shows its item view with item text 16.
        st04_calendar.SetActive(false);

        ItemGet("item_calendar_01", true);

        UpscreenClose();
        UpscreenShow("item_calendar_01","item");
        TextShow("Item", 16);
    }

    public void GetServant(){
        // Cleared only here, after being set in Start.
        item_text_hide = false;
        
        // Reached only from the "get_servant" dialogue tag, not from tapping the servant directly.
        st04_servant.SetActive(false);

        ItemGet("item_servant_01", true);

        UpscreenChange("item_servant_01");
    }

    public void GetFlyer(){
        st04_flyer.SetActive(false);

        ItemGet("item_flyer_01", true);

        UpscreenClose();
        UpscreenShow("item_flyer_01","item");
        TextShow("Item", 4);
    }

    public void GetCandleStick(){
        // Marks the pickup so the next back press opens the garbage view.
        get_candlestick = 1;

        st04_candlestick.SetActive(false);
        // The umbrella can only be tapped once the candlestick has been taken.
        st04_umbrella.GetComponent<Collider>().enabled = true;

        ItemGet("item_candle_01", true);

        UpscreenClose();
        // Shows the garbage view first and then the candle item on top of it.
        UpscreenShow("Sc03_Garbage","upscreen");
        UpscreenShow("item_candle_01","item");
        TextShow("Item", 8);
    }

    public void GetUmbrella(){
        st04_umbrella.SetActive(false);

        ItemGet("item_umbrella_01", true);

        UpscreenClose();
        UpscreenShow("item_umbrella_01","item");
        TextShow("Item", 10);
    }

    public void GetCandle(){
        // No scene object is hidden here; the candle comes from UseCandleStick removing a pair.
        ItemGet("item_candle_02", true);

        UpscreenChange("item_candle_02");
        TextShow("Item", 12);
    }

    public void GetTape(){
        st04_tape.SetActive(false);

        ItemGet("item_tape_01", true);

        UpscreenChange("item_tape_01");
        TextShow("Item", 14);
    }

    public void GetUmbrella2(){
        st04_bath.SetActive(false);
        ItemGet("item_umbrella_02", true);

        UpscreenChange("item_umbrella_02");
        TextShow("Item", 18);

        // BackBtnAction sees this value and runs ClearEvent on the next press.
        clear_event_flg = 1;
    }

    public void UseServant(){
        // Tapping the flyer trades the servant for the flyer; without the servant only a hint text
        // is shown.
        if(item.item_state.Contains("item_servant_01")){
            ItemUse("item_servant_01");
            GetFlyer();
        }else{
            UpscreenShow("TextUp", "upscreen");
            TextShow("Stage", 0);
        }

    }

    /// <summary>
    /// Needs the candlestick item; otherwise only Stage text 2 is shown.
    /// </summary>
    public void UseCandleStick(int num){
        if(item.item_state.Contains("item_candle_01")){
            // Both odd candles lose their colliders whichever pair is hit, so after one use no
            // candle tap fires again.
            st04_candle[1].GetComponent<Collider>().enabled = false;
            st04_candle[3].GetComponent<Collider>().enabled = false;

            // Example: num 2 hides candles 2 and 3.
            st04_candle[num].SetActive(false);
            st04_candle[num+1].SetActive(false);

            ItemUse("item_candle_01");
            GetCandle();
        }else{
            TextShow("Stage", 2);
        }
    }

    public void UseCandle(){
        if(item.item_state.Contains("item_candle_02")){
            ItemUse("item_candle_02");
            
            // Shows the bath sprite and disables its collider so the bath cannot trigger again,
            // then reveals the tape.
            st04_bath.GetComponent<SpriteRenderer>().enabled = true;
            st04_bath.GetComponent<Collider>().enabled = false;
            st04_tape.SetActive(true);

            UpscreenShow("TextUp", "upscreen");
            TextShow("Stage", 4);
        }else{
            UpscreenShow("TextUp", "upscreen");
            TextShow("Common_02", 4);
        }
    }

    public void UseUmbrella(){
        if(item.item_state.Contains("item_umbrella_01")){
            ItemUse("item_umbrella_01");
            ItemUse("item_tape_01");

            // Also sets clear_event_flg to 1.
            GetUmbrella2();
        }
    }

    public void UseTape(){
        if(item.item_state.Contains("item_tape_01")){
            ItemUse("item_umbrella_01");
            ItemUse("item_tape_01");

            GetUmbrella2();
        }
    }

    public void InputAction(){
        StartCoroutine(PushOpenBtn());
    }

    public void InputClear(){
        StartCoroutine(OpenGarbage());        
    }

    public void InputFaild(){
        TextShow("Common_01", 4);
    }

    /// <summary>
    /// Runs from BackBtnAction. It hides the top tool bar, shows the clear text, and moves
    /// clear_event_flg to 2 so it runs only once. It sets clear_flg so that the next back press
    /// starts StageClear.
    /// </summary>
    private void ClearEvent(){
        ui.tool.top.obj.SetActive(false);

        AdsBanner(true);
        ads_limiter = true;
        UpscreenShow("TextUp", "upscreen");
        TextShow("Clear", 0);

        clear_event_flg = 2;
        clear_flg = true;
    }

    IEnumerator OpenGarbage(){
        // EventMode stays on for the one-second unlock sound.
        EventMode(true);

        AudioController.Play("st_unlock_01");
        yield return new WaitForSeconds(1f);

        EventMode(false);

        UpscreenClose();
        UpscreenShow("Sc03_Garbage","upscreen");
        TextShow("Common_01", 2);

        // Hides the input panel and enables the collider on the opened garbage view's second
        // object, so that object can be tapped after unlocking.
        st04_input_obj.SetActive(false);

        up_screen.sc03_garbage_open[1].GetComponent<Collider>().enabled = true;
    }

    IEnumerator PushOpenBtn() {
        AudioController.Play("st_switch_02");
        
        // Greys out and disables the OK button for 0.1 s, so a repeated tap cannot check twice
        // during one press.
        st04_input_ok.GetComponent<Collider>().enabled = false;
        st04_input_ok.GetComponent<SpriteRenderer>().color = Color.gray;

        yield return new WaitForSeconds(.1f);

        st04_input_ok.GetComponent<Collider>().enabled = true;
        st04_input_ok.GetComponent<SpriteRenderer>().color = Color.white;

        st04_input.ToggleCheck();
    }
}
