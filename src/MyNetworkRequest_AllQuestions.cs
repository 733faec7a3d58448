/*
 * Requests the full question list, stores the parsed array on the client DB manager and ends the
 * waiting request on the loading panel. On error an alert appears only if the client settings
 * panel is open.
 */
using UnityEngine;
using UnityEngine.Networking;
using Newtonsoft.Json;

public class MyNetworkRequest_AllQuestions : MyNetworkClientRequest {
	public MyNetworkRequest_AllQuestions() {
		this.waitingPanel = MyMenuManager.instance.panelClient_LoadCheckQuestion;
		this.requestID = 2;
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
		request.message01 = "allQuestion";
		return request.Serialize();
	}

	public override void DemoSolver() {
		MyNetworkMessage response = new MyNetworkMessage ();
		// The demo reply wraps the locally held question JSON in message01, where a server reply
		// carries it, and runs it through the same string parser.
		response.message01 = MyDataManager.instance.jsonQuestionDataString;
		this.ElaborateResponse (response.Serialize());
	}

	//////////////
	// RX Response
	//////////////
	public override void ElaborateResponse(NetworkMessage netMsg) {
		// The reply body is read as a StringMessage, and its value is parsed as a serialized
		// MyNetworkMessage.
		string resStr = netMsg.ReadMessage<NetworkSystem.StringMessage> ().value;
		this.ElaborateResponse (resStr);
	}

	private void ElaborateResponse(string msg) {
		MyNetworkMessage response = MyNetworkMessage.Deserialize (msg);
		
		MySurveyQuestion[] allQuestions = JsonConvert.DeserializeObject<MySurveyQuestion[]> (response.message01);
		
		MyClientDBManager.instance.allQuestions = allQuestions;

		this.waitingPanel.EndRequest ();
	}

	public override void HandleError() {
		if (MyMenuManager.instance.IsPanelActive (MyMenuManager.instance.panelClientSettings)) {
			string title = "Errore di connessione";
			string text = "Controllare la connessione alla rete e riprovare.";
			PanelAlertInternalManager.ShowAlertMessage (title, text);
		}
	}
}
