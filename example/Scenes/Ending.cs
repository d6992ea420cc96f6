using UnityEngine;

public static partial class Scenes
{
    static void Ending(SceneBuilder s)
    {
        var m = s.Stage<Ending>("TextUp", 1, "0");
        m.result_obj = s.Obj("Result", null, false);
        m.top_frame = s.Obj("Top_Frame", null, false);
        m.center_frame = s.Obj("Center_Frame", null, false);
        m.bottom_frame = s.Obj("Bottom_Frame", null, false);
        m.description_frame = s.Obj("Description_Frame", null, false);
    }
}
