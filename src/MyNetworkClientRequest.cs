/*
 * Base for the client's network requests. Each subclass picks a waiting panel and an ID, builds
 * its JSON request in GetRequest, parses the reply in ElaborateResponse or reports failure in
 * HandleError, and can build a local reply in DemoSolver. The static helpers create a request and
 * pass it to the client manager's request manager.
 */
using UnityEngine;
using UnityEngine.Networking;

public abstract class MyNetworkClientRequest {
	/// <summary>
	/// Subclass constructors set it, from 1 for ping to 5 for sending an answer.
	/// </summary>
	public int requestID;
	public MyMenuPanelRequest waitingPanel;

	/////////////
	// TX Client
	/////////////
	public abstract void StartRequest();
	public abstract string GetRequest();
	public abstract void DemoSolver();

	/////////////
	// RX Client
	/////////////
    public abstract void ElaborateResponse(NetworkMessage message);
	public abstract void HandleError();

	/////////////
	// Utils
	/////////////
	public static void SendRequest_AllQuestions() {
		// The request constructors read MyMenuManager.instance, so these helpers need the menu
		// manager to have run Awake.
		MyNetworkRequest_AllQuestions request = new MyNetworkRequest_AllQuestions();
		MyNetworkClientManager.instance.requestManager.StartRequest (request);
	}

	public static void SendRequest_AllQuestionsSurvey(string surveyID) {
		MyNetworkRequest_AllQuestionsSurvey request = new MyNetworkRequest_AllQuestionsSurvey (surveyID);
		MyNetworkClientManager.instance.requestManager.StartRequest(request);
	}

	public static void SendRequest_CheckOpenQuestion(MyMenuPanel toReturnTo) {
		MyNetworkRequest_CheckOpenQuestion request = new MyNetworkRequest_CheckOpenQuestion (toReturnTo);
		MyNetworkClientManager.instance.requestManager.StartRequest (request);
	}

	public static void SendRequest_Ping() {
		MyNetworkRequest_Ping request = new MyNetworkRequest_Ping ();
		MyNetworkClientManager.instance.requestManager.StartRequest (request);
	}

	public static void SendRequest_Answer(string surveyID, string questionID, string value) {
		MyNetworkRequest_SendAnswer request = new MyNetworkRequest_SendAnswer (surveyID, questionID, value);
		MyNetworkClientManager.instance.requestManager.StartRequest (request);
	}
}
