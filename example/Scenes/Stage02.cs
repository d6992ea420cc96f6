using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    static void Stage02(SceneBuilder s)
    {
        var m = s.Stage<Manager02>("TextUp item_key_01 item_box_01 item_garlic_01 item_pin_01 item_tomato_01 item_blade_01 Sc01_Shelf_01", 2, "1");
        m.st02_key = s.Tap("St02_Key");
        // The tappable tomato, with St02_Tomato_02 built as a plain object.
        m.st02_tomato = new[] { s.Tap("St02_Tomato"), s.Obj("St02_Tomato_02") };
        m.up_screen.sc01_shelf_01_open = s.Box("Sc01_Shelf_01");
        m.st02_box = s.Tap("St02_Box", "Sc01_Shelf_01_Open");
        m.st02_garlic = s.Tap("St02_Garlic", "Sc01_Shelf_01_Open");
        m.st02_pin = s.Tap("St02_Pin", "Sc01_Shelf_01_Open", on: false);
        m.st02_lock = s.Tap("St02_Lock", "Sc01_Shelf_01_Close");
        // The open side starts inactive and the close side with its collider off.
        m.st02_box_open = new[] { s.Tap("St02_Box_Open", "item_box_01", active: false), s.Tap("St02_Box_Close", "item_box_01", on: false) };
        // Under St02_Box_Open, so the blade is active, and tappable, only while that side is
        // shown.
        m.st02_blade = s.Tap("St02_Blade", "St02_Box_Open");
        m.st02_set_blade = s.Sprite(s.Tap("St02_Set_Blade"), false);
        m.st02_mixer = s.Tap("St02_Mixer", active: false);
        m.st02_switch = s.Tap("St02_Switch");
        m.st02_set_ingredients = new[] { "St02_Set_Garlic", "St02_Set_Tomato" }.Select(n => s.Obj(n, null, false).AddComponent<TweenAlpha>().gameObject).ToArray();
        m.st02_mix = s.Obj("St02_Mix").AddComponent<TweenAlpha>().gameObject;
        m.st02_juice = new[] { s.Tap("St02_Juice", active: false), s.Obj("St02_Juice_02", null, false) };

        // Dial lock on the box: three dials turned a quarter a step, checked on every turn; answer 302.
        m.st02_input_obj = s.Tap("St02_Input", "item_box_01");
        m.st02_input = m.st02_input_obj.AddComponent<St02_Input>();
        SceneBuilder.Set(m.st02_input, "mode", St02_Input.Mode.Rotation);
        SceneBuilder.Set(m.st02_input, "input_objs", Enumerable.Range(1, 3).Select(i => s.Obj($"St02_Dial_{i:00}", "St02_Input")).ToArray());
        // Rotations of 0, 90, 180 and 270 degrees about z: four steps, matching input_max.
        SceneBuilder.Set(m.st02_input, "change_transform", Enumerable.Range(0, 4).Select(i => new Vector3(0, 0, 90 * i)).ToArray());
        m.st02_input.input_max = 4;
        m.st02_input.autocheck = true;
        m.st02_input.answer_text = "302";
        SceneBuilder.On(m.st02_input, "clear", m.InputClear);
        // Each button gets its own i: "St02_Btn_01" calls InputAction(0), "St02_Btn_03"
        // InputAction(2).
        m.st02_input_btns = Enumerable.Range(0, 3).Select(i => s.Sprite(s.Press($"St02_Btn_{i + 1:00}", () => m.InputAction(i), "St02_Input", collider3d: true))).ToArray();
    }
}
