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
        ["Stage00"] = Stage00,
        ["Stage01"] = Stage01,
        ["Stage02"] = Stage02,
        ["Stage03"] = Stage03,
        ["Stage04"] = Stage04,
        ["Stage05"] = Stage05,
        ["Stage06"] = Stage06,
        ["Stage07"] = Stage07,
        ["Stage08"] = Stage08,
        ["Ending"] = Ending,
    };
}
