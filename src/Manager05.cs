/*
 * A stage controller built on GameManager. Taps on named objects grant items and add to
 * get_item_event: +2 for the glasses and wig, +1 for the foundation. When the count reaches 3,
 * BackBtnAction runs ItemAllGet, which sets clear_event_flg to 1. The next back press starts the
 * ClearEvent coroutine, which sets clear_flg, and StageClear runs on the press after that. Keypad
 * buttons go through PushBtn to St05_Input_02.TenkeyInput, and InputClear's code chooses between
 * the showcase lock and the pouch lock. The first visit to screen 4 plays Event_01 once.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

public class Manager05 : GameManager
{
    public GameObject st05_items;
    public GameObject st05_pouch;
    public GameObject st05_foundation;
    /// <summary>
    /// Two scene objects that are both hidden when the glass is picked up.
    /// </summary>
    public GameObject[] st05_glass;
    public GameObject st05_set_glass;
    /// <summary>
    /// Element 0 is the open-pouch view and element 1 the closed view; St05_Pouch_Open always sets
    /// them to opposite states.
    /// </summary>
    public GameObject[] st05_up_pouch_open;
    public GameObject st05_input_obj_01;
    public GameObject st05_input_obj_02;
    
    /// <summary>
    /// Receives each keypad code after PushBtn's press animation.
    /// </summary>
    public St05_Input_02 st05_input_02;

    /// <summary>
    /// A button's array index is also the code passed to TenkeyInput, where 10 checks, 11 resets
    /// and any other value steps that slot. The array order must follow those codes.
    /// </summary>
    public GameObject[] st05_input_btns;

    /// <summary>
    /// Reaches 3 when every item has been collected. ItemAllGet then sets it to 4 so that step
    /// fires once.
    /// </summary>
    int get_item_event    = 0;
    /// <summary>
    /// Set on the first entry to screen 4 so Event_01 plays only once.
    /// </summary>
    bool first_cloth = false;

    override protected IEnumerator Start()
    {
        yield return StartCoroutine(base.Start());

        if(PlayerPrefs.GetString("use_terminal", string.Empty) != "ios_tablet"){
            AdManager.Instance.BannerShow("上段バナー");
        }

        //シーン情報
        UpscreenShow("TextUp","upscreen");
        TextShow("Intro", 0);
    }

    protected override void StageUpdate(){}

    //------------------------------------------------------------------------------------
    // ギミック関係
    //------------------------------------------------------------------------------------
    override protected void Gimmic(Transform obj3d = null, Transform obj2d = null)
    {
        base.Gimmic(obj3d, obj2d);
        string mode3d = string.Empty;
        string mode2d = string.Empty;

        if(obj3d != null){
		    mode3d = obj3d.name;
		    switch(mode3d)
		    {
		        case "St05_Items":
                    GetSt05Items();
		            break;
                case "St05_Pouch":
                    GetPouch();
                    break;
                case "St05_Foundation":
                    GetFoundation();
                    break;
                case "St05_Glass":
                    GetGlass();
                    break;
                // Tapping the closed pouch opens it with the zipper sound.
                case "St05_Pouch_Close":
                    St05_Pouch_Open(true, true);
                    break;
                case "St05_Set_Glass":
                    UseGlass();
                    break;
                case "St05_Input_02":
                    TextClose();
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

        switch (ui.text.text_gimmic) {
        case "bgm_stop":
            AudioController.StopMusic();
            AudioController.Stop("bgm_rain");
        break;
        case "bgm_event":
            AudioController.PlayMusic("bgm_event");
        break;
        // Undoes the blocker and top_limiter that OpenLockShowCase and ItemAllGet turn on.
        case "block_off":
            up_screen.blocker.SetActive(false);
            btn.top_limiter = false;
        break;
        }
    }

    override public void BackBtnAction(){
        base.BackBtnAction();

        if(!intro_flg){
            intro_flg = true;
            screen.move_town.SetActive(true);
            screen.move_church.SetActive(true);
        }


        // Checked before the clear steps below, so a clear_flg set by ClearEvent does not start
        // StageClear until a later back press.
        if(clear_flg){
            StartCoroutine(StageClear());
        }

        // Closes the pouch silently whenever its open view is still active on back.
        if(st05_up_pouch_open[0].activeSelf){
            St05_Pouch_Open(false, false);
        }

        // The else-if keeps the two steps on separate presses. At count 3, this press only runs
        // ItemAllGet, which sets clear_event_flg to 1, and ClearEvent starts on the following
        // press.
        if(get_item_event == 3){
            ItemAllGet();
        }else if(clear_event_flg == 1){
            // Set before the coroutine starts, so a back press during its fades cannot start it a
            // second time.
            clear_event_flg = 2;
            StartCoroutine(ClearEvent());
        }
        
    }

    public override void LocationEvent(int screen_num){
        base.LocationEvent(screen_num);

        switch(screen_num){
            case 4:
                if(!first_cloth){
                    first_cloth = true;
                    StartCoroutine(Event_01());
                }
                break;
            default:
                break;
        }
    }

    //------------------------------------------------------------------------------------

    public void GetSt05Items(){
        st05_items.SetActive(false);

        // Two items are granted at once, so the count rises by 2.
        get_item_event += 2;

        ItemGet("item_glasses_01", true);
        ItemGet("item_wig_01", true);

        UpscreenClose();
        UpscreenShow("St05_SetItems","item");
        TextShow("Item", 0);
    }

    public void GetPouch(){
        st05_pouch.SetActive(false);

        ItemGet("item_pouch_01", true);


        UpscreenClose();
        UpscreenShow("item_pouch_01","item");
        TextShow("Item", 2);
    }

    public void GetFoundation(){
        st05_foundation.SetActive(false);

        get_item_event++;

        ItemGet("item_foundation_01", true);
        // The foundation takes the place of the pouch in the inventory.
        ItemUse("item_pouch_01");

        UpscreenClose();
        UpscreenShow("item_foundation_01","item");
        TextShow("Item", 4);
    }

    public void GetGlass(){
        st05_glass[0].SetActive(false);
        st05_glass[1].SetActive(false);
        ItemGet("item_glass_01", true);


        UpscreenClose();
        UpscreenShow("item_glass_01","item");
        TextShow("Item", 6);
    }

    public void UseGlass(){
        // Without the glass, only Stage text 0 is shown.
        if(item.item_state.Contains("item_glass_01")){
            AudioController.Play("st_open_01");
            ItemUse("item_glass_01");
            
            // Shows the placed glass and disables its collider so it cannot be used again.
            st05_set_glass.GetComponent<SpriteRenderer>().enabled = true;
            st05_set_glass.GetComponent<Collider>().enabled = false;

            TextShow("Stage", 2);
        }else{
            TextShow("Stage", 0);
        }
    }

    public void InputAction(int num){
        StartCoroutine(PushBtn(num));
    }

    /// <summary>
    /// Code 1 opens the showcase and 2 opens the pouch; any other value does nothing.
    /// </summary>
    public void InputClear(int num){
        if(num == 1){
            StartCoroutine(OpenLockShowCase());
        }else if(num == 2){
            StartCoroutine(OpenLockPouch());
        }

    }

    public void InputFaild(){
        TextShow("Common_01", 4);
    }

    /// <summary>
    /// Covers the screen with a fade, moves to location "4" while it is hidden, waits a second and
    /// fades back. It then restores the bottom tool bar and the screen before setting clear_flg for
    /// the next back press.
    /// </summary>
    IEnumerator ClearEvent(){
        EventMode(true);
        
        AdsBanner(true);
        ads_limiter = true;
        yield return StartCoroutine(ui.fade.FadeIn(1, 0 ,1));

        LocationMove("4");

        yield return new WaitForSeconds(1f);
        yield return StartCoroutine(ui.fade.FadeOut(1, 1 ,0));

        //ツールUIの表示
        ui.tool.bottom.obj.SetActive(true);
        ScreenActive(true);

        UpscreenShow("TextUp","upscreen");
        TextShow("Clear", 2);
        
        clear_event_flg = 3;
        clear_flg = true;
    }

    /// <summary>
    /// The sound flag lets BackBtnAction close the pouch without the zipper sound.
    /// </summary>
    public void St05_Pouch_Open(bool open, bool sound = true){
        if(sound){
            AudioController.Play("st_zipper_01");
        }

        st05_up_pouch_open[0].SetActive(open);
        st05_up_pouch_open[1].SetActive(!open);
    }

    private void ItemAllGet(){
        // Blocks the top buttons until a text tagged "block_off" is tapped.
        btn.top_limiter = true;

        UpscreenClose();
        UpscreenShow("TextUp","upscreen");
        TextShow("Clear", 0);

        get_item_event = 4;
        clear_event_flg = 1;
    }

    IEnumerator Event_01(){
        EventMode(true);

        AudioController.Play("st_bell_01");
        yield return new WaitForSeconds(1f);

        EventMode(false);

        UpscreenClose();
        UpscreenShow("TextUp","upscreen");
        TextShow("Event_01", 0);
    }

    IEnumerator OpenLockShowCase(){
        EventMode(true);

        AudioController.Play("st_unlock_01");
        yield return new WaitForSeconds(1f);

        EventMode(false);

        UpscreenClose();
        UpscreenShow("TextUp","upscreen");
        TextShow("Stage", 4);

        st05_input_obj_01.SetActive(false);

        up_screen.sc04_showcase_open[1].GetComponent<Collider>().enabled = true;

        // Turns on the blocker and top limiter, which stay on until TapBtnAction handles
        // "block_off".
        up_screen.blocker.SetActive(true);
        btn.top_limiter = true;
    }

    IEnumerator OpenLockPouch(){
        EventMode(true);

        AudioController.Play("st_unlock_02");
        
        yield return new WaitForSeconds(1f);

        EventMode(false);

        UpscreenClose();
        UpscreenShow("item_pouch_01","upscreen");
        TextShow("Common_01", 2);

        //後ろ部分に波及するバグを防ぐ
        st05_input_obj_02.SetActive(false);
        st05_up_pouch_open[1].GetComponent<Collider>().enabled = true;
    }

    IEnumerator PushBtn(int num) {
        AudioController.Play("st_switch_02");
        // Disables every keypad collider for 0.1 s while the pressed button is grey, so no key
        // registers during the animation.
        for(int i=0; i < st05_input_btns.Length ; i++){
            st05_input_btns[i].GetComponent<Collider>().enabled = false;
        }

        st05_input_btns[num].GetComponent<SpriteRenderer>().color = Color.gray;
        yield return new WaitForSeconds(.1f);

        for(int i=0; i < st05_input_btns.Length ; i++){
            st05_input_btns[i].GetComponent<Collider>().enabled = true;
        }

        st05_input_btns[num].GetComponent<SpriteRenderer>().color = Color.white;

        st05_input_02.TenkeyInput(num);
    }
}
