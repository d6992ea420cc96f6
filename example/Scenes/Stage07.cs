using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    static void Stage07(SceneBuilder s)
    {
        var m = s.Stage<Manager07>("TextUp St07_Storage item_flyer_02 item_memo_01 item_key_03 item_book_01 item_mask_01", 7, "0", "5");
        m.st07_flyer = s.Tap("St07_Flyer");
        m.st07_memo = s.Tap("St07_Memo");
        m.st07_hint = s.Sprite(s.Tap("St07_HintMemo"), false);
        m.st07_strage_open = s.Box("St07_Storage");
        m.st07_key = s.Tap("St07_Key", "St07_Storage_Open");
        m.st07_book = s.Tap("St07_Book", "St07_Storage_Open");
        m.st07_book_open = new[] { s.Tap("Up_Book_Open", "item_book_01", active: false), s.Tap("Up_Book_Close", "item_book_01", on: false) };
        s.Tap("St07_DoorLock");
        m.st07_mask = s.Tap("St07_Mask", "loc 6");

        // Colour dials, checked on every turn: on the closed storage (answer 301) and on the book (answer 023).
        m.st07_input_obj_01 = s.Obj("St07_Input_01", "St07_Storage_Close");
        m.st07_input_obj_02 = s.Tap("St07_Input_02", "item_book_01");
        // foreach gives each pass its own n, so the first lock clears with InputClear(1) and the
        // second with InputClear(2).
        foreach (var (obj, answer, n) in new[] { (m.st07_input_obj_01, "301", 1), (m.st07_input_obj_02, "023", 2) })
        {
            var dial = obj.AddComponent<St02_Input>();
            SceneBuilder.Set(dial, "mode", St02_Input.Mode.Color);
            // Names follow the lock: "St07_Input_01_Slot_01" through "St07_Input_02_Slot_03".
            SceneBuilder.Set(dial, "input_objs", Enumerable.Range(1, 3).Select(i => s.Sprite(s.Obj($"{obj.name}_Slot_{i:00}", obj.name))).ToArray());
            SceneBuilder.Set(dial, "change_color", new[] { Color.white, Color.gray, new Color(1, 0, 0), new Color(0, 0, 1) });
            dial.input_max = 4;
            dial.autocheck = true;
            // Answers are strings, so "023" keeps its leading zero.
            dial.answer_text = answer;
            SceneBuilder.On(dial, "clear", () => m.InputClear(n));
            // k copies i; button names run "St07_Input_01_Dial_01" to "St07_Input_01_Dial_03",
            // then the same for the book.
            for (var i = 0; i < 3; i++) { var k = i; s.Press($"{obj.name}_Dial_{i + 1:00}", () => dial.ToggleInput(k), obj.name); }
        }
    }
}
