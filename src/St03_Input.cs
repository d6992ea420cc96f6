/*
 * Same dial puzzle as St02_Input, except that ToggleInput plays the dial sound on every call,
 * check and reset included. Each dial in input_objs steps from 0 to input_max - 1 and back to 0,
 * its value shown through the sprite, color, position or rotation picked by mode, and joined
 * digits matching answer_text invoke clear.
 */
using UnityEngine;

public class St03_Input : MonoBehaviour {
	public string answer_text;
	public int[] input_num{
		get;
		set;
	}
	public int input_max;
	public bool autocheck;

	[SerializeField] Mode mode;
	[SerializeField] GameObject[] input_objs;
	[SerializeField] SpriteController[] change_sprt;
	[SerializeField] Vector3[] change_transform;
	[SerializeField] Color[] change_color;

	public enum Mode{
		Sprite,
		Color,
		Position,
		Rotation,
	}

	// Use this for initialization
	void Start () {
		// Until Start allocates input_num, the other methods have no array to read.
		input_num = new int[input_objs.Length];
	}

	public void ToggleInput(int num){
		AudioController.Play("st_dial_01");
		if(num == 100){
			ToggleCheck();
		}else if(num == 101){
			TenkeyReset();
		}else{
			// With input_max 10 a dial runs 0 to 9, and the press after 9 returns it to 0.
			if(input_num[num] == input_max - 1){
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

	void ToggleElement(int num){

		switch(mode){
		case Mode.Sprite:
			SpriteController sprt = input_objs[num].GetComponent<SpriteController>();
			sprt.ChangeNum(input_num[num]);
			break;
		case Mode.Color:
			SpriteRenderer set_color = input_objs[num].GetComponent<SpriteRenderer>();
			// Indexes by the dial value, so change_color and change_transform need input_max
			// entries for the modes that use them.
			set_color.color = change_color[input_num[num]];
			break;
		case Mode.Position:
			Transform set_pos = input_objs[num].transform;
			set_pos.localPosition = change_transform[input_num[num]];		
			break;
		case Mode.Rotation:
			Transform set_rot = input_objs[num].transform;
			set_rot.localEulerAngles= change_transform[input_num[num]];
			break;
		}
	}

	public void TenkeyReset () {
		for(int i = 0; i < input_num.Length; i++){
			input_num[i] = 0;
		}

		for(int i = 0; i < input_objs.Length; i++){
			switch(mode){
			case Mode.Sprite:
				break;
			case Mode.Color:
				input_objs[i].GetComponent<SpriteRenderer>().color = change_color[0];
				break;
			case Mode.Position:
				input_objs[i].transform.localPosition = change_transform[0];
				break;
			case Mode.Rotation:
				input_objs[i].transform.localEulerAngles= change_transform[0];
				break;
			}
		}
	}

	public void ToggleCheck () {
		string now_text = "";
		for(int i = 0; i < input_num.Length; i++){
			// Dials [2,7] build "27"; a match needs the exact string, length included.
			now_text += input_num[i];
		}
		if(now_text == answer_text){
			clear.Invoke();
		}
	}

	[SerializeField] UnityEngine.Events.UnityEvent clear;
}
