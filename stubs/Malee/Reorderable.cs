// Stand-in for the Malee inspector library: ReorderableArray<T> is a plain list here, and
// ReorderableAttribute only marks a field for the editor.
using System;
using System.Collections.Generic;

namespace Malee
{
    public class ReorderableArray<T> : List<T> { }

    public class ReorderableAttribute : Attribute { }
}
