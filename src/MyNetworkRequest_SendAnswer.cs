/*
 * Sends one answer to a survey question, tagged with the device UUID and status ENABLED, as JSON
 * nested inside message01. The reply is expected to echo an answer in the same form. A reply that
 * is null, blank, or deserializes to no answer reports code 0 on the send-answer panel, and a
 * valid one ends its request.
 */
using UnityEngine;
using UnityEngine.Networking;
using Newtonsoft.Json;

public class MyNetworkRequest_SendAnswer : MyNetworkClientRequest {
	private string surveyID;
	private string questionID;
	private string value;

	public MyNetworkRequest_SendAnswer(string surveyID, string questionID, string value) {
		this.waitingPanel = MyMenuManager.instance.panelClient_SendAnswer;
		this.requestID = 5;

		this.surveyID = surveyID;
		this.questionID = questionID;
		this.value = value;
	}

	////////////////
	// TX Request
	////////////////
	public override void StartRequest() {
		MyMenuManager.instance.OpenPanel (this.waitingPanel);
		this.waitingPanel.StartRequest ();
	}

	public override string GetRequest()
	{
		// Element to send
		MySurveyAnswer answer = new MySurveyAnswer ();
		answer.SurveyID = this.surveyID;
		answer.QuestionID = this.questionID;
		answer.UserID = MySystemManager.GetUUID ();
		answer.Value = this.value;
		answer.Status = "ENABLED"; // DISABLED
			
		// String to send
		string msg = JsonConvert.SerializeObject (answer);
		
		// Fill the request		
		MyNetworkMessage request = new MyNetworkMessage();
		request.message01 = msg;

		// Return
		return request.Serialize();
	}

	/// <summary>
	/// The demo builds the same answer as GetRequest and wraps it as the reply, so the parser sees
	/// an echo of what was sent.
	/// </summary>
	public override void DemoSolver() {
		//// Element to send
		MySurveyAnswer answer = new MySurveyAnswer ();
		answer.SurveyID = this.surveyID;
		answer.QuestionID = this.questionID;
		answer.UserID = MySystemManager.GetUUID ();
		answer.Value = this.value;
		answer.Status = "ENABLED"; // DISABLED

		// String to send
		string msg = JsonConvert.SerializeObject(answer);
		
		// Fill the response
		MyNetworkMessage response = new MyNetworkMessage ();
		response.message01 = msg;
		
		this.ElaborateResponse (response.Serialize());
	}

	//////////////
	// RX Response
	//////////////
	public override void ElaborateResponse(NetworkMessage netMsg) {
		if (netMsg == null) {
			this.waitingPanel.HandleError (0);
			return;
		}
		string resStr = netMsg.ReadMessage<NetworkSystem.StringMessage> ().value;
		if (MyUtils.IsStringBlank (resStr)) {
			this.waitingPanel.HandleError (0);
		} else {
			this.ElaborateResponse (resStr);
		}
	}

	private void ElaborateResponse(string msg) {
		MyNetworkMessage response = MyNetworkMessage.Deserialize (msg);
		
		if (MyUtils.IsStringBlank (response.message01)) {
			this.waitingPanel.HandleError (0);
		} else {
			MySurveyAnswer answer = JsonConvert.DeserializeObject<MySurveyAnswer> (response.message01);
			
			if (answer == null ) {
				this.waitingPanel.HandleError (0);
				return;
			}

			// Only SURVEY_001 answers are added to PanelClientSurvey's stored answers; for other
			// surveys the echo is checked and then dropped.
			if (this.surveyID.Equals ("SURVEY_001")) {
				PanelClientSurvey.AddAnswers(answer);
			}
			// Chiudi il pannello
			this.waitingPanel.EndRequest ();
		}
	}
	
	/// <summary>
	/// Every failure in this request uses error code 0.
	/// </summary>
	public override void HandleError() {
		this.waitingPanel.HandleError (0);
	}
}
