/*
 * Runs the stage-select scene. Start reads a stored show rate, initialises the UI and stage
 * buttons, may show an interstitial ad, starts the select music and fades in. SelectInit unlocks
 * stage 1 and every stage that follows a cleared one, and marks the cleared stages. The button
 * handlers fade out the music and move to the title scene or to a stage scene named after the
 * pressed button. Both handlers are guarded by btn.system_limiter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AdExtension;
using System;

public class SelectManager : GameManager {
    // ステージ選択ボタン
    public GameObject[] btn_select;
    public GameObject[] text_num;
    public GameObject[] text_new;
    public GameObject[] text_clear;

    // --------------------
    //   MonoBehaviour
    // --------------------
    protected override IEnumerator Start() {
        // Percentage-like chance of the interstitial ad, defaulting to 100 when the key is absent.
        int stage_inst = PlayerPrefs.GetInt ("stselect_showrate", 100);
        ui.InitUI ();
        SelectInit ();
        // The integer Random.Range excludes its maximum and yields 1 to 99. A rate of 100
        // therefore always shows the ad, 0 never does, and 50 passes for values 1 to 49.
        if (UnityEngine.Random.Range (1, 100) < stage_inst) {
            Singleton<AdInterstitial>.Instance.StageSelectAdShow ();
        }
        AudioController.PlayMusic ("bgm_select");

        yield return StartCoroutine (ui.fade.FadeOut (1.5f, 1f, 0f));
    }

    protected override void StageUpdate() {

    }

    // クリックメソッド
    protected override void Gimmic(Transform obj3d=null, Transform obj2d=null) {
        if (obj3d != null) {
            switch (obj3d.name) {
            default:
                break;
            }
        }

        if (obj2d != null) {
            switch (obj2d.name) {
            default:
                break;
            }
        }
    }

    public override void TapBtnAction() {
        switch (ui.text.text_gimmic) {
        default:
            break;
        }
    }

    public override void BackBtnAction() {

    }

    // ロケーション内イベント
    public override void LocationEvent(int screen_num) {
        switch (screen_num) {
        default:
            break;
        }
    }

    public void BtnHome() {
        if (!btn.system_limiter) {
            AudioController.Play ("btn_tap");
            AudioController.StopMusic (2f);
            StartCoroutine (SceneMove ("Title", ui.fade.FadeIn (2f, 0f, 1f)));
            StartCoroutine (btn.SystemButtonLimiter (0.01f));
        }
    }

    public void BtnSelect(GameObject obj) {
        if (!btn.system_limiter) {
            AudioController.Play ("btn_tap");
            AudioController.StopMusic (2f);
            // For example, a button named "BtnSelect_3" gives "3", which loads scene "Stage3".
            string s = obj.name.Replace ("BtnSelect_", "");
            StartCoroutine (SceneMove ("Stage" + s, ui.fade.FadeIn (2f, 0f, 1f)));
            StartCoroutine (btn.SystemButtonLimiter (0.01f));
        }
    }

    // ステージボタン初期化
    private void SelectInit() {
		// Stage 1 is always unlocked, whatever has been saved.
		btn_select [0].GetComponent<UI2DSprite> ().color = Color.white;
        btn_select [0].GetComponent<Collider2D> ().enabled = true;
        text_num[0].GetComponent<UI2DSprite> ().color = Color.white;
        // Only the presence of ClearStage1 to ClearStage8 is checked. If ClearStage3 exists,
        // text_clear[2] is shown and btn_select[3] is unlocked. The i < 7 guard exists because the
        // eighth stage has no following button, so each array needs eight entries.
        for (int i = 0; i < 8; i++) {
            if (PlayerPrefs.HasKey ("ClearStage" + (i+1))) {
                text_clear [i].SetActive (true);
                if (i < 7) {
					btn_select [i + 1].GetComponent<UI2DSprite> ().color = Color.white;
                    btn_select [i + 1].GetComponent<Collider2D> ().enabled = true;
                    text_num[i + 1].GetComponent<UI2DSprite> ().color = Color.white;
                }
            }
        }
    }
}
