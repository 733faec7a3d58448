using UnityEngine;

/// <summary>
/// The menu's sound component; MyMenuAudio maps its audio ids to these sound types.
/// </summary>
public class MySoundMenuManager : MonoBehaviour
{
    public enum SoundType
    {
        NONE,
        MENU_OPEN_WAITING,
        MENU_OPEN_PANEL,
        MENU_OPEN_POPUP,
        MENU_OPEN_ERROR,
        MENU_OPEN_SUCCESS
    }
}
