using System;
using UnityEngine;

/// <summary>
/// The host's button: what the scene wires a tap on its object to. The action is handed the object
/// the button sits on, so a prefab's button acts on the copy it was instantiated with.
/// </summary>
public class Button : Component
{
    public Action<GameObject> onClick;
}
