/*
 * Asks for the question currently open for this device and shows it in PanelQuestion as a single
 * question, adding the user's last answer when the reply carries one. toReturnTo is the panel
 * PanelQuestion returns to; it closes only if PanelQuestion.OpenQuestion accepts the question,
 * while the loading panel is closed either way, directly rather than through EndRequest. In demo
 * mode, static counters step through fixed clinical-case and interactive-session questions, so
 * each demo call returns the next question in a cycle.
 */
using UnityEngine;
using UnityEngine.Networking;
using Newtonsoft.Json;

public class MyNetworkRequest_CheckOpenQuestion : MyNetworkClientRequest {
	private MyMenuPanel toReturnTo;
	/// <summary>
	/// These are static, so the demo position carries over between request instances: demoCCCount
	/// picks the clinical case and demoCC_Q_Count the question within it.
	/// </summary>
	private static int demoCCCount;
	private static int demoCC_Q_Count;

	public MyNetworkRequest_CheckOpenQuestion(MyMenuPanel toReturnTo) {
		this.waitingPanel = MyMenuManager.instance.panelClient_LoadCheckQuestion;
		this.requestID = 4;
		this.toReturnTo = toReturnTo;
	}

	////////////////
	// TX Request
	////////////////
	public override void StartRequest() {
		MyMenuManager.instance.OpenPanel (waitingPanel);
		waitingPanel.StartRequest ();
	}

	public override string GetRequest()
	{
		MyNetworkMessage request = new MyNetworkMessage();
		request.message01 = MySystemManager.GetUUID ();
		return request.Serialize();
	}

	public override void DemoSolver() {
        string surveyID = string.Empty;
        string questionID = "Question_001";
        // CASO CLINICO
        if (MyMenuManager.instance.IsPanelActive (MyMenuManager.instance.panelClientQuestionCC) == true)
        {
            // Clinical cases cycle through 3, 2 and 2 questions. The first three calls give
            // CASO_CLINICO_01 Question_001 to Question_003, then the case counter moves to 1 and
            // the question counter resets. After CASO_CLINICO_03 Question_002 both counters return
            // to 0.
            if (demoCCCount == 0)
            {
                surveyID = "CASO_CLINICO_01";
                if (demoCC_Q_Count == 0) { questionID = "Question_001"; demoCC_Q_Count++; }
                else if (demoCC_Q_Count == 1) { questionID = "Question_002"; demoCC_Q_Count++; }
                else { questionID = "Question_003"; demoCC_Q_Count = 0; demoCCCount++; }
            }
            else if (demoCCCount == 1)
            {
                surveyID = "CASO_CLINICO_02";
                if (demoCC_Q_Count == 0) { questionID = "Question_001"; demoCC_Q_Count++; }
                else { questionID = "Question_002"; demoCC_Q_Count = 0; demoCCCount++; }
            }
            else
            {
                surveyID = "CASO_CLINICO_03";
                if (demoCC_Q_Count == 0) { questionID = "Question_001"; demoCC_Q_Count++; }
                else { questionID = "Question_002"; demoCC_Q_Count = 0; demoCCCount = 0; }
            }
        }
        // SESSIONE INTERATTIVA
        else
        {
            surveyID = "SESSIONE_INTERATTIVA_01";
            // The session ID depends on the demo flag. Either way demoSessIntCount steps through
            // Question_001 to Question_006 and wraps to 0 after the sixth call.
            if (MySystemManager.IS_DEMO_WITH_MONITORAGGIO == false) { surveyID = "SESSIONE_INTERATTIVA_02"; }
            if (demoSessIntCount == 0) { questionID = "Question_001"; demoSessIntCount++; }
            else if (demoSessIntCount == 1) { questionID = "Question_002"; demoSessIntCount++; }
            else if (demoSessIntCount == 2) { questionID = "Question_003"; demoSessIntCount++; }
            else if (demoSessIntCount == 3) { questionID = "Question_004"; demoSessIntCount++; }
            else if (demoSessIntCount == 4) { questionID = "Question_005"; demoSessIntCount++; }
            else { questionID = "Question_006"; demoSessIntCount = 0; }
        }

        // The chosen question comes from the local server database and is returned in message01
        // with message02 left empty, so demo mode never shows a last answer.
        MySurveyQuestion checkedQuestion = MyServerDBManager.instance.GetQuestionInSurvey(surveyID, questionID);
        string question = JsonConvert.SerializeObject(checkedQuestion);

		// Fill the response
		MyNetworkMessage response = new MyNetworkMessage ();
		response.message01 = question;
		this.ElaborateResponse (response.Serialize());
	}

	//////////////
	// RX Response
	//////////////
	public override void ElaborateResponse(NetworkMessage netMsg) {
		// A null or blank reply reports ERROR_CODE_GENERIC. A blank message01 reports
		// ERROR_CODE_QUESTION_NOT_AVAILABLE.
		if (netMsg == null) {
			this.waitingPanel.HandleError (PanelClient_LoadCheckQuestion.ERROR_CODE_GENERIC);
			return;
		}
		string resStr = netMsg.ReadMessage<NetworkSystem.StringMessage> ().value;
		if (MyUtils.IsStringBlank (resStr)) {
			this.waitingPanel.HandleError (PanelClient_LoadCheckQuestion.ERROR_CODE_GENERIC);
		} else {
			this.ElaborateResponse (resStr);
		}
	}

	private void ElaborateResponse(string msg) {
		MyNetworkMessage response = MyNetworkMessage.Deserialize (msg);
		
		if (MyUtils.IsStringBlank (response.message01)) {
			this.waitingPanel.HandleError (PanelClient_LoadCheckQuestion.ERROR_CODE_QUESTION_NOT_AVAILABLE);
		} else {
			MySurveyQuestion currentQuestion = JsonConvert.DeserializeObject<MySurveyQuestion> (response.message01);
			MySurveyAnswer lastAnswer = null;
			// message02 is optional, and when it is blank lastAnswer stays null.
			if (!MyUtils.IsStringBlank (response.message02)) {
				lastAnswer = JsonConvert.DeserializeObject<MySurveyAnswer> (response.message02);
			}
			
			// Apri il pannello per l'utente
			if (PanelQuestion.OpenQuestion (toReturnTo, currentQuestion, PanelQuestion.TYPE_SINGLE_QUESTION, lastAnswer)) {
				// When OpenQuestion returns false, the previous panel stays on screen.
				MyMenuManager.instance.ClosePanel (toReturnTo);
			}
			
			// Chiudi il pannello
			MyMenuManager.instance.ClosePanel (this.waitingPanel);
		}
	}

	public override void HandleError() {
		this.waitingPanel.HandleError (PanelClient_LoadCheckQuestion.ERROR_CODE_QUESTION_NOT_AVAILABLE);
	}

    private static int demoSessIntCount = 0;
}
