/*
 * Client connection settings. Open copies the stored address and port into the input fields.
 * Connect writes the typed values back to the client manager and sends a ping. Update shows the
 * state of the connection test on every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelClientSettings : MyMenuPanel
{	
	public Text info;
	
	public InputField portAddress;
	public InputField ipAddress;
	
	public GameObject buttonConnect;
	public GameObject buttonDisconnect;
		
	public override void Open()
	{				
		portAddress.text = MyNetworkClientManager.instance.portAddress;
		ipAddress.text = MyNetworkClientManager.instance.ipAddress;
	}
		
	public override void Close()
	{
	}
	
	/// <summary>
	/// Polled every frame from connectionTestOk; both branches show Connect and hide Disconnect, so
	/// only the label text differs.
	/// </summary>
	private void Update()
	{
		if (MyNetworkClientManager.instance.connectionTestOk == true)
		{
			string toWrite = "Test Connessione Ok";

			info.text = toWrite;
			
			buttonConnect.SetActive(true);
			buttonDisconnect.SetActive(false);
						
		}
		else
		{
			string toWrite = "Test Connessione Fallito";
			
			info.text = toWrite;
			
			buttonConnect.SetActive(true);
			buttonDisconnect.SetActive(false);
		}
	}
	
	public void OnClick_Connect()
	{			
		// The typed strings are handed to the manager unparsed, and the ping request is sent only
		// after both are stored.
		MyNetworkClientManager.instance.SetAddressIP(this.ipAddress.text);
		MyNetworkClientManager.instance.SetAddressPort(this.portAddress.text);
		
		MyNetworkClientRequest.SendRequest_Ping();
	}
	
	public void OnClick_Close()
	{
		MyMenuManager.instance.ClosePanel(this);
	}

}
