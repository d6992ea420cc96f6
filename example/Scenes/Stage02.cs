using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    static void Stage02(SceneBuilder s)
    {
    }
}
