/*
 * A dial-style combination input. Each object in input_objs holds one digit in input_num that
 * steps from 0 to input_max-1 and wraps around. Each step updates the object's sprite, colour,
 * position or rotation according to mode. ToggleCheck joins the digits and compares them to
 * answer_text, invoking clear or faild. ToggleInput treats 100 as check and 101 as reset.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Xml.Serialization;
using UnityEngine.Events;
 
public class St04_Input : MonoBehaviour {
    /// <summary>
    /// Chooses which property of each input object shows its current digit.
    /// </summary>
    public enum Mode {
        Sprite, 
        Color,
        Position,
        Rotation
    }

    [SerializeField] Mode mode;

    [SerializeField] GameObject[] input_objs;       // 操作対象のリスト
    [SerializeField] SpriteController[] change_sprt;     // 変更のリスト
    /// <summary>
    /// Indexed by digit, so it needs input_max entries; Position mode uses it as local positions
    /// and Rotation mode as local Euler angles.
    /// </summary>
    [SerializeField] Vector3[] change_transform;
    /// <summary>
    /// Indexed by digit in Color mode, so it needs input_max entries.
    /// </summary>
    [SerializeField] Color[] change_color;

    public string answer_text;
    public int input_max;
    /// <summary>
    /// When true, every step is checked at once without pressing OK.
    /// </summary>
    public bool autocheck;

    /// <summary>
    /// Allocated in Start with one digit per input object, all starting at 0.
    /// </summary>
    public int[] input_num { get; set; }

    [SerializeField] UnityEvent clear;
    [SerializeField] UnityEvent faild;

    // Start is called before the first frame update
    void Start()
    {
        input_num = new int[input_objs.Length];
    }

    //------------------------------------------------
    //入力用関数（入力した数字を変更する）
    //------------------------------------------------
    public void ToggleInput(int num){
        AudioController.Play("st_switch_02");

        if(num == 100){
            ToggleCheck();
        }else if(num == 101){
            TenkeyReset();
        }else{
            // Wraps around, for example with input_max 4 the digit goes 3 → 0.
            if(input_num[num] == input_max -1){
                input_num[num] = 0;
            }else{
                input_num[num]++;
            }

            ToggleElement(num);

            if(autocheck){
                ToggleCheck();
            }
        }
    }

    //入力したモードから切り替える処理
    private void ToggleElement(int num){
        if(mode == Mode.Sprite){
            // Sprite mode hands the digit to the object's SpriteController.
            SpriteController sprite = input_objs[num].GetComponent<SpriteController>();

            sprite.ChangeNum(input_num[num]);
        }else if(mode == Mode.Color){
            SpriteRenderer sprite = input_objs[num].GetComponent<SpriteRenderer>();

            sprite.color = change_color[input_num[num]];
        }else if(mode == Mode.Position){
            Transform trans = input_objs[num].transform;

            trans.localPosition = change_transform[input_num[num]];
        }else if(mode == Mode.Rotation){
            Transform trans = input_objs[num].transform;

            trans.localEulerAngles = change_transform[input_num[num]];
        }
    }

    //数値のリセット
    public void TenkeyReset(){
        //数値の初期化
        for(int i=0; i<input_num.Length; i++){
            input_num[i] = 0;
        }

        //設定オブジェクトの初期化
        for(int i=0; i<input_objs.Length; i++){
            if(mode == Mode.Sprite){
                // Sprite mode changes only the digits here and leaves the displayed objects as
                // they are.
                continue;
            }else if(mode == Mode.Color){
                input_objs[i].GetComponent<SpriteRenderer>().color = change_color[0];
            }else if(mode == Mode.Position){
                input_objs[i].transform.localPosition = change_transform[0];
            }else if(mode == Mode.Rotation){
                input_objs[i].transform.localEulerAngles = change_transform[0];
            }
        }
    }

    //------------------------------------------------
    //答え合わせ用関数（成否の判定）
    //------------------------------------------------
    public void ToggleCheck(){
        string now_text = string.Empty;

        //数値の一致を検査して成功か失敗かで処理を変える
        for( int i = 0; i< input_num.Length; i++ ){
            // Digits are joined with no separator; for example {1,0,3} becomes "103".
            now_text += input_num[i];
        }

        if(now_text == answer_text){
            clear.Invoke();
        }else{
            faild.Invoke();
        }
    }

}
