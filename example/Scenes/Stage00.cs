using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    static void Stage00(SceneBuilder s)
    {
    }
}
