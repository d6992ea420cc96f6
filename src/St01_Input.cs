/*
 * Implements a combination input of several elements, each holding a value from 0 to input_max - 1
 * in input_num. ToggleInput either cycles one element and updates its look according to mode, or
 * handles two reserved codes: 100 checks the answer and 101 resets all elements. ToggleCheck
 * concatenates the values into a string and invokes the clear event when it equals answer_text.
 * input_num is sized in Start from input_objs.
 */
using UnityEngine;

public class St01_Input : MonoBehaviour {
    [SerializeField]
    private Mode mode;

    /// <summary>
    /// Selects how an element shows its value: a sprite frame, a colour, a local position or local
    /// Euler angles.
    /// </summary>
    public enum Mode {
        Sprite, Color, Position, Rotation
    }

    [SerializeField]
    private GameObject[] input_objs;
    [SerializeField]
    private GameObject[] input_dummys;
    [SerializeField]
    private SpriteController[] change_sprt;
    /// <summary>
    /// Read as local positions in Position mode and as Euler angles in Rotation mode, indexed by
    /// element value, so it needs input_max entries.
    /// </summary>
    [SerializeField]
    private Vector3[] change_transform;
    [SerializeField]
    private Color[] change_color;

    public int[] input_num { get; set; }
    public string answer_text;
    public int input_max;
    /// <summary>
    /// When true, every element toggle checks the answer at once. Otherwise the check waits for
    /// code 100.
    /// </summary>
    public bool autocheck;

    [SerializeField]
    private UnityEngine.Events.UnityEvent clear;

    private void Start () {
        input_num = new int[input_objs.Length];
    }

    public void ToggleInput(int num){
        if (num == 100) {
            ToggleCheck();
        } else if (num == 101) {
            TenkeyReset ();
        } else {
            // Values wrap around. With input_max 4, a value of 3 goes back to 0, and a value of 1
            // becomes 2.
            if (input_num [num] == input_max - 1) {
                input_num [num] = 0;
            } else {
                input_num [num]++;
            }
            ToggleElement (num);
            if (autocheck) {
                ToggleCheck ();
            }
        }
    }

    private void ToggleElement(int num) {
        if (mode == Mode.Sprite) {
            var sprt = input_objs [num].GetComponent<SpriteController> ();
            sprt.ChangeNum (input_num [num]);
        } else if (mode == Mode.Color) {
            SpriteRenderer sprt = input_objs [num].GetComponent<SpriteRenderer> ();
            // Colour mode paints both the element and its dummy with the same entry of
            // change_color.
            SpriteRenderer sprt_dum = input_dummys[num].GetComponent<SpriteRenderer>();
            sprt.color = change_color [input_num [num]];
            sprt_dum.color = change_color [input_num [num]];
        } else if (mode == Mode.Position) {
            Transform tra = input_objs [num].transform;
            tra.localPosition = change_transform [input_num [num]];
        } else if (mode == Mode.Rotation) {
            Transform tra = input_objs [num].transform;
            tra.localEulerAngles = change_transform [input_num [num]];
        }
    }

    public void TenkeyReset() {
        for (int i = 0; i < input_num.Length; i++) {
            input_num [i] = 0;
        }

        for (int i = 0; i < input_objs.Length; i++) {
            // Sprite mode resets only the stored values and leaves the sprites as they are.
            if (mode == Mode.Sprite) {
            } else if (mode == Mode.Color) {
                input_objs [i].GetComponent<SpriteRenderer> ().color = change_color [0];
                input_dummys [i].GetComponent<SpriteRenderer> ().color = change_color [0];
            } else if (mode == Mode.Position) {
                input_objs [i].transform.localPosition = change_transform [0];
            } else if (mode == Mode.Rotation) {
                input_objs [i].transform.localEulerAngles = change_transform [0];
            }
        }
    }

    public void ToggleCheck() {
        string answer = "";
        // Values are joined without separators, so {1,0,3} gives "103", and {12,3} would also give
        // "123".
        for (int i = 0; i < input_num.Length; i++) {
            answer += input_num [i];
        }
        if (answer == answer_text) {
            clear.Invoke ();
        }
    }
}
