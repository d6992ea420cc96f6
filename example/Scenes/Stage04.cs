using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    static void Stage04(SceneBuilder s)
    {
        var m = s.Stage<Manager04>("TextUp Sc03_Garbage item_calendar_01 item_servant_01 item_flyer_01 item_candle_01 item_umbrella_01 item_candle_02 item_tape_01 item_umbrella_02", 3, "1", "2");
        m.st04_calendar = s.Tap("St04_Calendar");
        m.st04_servant = s.Tap("St04_Servant");
        m.st04_flyer = s.Tap("St04_Flyer");
        m.up_screen.sc03_garbage_open = s.Box("Sc03_Garbage");
        m.st04_candlestick = s.Tap("St04_CandleStick", "Sc03_Garbage_Open");
        m.st04_umbrella = s.Tap("St04_Umbrella", "Sc03_Garbage_Open", on: false);
        m.st04_tape = s.Tap("St04_Tape", active: false);
        // Order is base, candle, base, candle; only indexes 1 and 3 take taps.
        m.st04_candle = new[] { s.Obj("St04_Candle_01_Base"), s.Tap("St04_Candle_01"), s.Obj("St04_Candle_02_Base"), s.Tap("St04_Candle_02") };
        m.st04_bath = s.Sprite(s.Tap("St04_Bath"), false);
        s.Tap("Up_Umbrella_01", "item_umbrella_01");
        s.Tap("Up_Tape_01", "item_tape_01");

        // Picture lock on the closed garbage can: four slots of four pictures, checked by OK; answer 3102.
        m.st04_input_obj = s.Tap("St04_Input", "Sc03_Garbage_Close");
        m.st04_input = m.st04_input_obj.AddComponent<St04_Input>();
        var slots = Enumerable.Range(1, 4).Select(i => s.Sprite(s.Obj($"St04_Slot_{i:00}", "St04_Input"))).ToArray();
        // Each slot has its own SpriteController with four pictures, "picture_0" to "picture_3",
        // matching input_max.
        foreach (var slot in slots) SceneBuilder.Set(slot.AddComponent<SpriteController>(), "sprites", Enumerable.Range(0, 4).Select(i => new Sprite("picture_" + i)).ToArray());
        SceneBuilder.Set(m.st04_input, "mode", St04_Input.Mode.Sprite);
        SceneBuilder.Set(m.st04_input, "input_objs", slots);
        m.st04_input.input_max = 4;
        m.st04_input.answer_text = "3102";
        SceneBuilder.On(m.st04_input, "clear", m.InputClear);
        SceneBuilder.On(m.st04_input, "faild", m.InputFaild);
        // n copies i, so "St04_Btn_01" toggles slot 0 and not the loop's final 4.
        for (var i = 0; i < 4; i++) { var n = i; s.Press($"St04_Btn_{i + 1:00}", () => m.st04_input.ToggleInput(n), "St04_Input"); }
        // OK calls InputAction with no argument, unlike the indexed buttons of other stages.
        m.st04_input_ok = s.Sprite(s.Press("St04_Input_Ok", m.InputAction, "St04_Input", collider3d: true));
    }
}
