using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    static void Stage03(SceneBuilder s)
    {
        var m = s.Stage<Manager03>("TextUp Sc00_ShoeBox item_wetsuit_01 item_shoes_01 item_key_02 item_glove_02 item_goggle_01 item_newspaper_01", 3, "1");
        m.st03_newspaper = s.Tap("St03_NewsPaper");
        s.Tap("St03_KeyLock");
        m.up_screen.sc00_shoebox_open = s.Box("Sc00_ShoeBox");
        m.st03_shoes = s.Tap("St03_Shoes", "Sc00_ShoeBox_Open");
        m.st03_wetsuit = new[] { s.Tap("St03_WetSuit", "loc 2"), s.Obj("St03_WetSuit_02", "loc 2") };
        m.st03_glove = new[] { s.Tap("St03_Glove", "loc 2"), s.Obj("St03_Glove_02", "loc 2") };
        m.st03_goggle = s.Tap("St03_Goggle", "loc 2");
        m.st03_key_fall = Enumerable.Range(1, 2).Select(i => s.Sprite(s.Obj($"St03_Key_Fall_{i:00}", "item_shoes_01")).AddComponent<TweenAlpha>()).ToArray();
        // Starts enabled, unlike St01_Flip in Stage01.
        m.st03_flip = s.Obj("St03_Flip", "item_shoes_01").AddComponent<St03_Flip>();
        m.st03_flip.sensitivity = 0.5f;
        SceneBuilder.On(m.st03_flip, "flip_event", m.FlipShoes);

        // Dial lock on the closed shoe box: three dials of ten steps, checked by its check button; answer 270.
        m.st03_input_obj = s.Tap("St03_Input", "Sc00_ShoeBox_Close");
        var dial = m.st03_input_obj.AddComponent<St03_Input>();
        SceneBuilder.Set(dial, "mode", St03_Input.Mode.Rotation);
        SceneBuilder.Set(dial, "input_objs", Enumerable.Range(1, 3).Select(i => s.Obj($"St03_Dial_{i:00}", "St03_Input")).ToArray());
        // Ten steps of 36 degrees, 0 to 324; an eleventh would be 360, the same as 0.
        SceneBuilder.Set(dial, "change_transform", Enumerable.Range(0, 10).Select(i => new Vector3(0, 0, 36 * i)).ToArray());
        dial.input_max = 10;
        dial.answer_text = "270";
        SceneBuilder.On(dial, "clear", m.InputClear);
        // n copies i: the closures would otherwise share the one loop variable, and every button
        // would call ToggleInput(3).
        for (var i = 0; i < 3; i++) { var n = i; s.Press($"St03_Btn_{i + 1:00}", () => dial.ToggleInput(n), "St03_Input"); }
        // 100 is no dial index, those being 0 to 2.
        s.Press("St03_Btn_Check", () => dial.ToggleInput(100), "St03_Input");
    }
}
