/*
 * Collects pad presses into a string and compares it with answer_text, reporting through the clear
 * and faild UnityEvents. Values 100 and 101 mean check and reset; any other int is appended in
 * decimal. With input_max 4 and autocheck on, the fourth digit triggers the check, and a wrong
 * answer resets before faild fires.
 */
using UnityEngine;
using UnityEngine.Events;

public class St08_Input_01 : MonoBehaviour {

	public GameObject[] tenkey_obj;
	public GameObject[] display_num;

	public string input_text{ get; set; }
	public string answer_text;
	public int input_cnt{get; set; }
	public int input_max;
	public bool autocheck;
	public bool clear_flg{ get; set; }

	[SerializeField]
	UnityEvent clear;

	[SerializeField]
	UnityEvent faild;


	public void TenkeyInput( int num ){

		if( num == 100 ){
			TenkeyCheck();
		}
		else if( num == 101){
			TenkeyReset();
		}
		else{
			if( input_cnt < input_max ){
				input_cnt ++;
				input_text += num;
				NumberDisplay();
			}
			if( autocheck && input_cnt == input_max ){
				TenkeyCheck();
			}
		}
	}

	public void TenkeyReset(){

		input_cnt = 0;
		input_text = string.Empty;
		for (int i = 0; i < display_num.Length; i++) {
			display_num[i].GetComponent<SpriteRenderer>().enabled = false;
		}
	}

	public void TenkeyCheck(){

		if (input_text == answer_text) {
			clear_flg = true;
			clear.Invoke();
		}else{
			if (autocheck) {
				TenkeyReset();
			}
			faild.Invoke();

		}
	}

	void NumberDisplay(){

		if( display_num.Length != 0 ){

			for (int i = 0; i < display_num.Length; i++) {
				display_num[ i ].GetComponent<SpriteRenderer>().enabled = false;
			}

			// Lights one marker per entered digit, not its value; display_num needs at least
			// input_cnt entries.
			for ( int i = 0; i < input_cnt; i ++) {
				display_num[ i ].GetComponent<SpriteRenderer>().enabled = true;
			}
		}
	}
}
