/*
 * Keeps one scene-wide instance that owns every menu panel, registers them in a fixed-index array
 * on Awake, and routes opening and closing through OpenPanel and ClosePanel. A panel is shown by
 * calling its Open and then activating its GameObject, and hidden by calling Close and then
 * deactivating it only if it is flagged toDisableOnClose. Input gating compares panel priorities
 * across the registry, and the two alert panels are handled apart: they block touch while active
 * and CloseAll leaves them alone. Other classes reach panels through the static instance, so Awake
 * must have run before they use it.
 */
using UnityEngine;

/// <summary>
/// Unity adds a MySoundMenuManager to this GameObject if one is missing.
/// </summary>
[RequireComponent(typeof(MySoundMenuManager))]
public class MyMenuManager : MonoBehaviour {
	///////////////////////////////////////////////////////////////////////////////////////////////
	/// PARTE DI CONFIGURAZIONE /// (NECESSARIO RIAVVIO QUANDO SI CAMBIa)
	///////////////////////////////////////////////////////////////////////////////////////////////

	private int totalPanels = 19;


	// Screen Shot
	public HiResScreenShots_02 screenShotCamera;

	///////////////////////////////////////////////////////////////////////////////////////////////
	/// PARTE DI MANAGER /// (NON è NECESSARIO TENER TRACCIA)
	///////////////////////////////////////////////////////////////////////////////////////////////
	[System.NonSerialized]
	public MyMenuPanel[] panels;

	// Splash
	public PanelSplashscreen panelSplashScreen;

	// Menu
	public PanelAlertInfo panelAlertInfo;
	public PanelAlertWaiting panelAlertWaiting;

	public PanelMain panelMain;
	public PanelClientSettings panelClientSettings;
	public PanelServerSettings panelServerSettings;
	public PanelQuestion panelQuestion;

	public PanelClient_Ping panelClient_Ping;
	public PanelClient_LoadCheckQuestion panelClient_LoadCheckQuestion;
	public PanelClient_LoadCheckSurvey panelClient_LoadCheckSurvey;
	public PanelClient_SendAnswer panelClient_SendAnswer;
	public PanelClientQuestionCC panelClientQuestionCC;
	public PanelClientQuestionSessInt panelClientQuestionSessInt;
	public PanelClientSurvey panelClientSurvey;

	public PanelServerSurvey panelServerSurvey;
	public PanelQuestionResult panelQuestionResult;
	public PanelServerChooseSessInt panelServerChooseSessInt;
	public PanelServerChooseCC panelServerChooseCC;
	public PanelAlertConfirmEraseData panelAlertConfirmEraseData;

	///////////////////////////////////////////////////////////////////////////////////////////////
	/// PARTE DI METODI
	///////////////////////////////////////////////////////////////////////////////////////////////
	public static MyMenuManager instance;

	void Awake () {
		MyMenuManager.instance = this;

		// totalPanels must be at least 19 to hold the slots 0 to 18 filled below.
		this.panels = new MyMenuPanel[this.totalPanels];

		this.panels [0] = this.panelAlertInfo;
		this.panels [1] = this.panelAlertWaiting;
		this.panels [2] = this.panelSplashScreen;
		this.panels [3] = this.panelMain;
		this.panels [4] = this.panelClientSettings;
		this.panels [5] = this.panelServerSettings;
		this.panels [6] = this.panelQuestion;

		this.panels [7] = this.panelClient_Ping;
		this.panels [8] = this.panelClient_LoadCheckQuestion;
		this.panels [9] = this.panelClient_LoadCheckSurvey;
		this.panels[10] = this.panelClient_SendAnswer;
		this.panels[11] = this.panelClientSurvey;
		this.panels[12] = this.panelClientQuestionSessInt;
		this.panels[13] = this.panelClientQuestionCC;

		this.panels [14] = this.panelServerSurvey;
		this.panels [15] = this.panelQuestionResult;
		this.panels [16] = this.panelServerChooseSessInt;
		this.panels [17] = this.panelServerChooseCC;
		this.panels [18] = this.panelAlertConfirmEraseData;
	}

	public void OpenPanel(MyMenuPanel panel) {
		if (panel == null) {
			return;
		}

		// Open runs before the GameObject is activated, so on a first opening the panel's Open
		// executes while the object is still inactive.
		panel.Open ();
		panel.gameObject.SetActive (true);
	}

	public void ClosePanel(MyMenuPanel panel) {
		if (panel == null) {
			return;
		}

		panel.Close ();

		// Panels without toDisableOnClose stay active after Close, so IsPanelActive keeps
		// reporting them as open.
		if (panel.toDisableOnClose == true) {
			panel.gameObject.SetActive (false);
		}
	}

	public bool IsPanelActive(MyMenuPanel panel) {
		if (panel == null) {
			return false;
		}

		// activeSelf reads only this object's own flag, unlike the isActiveAndEnabled used in
		// CanBeClicked, which also needs active parents and an enabled component.
		return panel.gameObject.activeSelf;
	}

	public bool isTouchEnabled() {
		return !isAnAlertActive ();
	}

	public void OpenAlert(string message) {
		this.panelAlertInfo.messageText = message;
		this.OpenPanel (this.panelAlertInfo);
	}

	public void OpenAlertWaiting(string message) {
		this.panelAlertWaiting.messageText = message;
		this.OpenPanel (this.panelAlertWaiting);
	}

	/// <summary>
	/// Returns false as soon as another active panel has a strictly higher priority, and equal
	/// priorities don't block. Example: a priority-1 panel gives false while a priority-2 alert is
	/// active, and true when the only other active panel also has priority 1.
	/// </summary>
	public bool CanBeClicked(MyMenuPanel panel) {

		for (int i = 0; i < this.panels.Length; i++) {
			if (panel == this.panels [i]) {
				continue;
			}

			if (this.panels [i].isActiveAndEnabled == false) {
				continue;
			}

			if (panel.priority < this.panels [i].priority) {
				return false;
			}
		}

		return true;
	}

	public bool isAnAlertActive() {
		return this.panelAlertInfo.isActiveAndEnabled || this.panelAlertWaiting.isActiveAndEnabled;
	}

	public void CloseAll() {
		// Starting at 2 skips the alert panels in slots 0 and 1.
		for (int i = 2; i < this.panels.Length; i++) {
			this.ClosePanel (this.panels[i]);
		}
	}
}
