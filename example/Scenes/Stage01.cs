using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    static void Stage01(SceneBuilder s)
    {
        var m = s.Stage<Manager01>("TextUp item_glove_01 item_knife_01 item_apple_01 Sc01_Shelf_02 St01_PickUp St01_Bottle St01_Cut_Apple", 2, "1");
        m.st01_glove = s.Tap("St01_Glove");
        s.Tap("St01_Shelf_01");
        m.up_screen.sc01_shelf_02_open = s.Box("Sc01_Shelf_02");
        m.st01_knife = s.Tap("St01_Knife", "Sc01_Shelf_02_Open", on: false);
        m.st01_folk = s.Tap("St01_Folk", "Sc01_Shelf_02_Open");
        m.st01_up_shelf_02 = s.Obj("St01_Up_Shelf_02", "Sc01_Shelf_02_Close");
        m.st01_mark = s.Obj("St01_Mark");
        s.Tap("St01_Bottle");
        // Four apples, "St01_Apple_01" to "St01_Apple_04", each with its own TweenAlpha.
        m.st01_apples = Enumerable.Range(1, 4).Select(i => s.Sprite(s.Obj($"St01_Apple_{i:00}", "St01_Bottle")).AddComponent<TweenAlpha>()).ToArray();
        m.st01_apple_dummy = s.Obj("St01_Apple_Dummy", "St01_Bottle");
        m.st01_flip = s.Obj("St01_Flip", "St01_Bottle").AddComponent<Flip>();
        m.st01_flip.sensitivity = 0.5f;
        // Built disabled, unlike St03_Flip, which starts enabled.
        m.st01_flip.enabled = false;
        SceneBuilder.On(m.st01_flip, "flip_event", m.FlipTerminal);
        s.Tap("Up_Apple_01", "item_apple_01");

        // Dial lock on the closed shelf: three colour slots, checked on every turn; answer 213.
        m.st01_input_obj = s.Tap("St01_Input", "Sc01_Shelf_02_Close");
        m.st01_input = m.st01_input_obj.AddComponent<St01_Input>();
        var slots = Enumerable.Range(1, 3).Select(i => s.Sprite(s.Obj($"St01_Slot_{i:00}", "St01_Input"))).ToArray();
        SceneBuilder.Set(m.st01_input, "mode", St01_Input.Mode.Color);
        SceneBuilder.Set(m.st01_input, "input_objs", slots);
        // One dummy per slot, in the same order and named after it: "St01_Slot_01_Dummy".
        SceneBuilder.Set(m.st01_input, "input_dummys", slots.Select(o => s.Sprite(s.Obj(o.name + "_Dummy", "St01_Input"))).ToArray());
        SceneBuilder.Set(m.st01_input, "change_color", new[] { Color.white, Color.gray, new Color(1, 0, 0), new Color(0, 0, 1) });
        // Equal to the four entries of change_color.
        m.st01_input.input_max = 4;
        m.st01_input.autocheck = true;
        m.st01_input.answer_text = "213";
        SceneBuilder.On(m.st01_input, "clear", m.InputClear);
        // Each button gets its own i from Select: "St01_Btn_01" calls InputAction(0),
        // "St01_Btn_03" InputAction(2).
        m.st01_input_btns = Enumerable.Range(0, 3).Select(i => s.Sprite(s.Press($"St01_Btn_{i + 1:00}", () => m.InputAction(i), "St01_Input", collider3d: true))).ToArray();
    }
}
