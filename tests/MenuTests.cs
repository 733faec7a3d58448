/*
 * Checks panel stacking and click gating in MyMenuManager, and the table that maps audio ids to
 * sound types in MyMenuAudio.
 */
using Xunit;

public class MenuTests
{
	[Fact]
	public void PanelsOpenCloseAndBlockClicksByPriority()
	{
		using (new App("server"))
		{
			MyMenuManager menu = App.Menu;
			// With three panels open, server settings is the active one and touch is off. The main
			// panel cannot take clicks, but the alert can even though it was opened before
			// settings.
			menu.OpenPanel(menu.panelMain);
			menu.OpenPanel(menu.panelAlertInfo);
			menu.OpenPanel(menu.panelServerSettings);
			Assert.True(menu.IsPanelActive(menu.panelServerSettings));
			Assert.False(menu.isTouchEnabled());
			Assert.False(menu.CanBeClicked(menu.panelMain));
			Assert.True(menu.CanBeClicked(menu.panelAlertInfo));

			// Clearing toDisableOnClose keeps server settings open through CloseAll. The alert
			// also stays open, while the main panel closes.
			menu.panelServerSettings.toDisableOnClose = false;
			menu.CloseAll();
			Assert.False(menu.IsPanelActive(menu.panelMain));
			Assert.True(menu.IsPanelActive(menu.panelServerSettings));
			Assert.True(menu.IsPanelActive(menu.panelAlertInfo));

			menu.ClosePanel(menu.panelAlertInfo);
			// Closing the alert restores touch and clicks on the main panel, and ClosePanel(null)
			// does not change that outcome.
			menu.ClosePanel(null);
			Assert.True(menu.isTouchEnabled());
			Assert.True(menu.CanBeClicked(menu.panelMain));
		}
	}

	[Fact]
	public void AudioIdsMapToSoundTypes()
	{
		Assert.Equal(MySoundMenuManager.SoundType.MENU_OPEN_WAITING, MyMenuAudio.GetType(MyMenuAudio.audioOpenWaiting));
		Assert.Equal(MySoundMenuManager.SoundType.MENU_OPEN_PANEL, MyMenuAudio.GetType(MyMenuAudio.audioOpenPanel));
		Assert.Equal(MySoundMenuManager.SoundType.MENU_OPEN_POPUP, MyMenuAudio.GetType(MyMenuAudio.audioOpenPopup));
		Assert.Equal(MySoundMenuManager.SoundType.MENU_OPEN_ERROR, MyMenuAudio.GetType(MyMenuAudio.audioOpenError));
		Assert.Equal(MySoundMenuManager.SoundType.MENU_OPEN_SUCCESS, MyMenuAudio.GetType(MyMenuAudio.audioOpenSuccess));
		// An id with no mapping, such as 99, yields SoundType.NONE.
		Assert.Equal(MySoundMenuManager.SoundType.NONE, MyMenuAudio.GetType(99));
	}
}
