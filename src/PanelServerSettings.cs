/*
 * Server settings. Open copies the stored port into the input field. The start and stop buttons
 * call the server manager, with the typed port when starting. Update rewrites the status text and
 * swaps the two buttons on every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelServerSettings : MyMenuPanel
{	
	public Text info;
	
	public InputField portAddress;
	
	public GameObject buttonStartServer;
	public GameObject buttonStopServer;
		
	public override void Open()
	{				
		portAddress.text = MyNetworkServerManager.instance.portAddress;
	}
		
	public override void Close()
	{
	}
	
	private void Update()
	{
		// Polled every frame, so the text follows the server state without any callback; only the
		// heading and the button visibility differ between the two states.
		if (MyNetworkServerManager.instance.IsOnline() == true)
		{
			string toWrite = "SERVER ONLINE" +

				"\n\n" +

				"Ip Adress: " + MyNetworkServerManager.instance.ipAddress +
				"\nPort: " + MyNetworkServerManager.instance.portAddress +
				"\nClients Connected: " + MyNetworkServerManager.instance.ConnectedClients();
						
			info.text = toWrite;
			
			buttonStartServer.SetActive(false);
			buttonStopServer.SetActive(true);									
		}
		else
		{
			string toWrite = "SERVER OFFLINE" +

				"\n\n" +

				"Ip Adress: " + MyNetworkServerManager.instance.ipAddress +
				"\nPort: " + MyNetworkServerManager.instance.portAddress +
				"\nClients Connected: " + MyNetworkServerManager.instance.ConnectedClients();

			info.text = toWrite;
			
			buttonStartServer.SetActive(true);
			buttonStopServer.SetActive(false);
		}
	}
	
	public void OnClick_StopServer()
	{		
		MyNetworkServerManager.instance.StopHostCustom();
	}
	
	public void OnClick_StartServer()
	{
		// The port is passed as the raw typed string.
		MyNetworkServerManager.instance.StartServerCustom(this.portAddress.text);
	}
	
	public void OnClick_Close()
	{
		MyMenuManager.instance.ClosePanel(this);
	}

}
