/*
 * Pad that appends each pressed value to input_text, up to input_max entries, and checks it
 * against answer_text; 100 forces a check and 101 clears. A match sets clear_flg and invokes
 * clear, while a mismatch invokes faild, resetting first only when autocheck is on.
 */
using UnityEngine;
using UnityEngine.Events;

public class St08_Input_02 : MonoBehaviour {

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
			// With autocheck, once input_cnt reaches input_max, every further press re-runs the
			// check without adding to the input.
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

			for ( int i = 0; i < input_cnt; i ++) {
				display_num[ i ].GetComponent<SpriteRenderer>().enabled = true;
			}
		}
	}
}
