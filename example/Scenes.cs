// The scene table: for each scene, the objects its scripts reference or tap by name, with their
// components, place and starting state, the fields the inspector sets and the buttons wired to
// the methods a Unity scene wires them to. No art and no layout. Each scene is built in its own
// file under Scenes/.
using System;
using System.Collections.Generic;

public static partial class Scenes
{
    public static readonly Dictionary<string, Action<SceneBuilder>> Table = new Dictionary<string, Action<SceneBuilder>>
    {
        ["Title"] = Title,
        ["Select"] = Select,
        ["Stage01"] = Stage01,
    };
}
