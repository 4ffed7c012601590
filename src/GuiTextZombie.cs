/*
 * Draws three fixed help labels for movement, running and extra-animation keys on every GUI pass.
 */
using System;
using UnityEngine;

[System.Serializable]
public class GuiTextZombie : MonoBehaviour {
    public virtual void OnGUI() {
        // Labels stack downward 20 pixels apart, each 300 by 20.
        GUI.Label(new Rect(10, 10, 300, 20), "Use the WASD keys  to move");
        GUI.Label(new Rect(10, 30, 300, 20), "Hold 'Shift' to run");
        GUI.Label(new Rect(10, 50, 300, 20), "Press the keys 1-5 to test extra animations");
    }

    public virtual void Main() {
    }
}
