/*
 * Loads one survey's questions together with the user's earlier answers, sending the survey ID and
 * this device's UUID. On success it stores both on PanelClientSurvey, swaps the main panel for the
 * survey panel and ends the waiting request. An empty question payload or a transport error
 * reports the survey as not available.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using Newtonsoft.Json;

public class MyNetworkRequest_AllQuestionsSurvey : MyNetworkClientRequest {
	private string surveyID;

	public MyNetworkRequest_AllQuestionsSurvey(string surveyID) {
		this.waitingPanel = MyMenuManager.instance.panelClient_LoadCheckSurvey;
		this.requestID = 3;
		this.surveyID = surveyID;
	}

	////////////////
	// TX Request
	////////////////
	public override void StartRequest() {
		MyMenuManager.instance.OpenPanel (waitingPanel);
		this.waitingPanel.StartRequest ();
	}

	public override string GetRequest()
	{
		MyNetworkMessage request = new MyNetworkMessage();
		request.message01 = this.surveyID;
		request.message02 = MySystemManager.GetUUID ();
		return request.Serialize();
	}

	public override void DemoSolver() {
		// The demo copies the survey's questions from the local server database into an array and
		// pairs them with an empty answer array, so the user appears to have answered nothing yet.
		List<MySurveyQuestion> demoAll = MyServerDBManager.instance.GetAllQuestionInSurvey (this.surveyID);
		MySurveyQuestion[] tmpQ = new MySurveyQuestion[demoAll.Count];

		for (int i = 0; i < demoAll.Count; i++) {
			tmpQ [i] = demoAll [i];
		}
		string question = JsonConvert.SerializeObject (tmpQ);

		MySurveyAnswer[] tmpA = new MySurveyAnswer[0];
		
		// Fill the response
		MyNetworkMessage response = new MyNetworkMessage ();
		response.message01 = question;
		response.message02 = JsonConvert.SerializeObject (tmpA);
		this.ElaborateResponse (response.Serialize());
	}

	//////////////
	// RX Response
	//////////////
	public override void ElaborateResponse(NetworkMessage netMsg) {
		// A null or blank reply reports ERROR_CODE_GENERIC. A blank message01 reports
		// ERROR_CODE_SURVEY_NOT_AVAILABLE.
		if (netMsg == null) {
			this.waitingPanel.HandleError (PanelClient_LoadCheckSurvey.ERROR_CODE_GENERIC);
			return;
		}
		string resStr = netMsg.ReadMessage<NetworkSystem.StringMessage> ().value;
		if (MyUtils.IsStringBlank (resStr)) {
			this.waitingPanel.HandleError (PanelClient_LoadCheckSurvey.ERROR_CODE_GENERIC);
		} else {
			this.ElaborateResponse (resStr);
		}
	}

	private void ElaborateResponse(string msg) {
		MyNetworkMessage response = MyNetworkMessage.Deserialize (msg);
		
		// A blank message01 counts as survey not available, even if message02 holds answers.
		if (MyUtils.IsStringBlank (response.message01)) {
			this.waitingPanel.HandleError (PanelClient_LoadCheckSurvey.ERROR_CODE_SURVEY_NOT_AVAILABLE);
		} else {
			// Domande
			MySurveyQuestion[] questions = JsonConvert.DeserializeObject<MySurveyQuestion[]> (response.message01);
			PanelClientSurvey.SURVEY_QUESTIONS = questions;
			// Risposte dell'utente (ultima riposta alla singola domanda)
			MySurveyAnswer[] answers = JsonConvert.DeserializeObject<MySurveyAnswer[]> (response.message02);
			PanelClientSurvey.SetAnswers (answers);

			// Apri il pannello per l'utente
			MyMenuManager.instance.ClosePanel (MyMenuManager.instance.panelMain);
			// The survey panel is open before EndRequest runs on the loading panel.
			MyMenuManager.instance.OpenPanel (MyMenuManager.instance.panelClientSurvey);

			// Chiudi il pannello
			this.waitingPanel.EndRequest ();
		}
	}

	/// <summary>
	/// A transport failure reports the same code as a blank survey, not the generic code.
	/// </summary>
	public override void HandleError() {
		this.waitingPanel.HandleError (PanelClient_LoadCheckSurvey.ERROR_CODE_SURVEY_NOT_AVAILABLE);
	}
}
