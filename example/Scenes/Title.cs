/*
 * Builds the title and stage select scenes, and holds two helpers that add NGUI sprites. Title
 * wires its buttons to TitleManager and fills an NGUIActPackage with its frame and sprite. Select
 * makes eight numbered sets of button, number, new and clear marks for SelectManager.
 */
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    static void Title(SceneBuilder s)
    {
        var m = s.Manager<TitleManager>();
        m.title_base = s.Obj("Title_Base");
        m.title_frame = Fade(s.Obj("Title_Frame"));
        var frame = s.Obj("Btn_Frame");
        m.btn_frame = Fade(frame);
        m.btn_start = s.Press("BtnStart", m.BtnStart, "Btn_Frame", on: false);
        s.Press("BtnSelect", m.BtnSelect, "Btn_Frame");
        m.btn_report = Fade(s.Tap2D("Btn_Report", "Btn_Frame", on: false));
        m.btn_policy = Fade(s.Press("BtnPolicy", m.BtnPolicy, "Btn_Frame", on: false));

        var package = s.Obj("ActPackage");
        var page = s.Obj("ActPackage_Frame", "ActPackage");
        var sprite = s.Tap2D("ActPackage_Sprite", "ActPackage");
        // A box centred at (40, 400) and 1040 by 1600 in size, so it spans x from -480 to 560 and
        // y from -400 to 1200.
        sprite.GetComponent<Collider2D>().bounds = new Bounds(new Vector3(40, 400, 0), new Vector3(1040, 1600, 0));
        s.Press("ActPackageClose", m.ActPackageClose, "ActPackage_Frame");
        m.actpackage = package.AddComponent<NGUIActPackage>();
        SceneBuilder.Set(m.actpackage, "frame", page);
        SceneBuilder.Set(m.actpackage, "sprite", sprite.AddComponent<UIBasicSprite>());
        m.adescapebanner = s.Obj("AdEscapeBanner").AddComponent<AdEscapeBanner>();
    }

    static void Select(SceneBuilder s)
    {
        var m = s.Manager<SelectManager>();
        m.btn_select = Enumerable.Range(1, 8).Select(i => Sprite2D(s.Press($"BtnSelect_{i:00}", null, on: false))).ToArray();
        // The buttons are made with no action, then each gets one that passes its own object;
        // BtnHome is made after this loop, so it keeps its own action.
        foreach (var b in s.Buttons) { var obj = b.obj; b.action = () => m.BtnSelect(obj); }
        m.text_num = Enumerable.Range(1, 8).Select(i => Sprite2D(s.Obj($"Num_{i:00}"))).ToArray();
        m.text_new = Enumerable.Range(1, 8).Select(i => s.Obj($"New_{i:00}")).ToArray();
        m.text_clear = Enumerable.Range(1, 8).Select(i => s.Mark($"Clear_{i:00}", null, false)).ToArray();
        s.Press("BtnHome", m.BtnHome);
    }

    /// <summary>A UI_Fade over an NGUI sprite on the object.</summary>
    static UI_Fade Fade(GameObject go)
    {
        // The sprite goes on first, since UI_Fade.Init looks up a UIBasicSprite, which UI2DSprite
        // is.
        go.AddComponent<UI2DSprite>();
        return go.AddComponent<UI_Fade>();
    }

    static GameObject Sprite2D(GameObject go)
    {
        go.AddComponent<UI2DSprite>().color = Color.gray;
        return go;
    }
}
