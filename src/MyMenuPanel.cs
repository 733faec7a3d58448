/*
 * Base component that subclasses extend to implement opening and closing.
 */
using UnityEngine;

public abstract class MyMenuPanel : MonoBehaviour {
    public int priority;
    public abstract void Open();
    public abstract void Close();

    /// <summary>
    /// Unity skips serializing this, so each instance starts at true.
    /// </summary>
    [System.NonSerialized]
    public bool toDisableOnClose = true;
}
