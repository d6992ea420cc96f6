using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    static void Stage05(SceneBuilder s)
    {
        var m = s.Stage<Manager05>("TextUp Sc04_ShowCase St05_SetItems item_pouch_01 item_foundation_01 item_glass_01", 5, "0", "4");
        m.up_screen.sc04_showcase_open = s.Box("Sc04_ShowCase");
        m.st05_items = s.Tap("St05_Items", "Sc04_ShowCase_Open");
        m.st05_pouch = s.Tap("St05_Pouch");
        m.st05_glass = new[] { s.Tap("St05_Glass"), s.Obj("St05_Glass_02") };
        m.st05_set_glass = s.Sprite(s.Tap("St05_Set_Glass"), false);
        m.st05_up_pouch_open = new[] { s.Obj("St05_Pouch_Open", "item_pouch_01", false), s.Tap("St05_Pouch_Close", "item_pouch_01", on: false) };
        m.st05_foundation = s.Tap("St05_Foundation", "St05_Pouch_Open");

        // Colour dial on the closed showcase: three slots, checked by its OK button; answer 120.
        m.st05_input_obj_01 = s.Obj("St05_Input_01", "Sc04_ShowCase_Close");
        // The showcase lock reuses St04_Input; St05_Input_02 below is only for the pouch.
        var lock1 = m.st05_input_obj_01.AddComponent<St04_Input>();
        var slots1 = Enumerable.Range(1, 3).Select(i => s.Sprite(s.Obj($"St05_Slot_{i:00}", "St05_Input_01"))).ToArray();
        SceneBuilder.Set(lock1, "mode", St04_Input.Mode.Color);
        SceneBuilder.Set(lock1, "input_objs", slots1);
        SceneBuilder.Set(lock1, "change_color", new[] { Color.white, Color.gray, new Color(1, 0, 0), new Color(0, 0, 1) });
        lock1.input_max = 4;
        lock1.answer_text = "120";
        // The argument tells the two locks apart: 1 for the showcase, 2 for the pouch.
        SceneBuilder.On(lock1, "clear", () => m.InputClear(1));
        SceneBuilder.On(lock1, "faild", m.InputFaild);
        // n copies i, so "St05_Dial_01" turns slot 0 rather than every dial passing 3.
        for (var i = 0; i < 3; i++) { var n = i; s.Press($"St05_Dial_{i + 1:00}", () => lock1.ToggleInput(n), "St05_Input_01"); }
        s.Press("St05_Dial_Ok", () => lock1.ToggleInput(100), "St05_Input_01");

        // Keypad on the pouch: four colour slots, 10 checks, 11 resets; answer 1203. PushBtn walks
        // all twelve buttons; 4 to 9 have no slot and stay hidden.
        m.st05_input_obj_02 = s.Tap("St05_Input_02", "item_pouch_01");
        m.st05_input_02 = m.st05_input_obj_02.AddComponent<St05_Input_02>();
        SceneBuilder.Set(m.st05_input_02, "input_objs", Enumerable.Range(1, 4).Select(i => s.Sprite(s.Obj($"St05_Key_Slot_{i:00}", "St05_Input_02"))).ToArray());
        SceneBuilder.Set(m.st05_input_02, "change_colors", new[] { Color.white, new Color(1, 0, 0), new Color(0, 1, 0), new Color(0, 0, 1) });
        SceneBuilder.Set(m.st05_input_02, "check_sprites", new Sprite[] { null });
        m.st05_input_02.input_max = 4;
        m.st05_input_02.answer_text = "1203";
        SceneBuilder.On(m.st05_input_02, "clear", () => m.InputClear(2));
        SceneBuilder.On(m.st05_input_02, "faild", m.InputFaild);
        // Twelve buttons named from zero, "St05_Btn_00" to "St05_Btn_11", each passing its own i;
        // only 0 to 3, 10 and 11 start active, six in all.
        m.st05_input_btns = Enumerable.Range(0, 12).Select(i => s.Sprite(s.Press($"St05_Btn_{i:00}", () => m.InputAction(i), "St05_Input_02", active: i < 4 || i > 9, collider3d: true))).ToArray();
    }
}
