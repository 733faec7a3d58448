/*
 * Server-side control panel for one survey, chosen through SURVEY_ID before opening. It loads the
 * survey's questions from the server database into up to questionButtons.Length slots and switches
 * between a summary view and one selected question. Voting state lives on MyServerDBManager: a
 * whole-survey flag used only by SURVEY_001, and a single question open to votes for other
 * surveys, so opening one question replaces any other. Results are recomputed on each click and
 * every five seconds in Update, and result navigation hands off to PanelQuestionResult with a
 * zero-based position.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelServerSurvey : MyMenuPanel {
	/// <summary>
	/// Null means the summary view, and the refresh, results and voting methods all branch on it.
	/// </summary>
	private MySurveyQuestion questionSelected;
	public PanelServerSurvey_QuestionButton[] questionButtons;
	/// <summary>
	/// Must be set before Open runs; OpenPanelServerSurvey assigns it first and then opens the
	/// panel.
	/// </summary>
	public string SURVEY_ID = string.Empty;
	private List<MySurveyQuestion> allQuestions;

	public GameObject summarySelected;
	public GameObject summaryNotSelected;

	public Text questionTitle;
	public Text questionText;
	public Text questionResults;

	public GameObject openVotationButton;
	public GameObject closeVotationButton;
	public GameObject votationInactiveButton;

	private float lastCheck;
	/// <summary>
	/// Seconds between automatic refreshes of the results text in Update.
	/// </summary>
	private int secondRefreshTimer = 5;

	public static void OpenPanelServerSurvey(string surveyID) {
		MyMenuManager.instance.panelServerSurvey.SURVEY_ID = surveyID;
		MyMenuManager.instance.OpenPanel(MyMenuManager.instance.panelServerSurvey);
	}

	public override void Open () {
		// Questions beyond the number of buttons are not shown. With 8 buttons and 10 questions,
		// slots 0 to 7 get the first eight questions.
		this.allQuestions = MyServerDBManager.instance.GetAllQuestionInSurvey( SURVEY_ID );

		// Populate the slots for the survey
		for (int i=0; i < this.questionButtons.Length; i++) {
			if (i < this.allQuestions.Count) {
				this.questionButtons [i].SetQuestion (this.allQuestions [i]);
				this.questionButtons [i].gameObject.SetActive (true);
			} else {
				this.questionButtons [i].gameObject.SetActive (false);
			}
		}

		RefreshGraphics ();
		UpdateResults ();

		// Resetting lastCheck to 0 makes Update refresh on the next frame once the game has run
		// for more than five seconds.
		lastCheck = 0;
	}

	public override void Close () {
		
	}

	public void RefreshGraphics() {
		// Configure the summary screen
		if (this.questionSelected == null) {
			// Per the code, summarySelected is the object shown when nothing is selected, and
			// summaryNotSelected is shown when a question is.
			this.summarySelected.SetActive (true);
			this.summaryNotSelected.SetActive (false);
			string txt = "- Cliccare a sinistra per selezionare la domanda\n" +
				"- Cliccare sui bottoni sottostanti per:\n" +
				"  - Aprire la votazione: gli utenti potranno rispondere alla domanda \n" +
				"  - Chiudere la votazione: gli utenti non visualizzeranno più la domanda \n" +
				"  - Visualizzare i risultati\n" +
				"  - Cancellare i risultati odierni relativi alla domanda selezionata";
			
			// For SURVEY_001 the buttons follow the whole-survey flag, and the listed session and
			// clinical-case IDs show only the inactive button. Any other ID leaves the title, text
			// and voting buttons unchanged.
			if (this.SURVEY_ID.Equals ("SURVEY_001")) {
				
				this.questionTitle.text = "SURVEY";
				string stringaVotazione_SOLO = "APERTE";
				if (MyServerDBManager.instance.surveyOpenForVotations == false) {
					stringaVotazione_SOLO = "CHIUSE";

					this.openVotationButton.SetActive (true);
					this.closeVotationButton.SetActive (false);
					this.votationInactiveButton.SetActive (false);
				} else {

					this.openVotationButton.SetActive (false);
					this.closeVotationButton.SetActive (true);
					this.votationInactiveButton.SetActive (false);
				}
				this.questionText.text = "VOTAZIONI : " + stringaVotazione_SOLO +
					"\n\n- Cliccare sui bottoni sottostanti per:\n" +
					"  - Aprire la votazione: gli utenti potranno rispondere alla domanda \n" +
					"  - Chiudere la votazione: gli utenti non visualizzeranno più la domanda \n" +
					"  - Visualizzare i risultati\n" +
					"  - Cancellare i risultati odierni";





			} else if (this.SURVEY_ID.Equals ("SESSIONE_INTERATTIVA_01")) {
				this.questionTitle.text = "SESSIONE INTERATTIVA - MONITORAGGIO";
				this.questionText.text = txt;

				this.openVotationButton.SetActive (false);
				this.closeVotationButton.SetActive (false);
				this.votationInactiveButton.SetActive (true);
			} else if (this.SURVEY_ID.Equals ("SESSIONE_INTERATTIVA_02")) {
				this.questionTitle.text = "SESSIONE INTERATTIVA - ADERENZA";
				this.questionText.text = txt;

				this.openVotationButton.SetActive (false);
				this.closeVotationButton.SetActive (false);
				this.votationInactiveButton.SetActive (true);
			} else if (this.SURVEY_ID.Equals ("CASO_CLINICO_01")) {
				this.questionTitle.text = "CASO CLINICO 1";
				this.questionText.text = txt;

				this.openVotationButton.SetActive (false);
				this.closeVotationButton.SetActive (false);
				this.votationInactiveButton.SetActive (true);
			} else if (this.SURVEY_ID.Equals ("CASO_CLINICO_02")) {
				this.questionTitle.text = "CASO CLINICO 2";
				this.questionText.text = txt;

				this.openVotationButton.SetActive (false);
				this.closeVotationButton.SetActive (false);
				this.votationInactiveButton.SetActive (true);
			} else if (this.SURVEY_ID.Equals ("CASO_CLINICO_03")) {
				this.questionTitle.text = "CASO CLINICO 3";
				this.questionText.text = txt;

				this.openVotationButton.SetActive (false);
				this.closeVotationButton.SetActive (false);
				this.votationInactiveButton.SetActive (true);
			}
		} else {
			this.summarySelected.SetActive (false);
			this.summaryNotSelected.SetActive (true);

			this.questionTitle.text = this.questionSelected.QuestionTitle;
			this.questionText.text = this.questionSelected.QuestionTxt;

			// Reset so that Update refreshes the results again on the next frame.
			lastCheck = 0;
			// SURVEY_001 questions can't be opened individually, so only the inactive button is
			// shown.
			if (this.SURVEY_ID.Equals ("SURVEY_001")) {

				this.openVotationButton.SetActive (false);
				this.closeVotationButton.SetActive (false);
				this.votationInactiveButton.SetActive (true);
			} else {

				// A question counts as open only if both its SurveyID and QuestionID match the one
				// stored on the server database.
				if (MyServerDBManager.instance.questionOpenToVotations != null
				    && this.questionSelected.SurveyID.Equals (MyServerDBManager.instance.questionOpenToVotations.SurveyID)
				    && this.questionSelected.QuestionID.Equals (MyServerDBManager.instance.questionOpenToVotations.QuestionID)) {

					this.openVotationButton.SetActive (false);
					this.closeVotationButton.SetActive (true);
					this.votationInactiveButton.SetActive (false);
				} else {

					this.openVotationButton.SetActive (true);
					this.closeVotationButton.SetActive (false);
					this.votationInactiveButton.SetActive (false);
				}
			}
		}
	}

	public void UpdateResults() {
		if (this.SURVEY_ID != null && this.questionSelected == null) {
			// In summary view only SURVEY_001 shows a result, and other surveys clear the text.
			if (this.SURVEY_ID.Equals ("SURVEY_001") == false) {
				this.questionResults.text = string.Empty;
				return;
			}
			// Survey
			List<MySurveyAnswer> allAnswers = MyServerDBManager.instance.GetAnswersToSurvey (this.SURVEY_ID);
			List<string> allUsers = new List<string> ();
			for (int i = 0; i < allAnswers.Count; i++) {
				if (allUsers.Contains (allAnswers [i].UserID) == false) {
					allUsers.Add (allAnswers [i].UserID);
				}
			}
			int count = 0;
			// Counts users whose number of answers equals the number of questions. Example: with 3
			// questions, a user with 3 answers counts and one with 2 does not, giving 1.
			for (int i = 0; i < allUsers.Count; i++) {
				List<MySurveyAnswer> tmpAllAnswersForUser = MyServerDBManager.instance.GetAnswerSurveyByUser (this.SURVEY_ID, allUsers [i]);
				if (tmpAllAnswersForUser.Count == this.allQuestions.Count) {
					count++;
				}
			}
			
			this.questionResults.text = "Hanno risposto a tutte le domande in : " + count;
		} else {
			List<MySurveyAnswer> allAnswers = MyServerDBManager.instance.GetAnswersToQuestion (this.questionSelected.SurveyID, this.questionSelected.QuestionID);
			
			if (this.SURVEY_ID.Equals ("SURVEY_001")) {

				this.openVotationButton.SetActive (false);
				this.closeVotationButton.SetActive (false);
				this.votationInactiveButton.SetActive (true);

				this.questionResults.text = "Voti ricevuti: " + allAnswers.Count;
			} else {

				// For an open question this branch leaves the buttons to RefreshGraphics, and for
				// a closed one it also sets them back to show the open button.
				if (MyServerDBManager.instance.questionOpenToVotations != null
				    && this.questionSelected.SurveyID.Equals (MyServerDBManager.instance.questionOpenToVotations.SurveyID)
				    && this.questionSelected.QuestionID.Equals (MyServerDBManager.instance.questionOpenToVotations.QuestionID)) {
					this.questionResults.text = "Votazione Aperta - Voti ricevuti: " + allAnswers.Count;
				} else {

					this.openVotationButton.SetActive (true);
					this.closeVotationButton.SetActive (false);
					this.votationInactiveButton.SetActive (false);

					this.questionResults.text = "Votazione Chiusa - Voti ricevuti: " + allAnswers.Count;
				}
			}	
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Time.time is in seconds, so while the panel updates, the results refresh at most once
		// every secondRefreshTimer seconds.
		if (Time.time - lastCheck > secondRefreshTimer) {
			UpdateResults ();
			lastCheck = Time.time;
		}
	}


	// OnClick

	public bool IsQuestionSelected(MySurveyQuestion q) {
		if (this.questionSelected == null || q == null) {
			return false;
		}
		// Only QuestionID is compared, so a question with the same ID in another survey also
		// counts as selected.
		return q.QuestionID.Equals (this.questionSelected.QuestionID);
	}

	public void OnClick_Summary() {
		this.questionSelected = null;

		RefreshGraphics ();
		UpdateResults ();
	}

	public void OnClick_Question(MySurveyQuestion q) {
		this.questionSelected = q;

		RefreshGraphics ();
		UpdateResults ();
	}

	/// <summary>
	/// In summary view only SURVEY_001 changes the flag. A selected question becomes the single
	/// open question and replaces any other.
	/// </summary>
	public void OnClickOpenVotations() {
		if (this.questionSelected == null) {
			if (this.SURVEY_ID.Equals ("SURVEY_001")) {
				
				MyServerDBManager.instance.surveyOpenForVotations = true;
			}
		} else {
			MyServerDBManager.instance.questionOpenToVotations = this.questionSelected;
		}

		this.RefreshGraphics ();
		this.UpdateResults ();
	}

	public void OnClickCloseVotations() {
		if (this.questionSelected == null) {
			if (this.SURVEY_ID.Equals ("SURVEY_001")) {
				MyServerDBManager.instance.surveyOpenForVotations = false;
			}
		} else {
			// This clears whichever question is open, not only the selected one.
			MyServerDBManager.instance.questionOpenToVotations = null;
		}

		this.RefreshGraphics ();
		this.UpdateResults ();
	}

	/// <summary>
	/// TYPE_SINGLE_QUESTION starts from the selected question. TYPE_PART_OF_SURVEY is used from the
	/// summary and starts at the first button's question.
	/// </summary>
	public void OnClickOpenShowResults() {
		int startType = PanelQuestion.TYPE_SINGLE_QUESTION;
		MySurveyQuestion q = this.questionSelected;
		// Survey
		if (q == null) {
			startType = PanelQuestion.TYPE_PART_OF_SURVEY;
			// In summary view the results start from the first slot's question.
			q = this.questionButtons [0].question;
		}
		this.ShowResults (q, startType);
	}

	public void OnClickEraseAllData() {
		// questionToEraseData is null in summary view.
		MyMenuManager.instance.panelAlertConfirmEraseData.SURVEY_ID = this.SURVEY_ID;
		MyMenuManager.instance.panelAlertConfirmEraseData.questionToEraseData = this.questionSelected;
		MyMenuManager.instance.OpenPanel (MyMenuManager.instance.panelAlertConfirmEraseData);
	}

	public void OnClick_Home() {
		// Clearing the selection first means the next Open starts at the summary.
		this.questionSelected = null;
		
		MyMenuManager.instance.ClosePanel (this);
		MyMenuManager.instance.OpenPanel (MyMenuManager.instance.panelMain);
	}

	public void OpenNext(MySurveyQuestion qOpened) {
		for (int i = 0; i < allQuestions.Count; i++) {
			// Does nothing on the last question or when the ID isn't found. Navigation always uses
			// TYPE_PART_OF_SURVEY.
			if (allQuestions [i].QuestionID.Equals (qOpened.QuestionID) && i < allQuestions.Count - 1) {
				ShowResults (allQuestions [i + 1], PanelQuestion.TYPE_PART_OF_SURVEY);
				return;
			}
		}
	}

	/// <summary>
	/// Mirrors OpenNext: it does nothing on the first question or when the ID isn't found.
	/// </summary>
	public void OpenPrev(MySurveyQuestion qOpened) {		
		for (int i = 0; i < allQuestions.Count; i++) {
			if (allQuestions [i].QuestionID.Equals (qOpened.QuestionID) && i > 0) {
				ShowResults (allQuestions [i - 1], PanelQuestion.TYPE_PART_OF_SURVEY);
				return;
			}
		}
	}

	public void ShowResults(MySurveyQuestion qToOpen, int type) {
		// progressive is the zero-based index in allQuestions and stays 0 if the ID isn't found.
		// Example: opening the third of four questions passes 2 and 4.
		int progressive = 0;

		for (int i = 0; i < allQuestions.Count; i++) {
			if (allQuestions [i].QuestionID.Equals (qToOpen.QuestionID)) {
				progressive = i;
				break;
			}
		}

		// This panel closes before the result panel opens.
		MyMenuManager.instance.ClosePanel (this);
		PanelQuestionResult.OpenQuestion (qToOpen, type, progressive, allQuestions.Count);
	}
}
