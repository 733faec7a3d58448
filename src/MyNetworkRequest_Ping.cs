/*
 * Tests the connection. Any reply, whatever its content, sets connectionTestOk to true and ends
 * the ping panel's request; an error sets it to false and reports code 0. Both outcomes close the
 * waiting alert.
 */
using UnityEngine;
using UnityEngine.Networking;
using Newtonsoft.Json;

public class MyNetworkRequest_Ping : MyNetworkClientRequest {
	public MyNetworkRequest_Ping() {
		this.waitingPanel = MyMenuManager.instance.panelClient_Ping;
		this.requestID = 1;
	}

	////////////////
	// TX Request
	////////////////
	public override void StartRequest() {
		// The ping panel is shown only while client settings are open, but its StartRequest runs
		// in every case.
		if (MyMenuManager.instance.IsPanelActive (MyMenuManager.instance.panelClientSettings)) {
			MyMenuManager.instance.OpenPanel (this.waitingPanel);
		}
		this.waitingPanel.StartRequest ();
	}

	public override string GetRequest()
	{
		MyNetworkMessage request = new MyNetworkMessage();
		request.message01 = "ping";
		return request.Serialize();
	}

	public override void DemoSolver() {
		this.ElaborateResponse (string.Empty);
	}

	//////////////
	// RX Response
	//////////////
	public override void ElaborateResponse(NetworkMessage message) {
		// The message content is ignored, and the demo path takes the same route with an empty
		// string.
		this.ElaborateResponse (string.Empty);
	}
	
	private void ElaborateResponse(string msg) {
		MyMenuManager.instance.ClosePanel (MyMenuManager.instance.panelAlertWaiting);
		MyNetworkClientManager.instance.connectionTestOk = true;
		this.waitingPanel.EndRequest ();
	}

	public override void HandleError() {
		MyMenuManager.instance.ClosePanel (MyMenuManager.instance.panelAlertWaiting);
		MyNetworkClientManager.instance.connectionTestOk = false;
		this.waitingPanel.HandleError (0);
	}
}
