using UnityEngine;

public static partial class Scenes
{
    static void Ending(SceneBuilder s)
    {
        var m = s.Stage<Ending>("TextUp", 1, "0");
        // Every frame is a hidden mark; Host prints "shown:" as each turns active.
        m.result_obj = s.Mark("Result", null, false);
        m.top_frame = s.Mark("Top_Frame", null, false);
        m.center_frame = s.Mark("Center_Frame", null, false);
        m.bottom_frame = s.Mark("Bottom_Frame", null, false);
        m.description_frame = s.Mark("Description_Frame", null, false);
    }
}
