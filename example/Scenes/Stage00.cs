using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    static void Stage00(SceneBuilder s)
    {
        var m = s.Stage<Manager00>("item_dummy_01", 2, "1");
        m.dummy = s.Obj("Dummy");
        // Parented under Dummy, so pressable only while Dummy is active.
        s.Press("GetTest", m.GetTest, "Dummy");
        s.Press("UseTest", m.UseTest);
    }
}
