using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    static void Stage06(SceneBuilder s)
    {
        var m = s.Stage<Manager06>("TextUp Sc05_Toolbox item_butterfly_01 item_parts_01", 6, "0", "5");
        m.st06_butterfly = s.Tap("St06_butterfly");
        m.up_screen.sc05_toolbox_open = s.Box("Sc05_Toolbox");
        m.st06_parts = s.Tap("St06_Parts", "Sc05_Toolbox_Open");
        m.st06_cloth_obj = Enumerable.Range(1, 4).Select(i => s.Obj($"St06_Cloth_{i:00}")).ToArray();
        m.st06_cloth_ui = new[] { new Sprite("cloth_a"), new Sprite("cloth_b"), new Sprite("cloth_none_01"), new Sprite("cloth_none_02") };
        m.st06_inputshow = s.Tap("St06_InputShow", active: false);
        m.st06_flash = s.Obj("St06_Flash", active: false);
        s.Tap("Sc00_Portrait");

        // Colour dial on the closed toolbox: three slots, checked on every turn; answer 112.
        m.st06_input_obj_01 = s.Obj("St06_Input_01", "Sc05_Toolbox_Close");
        // St02_Input again, the type the dials of stages 2 and 7 use.
        var lock1 = m.st06_input_obj_01.AddComponent<St02_Input>();
        SceneBuilder.Set(lock1, "mode", St02_Input.Mode.Color);
        SceneBuilder.Set(lock1, "input_objs", Enumerable.Range(1, 3).Select(i => s.Sprite(s.Obj($"St06_Slot_{i:00}", "St06_Input_01"))).ToArray());
        SceneBuilder.Set(lock1, "change_color", new[] { Color.white, Color.gray, new Color(1, 0, 0), new Color(0, 0, 1) });
        lock1.input_max = 4;
        lock1.autocheck = true;
        lock1.answer_text = "112";
        SceneBuilder.On(lock1, "clear", () => m.InputClear(1));
        // n copies i, so each dial turns its own slot, 0 to 2.
        for (var i = 0; i < 3; i++) { var n = i; s.Press($"St06_Dial_{i + 1:00}", () => lock1.ToggleInput(n), "St06_Input_01"); }

        // Outfit panel: two pictures (three each), checked by OK; 11 is outfit A, 22 outfit B (once).
        m.st06_input_obj_02 = s.Obj("St06_Input_02", active: false);
        m.st06_input_02 = m.st06_input_obj_02.AddComponent<St06_Input_02>();
        // The lambda reads m.st06_input_02 at press time; "St06_Outfit_01" toggles input 0,
        // "St06_Outfit_02" input 1.
        var outfits = Enumerable.Range(1, 2).Select(i => s.Sprite(s.Press($"St06_Outfit_{i:00}", () => m.st06_input_02.ToggleInput(i - 1), "St06_Input_02", collider3d: true))).ToArray();
        // Three pictures each, "St06_Outfit_01_0" to "St06_Outfit_01_2", matching input_max.
        foreach (var o in outfits) SceneBuilder.Set(o.AddComponent<SpriteController>(), "sprites", Enumerable.Range(0, 3).Select(k => new Sprite(o.name + "_" + k)).ToArray());
        SceneBuilder.Set(m.st06_input_02, "mode", St06_Input_02.Mode.Sprite);
        SceneBuilder.Set(m.st06_input_02, "input_objs", outfits);
        m.st06_input_02.input_max = 3;
        m.st06_input_02.answer_text_01 = "11";
        m.st06_input_02.answer_text_02 = "22";
        // "clear" and "clear2" reach InputClear(2) and InputClear(3); the dial above uses 1.
        SceneBuilder.On(m.st06_input_02, "clear", () => m.InputClear(2));
        SceneBuilder.On(m.st06_input_02, "clear2", () => m.InputClear(3));
        SceneBuilder.On(m.st06_input_02, "faild", m.InputFaild);
        m.st06_input_ok = s.Sprite(s.Press("St06_Input_Ok", m.InputAction, "St06_Input_02", collider3d: true));
    }
}
