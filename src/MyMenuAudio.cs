/*
 * Maps the integer menu-audio IDs declared here onto MySoundMenuManager sound types, so callers
 * can keep a plain int and turn it into a sound later.
 */
using UnityEngine;

public class MyMenuAudio {
	// Global
	public const int audioOpenWaiting = 0;
	public const int audioOpenPanel = 1;
	public const int audioOpenPopup = 2;
	public const int audioOpenError = 3;
	public const int audioOpenSuccess = 4;

	/// <summary>
	/// An ID outside 0 to 4 fails every check and yields SoundType.NONE; for example GetType(7)
	/// returns NONE.
	/// </summary>
	public static MySoundMenuManager.SoundType GetType(int idAudio) {
		if (idAudio == MyMenuAudio.audioOpenWaiting) {
			return MySoundMenuManager.SoundType.MENU_OPEN_WAITING;
		}
		if (idAudio == MyMenuAudio.audioOpenPanel) {
			return MySoundMenuManager.SoundType.MENU_OPEN_PANEL;
		}
		if (idAudio == MyMenuAudio.audioOpenPopup) {
			return MySoundMenuManager.SoundType.MENU_OPEN_POPUP;
		}
		if (idAudio == MyMenuAudio.audioOpenError) {
			return MySoundMenuManager.SoundType.MENU_OPEN_ERROR;
		}
		if (idAudio == MyMenuAudio.audioOpenSuccess) {
			return MySoundMenuManager.SoundType.MENU_OPEN_SUCCESS;
		}

		return MySoundMenuManager.SoundType.NONE;
	}
}
