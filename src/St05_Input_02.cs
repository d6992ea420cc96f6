/*
 * A keypad puzzle where each code from 0 to 9 steps one slot's digit through 0 to input_max-1.
 * Code 10 checks the digits and code 11 resets them. A non-null check_sprites[0] switches the
 * display and the check to sprite mode; otherwise slots show colours from change_colors. Both
 * checks join the digits and compare them to answer_text, invoking clear or faild.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Xml.Serialization;
using UnityEngine.Events;
 
public class St05_Input_02 : MonoBehaviour {
    [SerializeField] GameObject[] input_objs;       // 操作対象のリスト
    [SerializeField] Color[] change_colors;           // 変更のリスト
    /// <summary>
    /// Indexed by digit; a null entry changes how CheckSpriteInput reads that slot.
    /// </summary>
    [SerializeField] Sprite[] check_sprites;	//チェック用のスプライト

    public string answer_text;
    public int input_max;

    public int[] input_num { get; set; }

    [SerializeField] UnityEvent clear;
    [SerializeField] UnityEvent faild;

    // Start is called before the first frame update
    void Start()
    {
        // One digit per input object, all starting at 0.
        input_num = new int[input_objs.Length];       
    }

    public void TenkeyInput(int num) {
        if(num == 10){
            // This single element chooses sprite mode or colour mode for input, checking and reset
            // alike.
            if(check_sprites[0] != null){
                CheckSpriteInput();
            }else{
                CheckSimbolInput();
            }
        }else if(num == 11){
            TenkeyReset();
        }else{
            if(input_num[num] == input_max -1){ //0-3カウント
                input_num[num] = 0;
            }else{
                input_num[num]++;
            }

            if(check_sprites[0] != null){
                SpriteInput(num);
            }else{
                SimbolInput(num);
            }
            
        }
    }

    void SpriteInput(int num){
        SpriteRenderer sprite = input_objs[num].GetComponent<SpriteRenderer>();

        // The shown sprite is chosen by the slot's digit, so check_sprites needs input_max
        // entries.
        sprite.sprite = check_sprites[input_num[num]];

    }

    void CheckSpriteInput(){
        string now_text = string.Empty;

        //数値の一致を検査して成功か失敗かで処理を変える
        for( int i = 0; i< input_num.Length; i++ ){
            // A slot on a null sprite is joined as input_max, so it can only match an answer with
            // that digit there; input_num keeps the slot's value.
            if(check_sprites[input_num[i]] == null){
                now_text += input_max;
            }else{
                now_text += input_num[i];
            }
        }

        if(now_text == answer_text){
            clear.Invoke();
        }else{
            faild.Invoke();
        }
    }

    void SimbolInput(int num){
        SpriteRenderer sprite = input_objs[num].GetComponent<SpriteRenderer>();

        // The slot's colour is chosen by its digit, so change_colors needs input_max entries.
        sprite.color = change_colors[input_num[num]];

    }

    void CheckSimbolInput(){
        string now_text = string.Empty;

        //数値の一致を検査して成功か失敗かで処理を変える
        for( int i = 0; i< input_num.Length; i++ ){
            // Digits are joined with no separator; for example {2,0,1} becomes "201".
            now_text += input_num[i];
        }

        if(now_text == answer_text){
            clear.Invoke();
        }else{
            faild.Invoke();
        }
    }

    public void TenkeyReset(){
        //数値の初期化
        for(int i=0; i<input_num.Length; i++){
            input_num[i] = 0;
        }

        //設定オブジェクトの初期化
        for(int i=0; i<input_objs.Length; i++){
            // Every slot goes back to the digit-0 sprite or colour to match the cleared digits.
            if(check_sprites[0] != null){
                input_objs[i].GetComponent<SpriteRenderer>().sprite = check_sprites[0];
            }else{
                input_objs[i].GetComponent<SpriteRenderer>().color = change_colors[0];
            }
        }
    }
 
}
