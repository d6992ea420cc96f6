/*
 * Drives a multi-element code input. Each element holds an index from 0 to input_max - 1, shown by
 * swapping a sprite, colour, position or rotation depending on mode. ToggleInput advances an
 * element, or checks or resets for the reserved values 100 and 101. ToggleCheck joins the indices
 * into a string and fires the clear, clear2 or faild UnityEvent.
 */
using UnityEngine;
using UnityEngine.Events;

public class St06_Input_02 : MonoBehaviour {

	public enum Mode{
		Sprite,
		Color,
		Position,
		Rotation,
	};


	[SerializeField]
	private Mode			mode;
	[SerializeField]
	private GameObject[] input_objs;
	[SerializeField]
	private SpriteController[]	change_sprt;
	[SerializeField]
	private Vector3[]		change_transform;
	[SerializeField]
	private Color[]			change_color;

	public	string			answer_text_01;
	public	string			answer_text_02;
	public	int				input_max;
	public	bool			autocheck;

	/// <summary>
	/// Set after the first match of answer_text_02, so clear2 fires at most once. Later matches of
	/// that string fall through to faild.
	/// </summary>
	private bool			answer_lock;

	[SerializeField] private UnityEvent clear;
	[SerializeField] private UnityEvent clear2;
	[SerializeField] private UnityEvent faild;

	public int[] input_num {get; set;}

	void Start () {
		// input_num is created here with one slot per element, so the input methods need Start to
		// have run first.
		input_num = new int[input_objs.Length];

	}

	public void ToggleInput (int num){
		AudioController.Play ("btn_tap");
		if (num == 100){
			ToggleCheck ();
		}
		else if (num == 101){
			TenkeyReset ();
		}
		else {
			// Wraps at input_max. With input_max 4, an element at 3 goes back to 0; otherwise it
			// goes up by one.
			if (input_num [num] == input_max - 1) {
				input_num [num] = 0;
			} else {
				input_num [num] += 1;
			}
			ToggleElement(num);
			if (autocheck){
				ToggleCheck();
			}
		}
	}

	void ToggleElement(int num){
		if (mode == Mode.Sprite){
			SpriteController input_sprt = input_objs[num].GetComponent<SpriteController>();
			input_sprt.ChangeNum(input_num[num]);
		}
		else if (mode == Mode.Color){
			SpriteRenderer input_sprtrndr = input_objs[num].GetComponent<SpriteRenderer>();
			// The index chooses the array entry, so change_color (or change_transform below) needs
			// at least input_max entries.
			input_sprtrndr.color = change_color[input_num[num]];
		}
		else if (mode == Mode.Position){
			Transform input_transform = input_objs[num].transform;
			input_transform.localPosition = change_transform[input_num[num]];
		}
		else if (mode == Mode.Rotation){
			Transform input_transform = input_objs[num].transform;
			input_transform.localEulerAngles = change_transform[input_num[num]];
		}
	}
		

	public void TenkeyReset (){	//OpenButtonからも指示が有る
		for (int j = 0; j < input_num.Length; j++){
			input_num [j] = 0;
		}

		for (int i = 0; i < input_objs.Length; i++){
			if (mode == Mode.Sprite){
				input_objs [i].GetComponent<SpriteController> ().ChangeNum (0);
				// Only Sprite mode turns the element colliders back on after ToggleCheck turned
				// them off on a match.
				input_objs [i].GetComponent<Collider> ().enabled = true;
			}else if (mode == Mode.Color){
				SpriteRenderer input_sprtrndr = input_objs[i].GetComponent<SpriteRenderer>();
				input_sprtrndr.color = change_color[0];
			}else if (mode == Mode.Position){
				input_objs[i].transform.localPosition = change_transform[0];
			}else if (mode == Mode.Rotation){
				input_objs[i].transform.localEulerAngles = change_transform[0];
			}
		}
	}

	public void ToggleCheck(){
		string answer = string.Empty;
		for (int j = 0; j < input_num.Length; j++){
			// Indices are appended in order, so {1, 0, 2} becomes "102" before it is compared with
			// the answers.
			answer += input_num [j];
		}

		if (answer == answer_text_01){
			for (int i = 0; i < input_objs.Length; i++){
				input_objs [i].GetComponent<Collider> ().enabled = false;
			}
			clear.Invoke ();
		} else if (answer == answer_text_02 && !answer_lock){
			for (int i = 0; i < input_objs.Length; i++){
				input_objs [i].GetComponent<Collider> ().enabled = false;
			}
			clear2.Invoke ();
			answer_lock =  true;
		}else {
			faild.Invoke ();
		}
	}
}
