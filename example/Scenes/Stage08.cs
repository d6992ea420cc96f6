/*
 * Builds stage 8's scene through the SceneBuilder and keeps the objects it makes on Manager08's
 * fields, so the manager can drive them. Besides taps, views and boxes, it wires two four-digit
 * code puzzles. Their clear and faild events call InputClear and InputFaild with 1 or 2, so one
 * pair of handlers serves both puzzles by number. The coffin pair goes in up_screen, where
 * GameManager's shared Gimmic opens and closes it on a tap.
 */
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    static void Stage08(SceneBuilder s)
    {
        var m = s.Stage<Manager08>("TextUp item_wrapping_01 St08_SetItems item_box_02 item_magnifying_01 item_handle_01 item_tool_01 item_match_01 item_water_01 Sc06_Carpet St08_Hole Sc07_Coffin Sc07_Picture", 8, "0", "5");
        s.Tap("Up_Wrapping_01", "item_wrapping_01");
        // The open view comes first and the closed one second, the same order as the up_screen
        // pairs.
        m.st08_box_open = new[] { s.Tap("Up_Box_Open", "item_box_02", active: false), s.Tap("Up_Box_Close", "item_box_02", on: false) };
        m.st08_handle = s.Tap("St08_Handle", "Up_Box_Open");
        m.st08_magnifying = s.Tap("St08_Magnifying");
        m.sc06_carpet = s.Tap("Sc06_Carpet");
        m.st08_set_handle = s.Sprite(s.Tap("St08_Set_Handle", "Sc06_Carpet"), false);
        s.Tap("St08_Up_Hole", "St08_Hole");
        m.st08_stairs = s.Tap("St08_Stairs", active: false);
        m.st08_tool = s.Tap("St08_Tool", "loc 7");
        m.up_screen.sc07_coffin_open = s.Box("Sc07_Coffin", "loc 7");
        // The {i:00} format gives St08_Pile_01 to St08_Pile_03, all parented to the closed coffin
        // view, while the match below sits in the open one.
        m.st08_pile = Enumerable.Range(1, 3).Select(i => s.Tap($"St08_Pile_{i:00}", "Sc07_Coffin_Close")).ToArray();
        m.st08_match = s.Tap("St08_Match", "Sc07_Coffin_Open");
        m.st08_water_mark = s.Sprite(s.Obj("St08_Water_Mark", "Sc07_Picture")).AddComponent<TweenAlpha>();
        m.st08_water = s.Tap("St08_Water", "Sc07_Picture", active: false);
        m.st08_fire_dummys = s.Obj("St08_Fire_Dummys", "loc 7", false);
        m.white_fade = Fade(s.Obj("White_Fade"));

        // Keypad on the box: four digits, checked on the fourth; answer 1974.
        m.st08_input_obj_01 = s.Tap("St08_Input_01", "item_box_02");
        m.st08_input_01 = m.st08_input_obj_01.AddComponent<St08_Input_01>();
        m.st08_input_01.display_num = Enumerable.Range(1, 4).Select(i => s.Sprite(s.Obj($"St08_Num_{i:00}", "St08_Input_01"), false)).ToArray();
        m.st08_input_01.input_max = 4;
        m.st08_input_01.autocheck = true;
        m.st08_input_01.answer_text = "1974";
        SceneBuilder.On(m.st08_input_01, "clear", () => m.InputClear(1));
        SceneBuilder.On(m.st08_input_01, "faild", () => m.InputFaild(1));
        // Each key's lambda captures its own i, so St08_Key_7 calls InputAction(7).
        m.st08_input_btns = Enumerable.Range(0, 10).Select(i => s.Sprite(s.Press($"St08_Key_{i}", () => m.InputAction(i), "St08_Input_01", collider3d: true))).ToArray();

        // Four candles in the cellar, lit in order; answer 2013 (a wrong order puts them out).
        m.st08_input_02 = s.Obj("St08_Candles", "loc 7").AddComponent<St08_Input_02>();
        // An empty array, since the candles show no digits.
        m.st08_input_02.display_num = new GameObject[0];
        m.st08_input_02.input_max = 4;
        m.st08_input_02.autocheck = true;
        m.st08_input_02.answer_text = "2013";
        SceneBuilder.On(m.st08_input_02, "clear", () => m.InputClear(2));
        SceneBuilder.On(m.st08_input_02, "faild", () => m.InputFaild(2));
        // Names count from 01 but the index passed starts at 0, so St08_Fire_01 calls
        // InputAction2(0).
        m.st08_input_fires = Enumerable.Range(0, 4).Select(i => s.Sprite(s.Press($"St08_Fire_{i + 1:00}", () => m.InputAction2(i), "St08_Candles", collider3d: true), false)).ToArray();
    }
}
