/*
 * Main menu. Update refreshes either the server status box or the client status box on every
 * frame, depending on the network role flags. The buttons lead to the survey, interactive session
 * and clinical case flows, which differ by role: clients open waiting panels or send a request,
 * while servers open chooser panels or the server survey view.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelMain : MyMenuPanel
{
	public GameObject serverInfoContainer;
	public Text serverInfo;
	public GameObject serverIconOnline;
	public GameObject serverIconOffline;

	public GameObject clientInfoContainer;
	public Text clientInfo;
	public GameObject clientIconOnline;
	public GameObject clientIconOffline;

	public override void Open()
	{
	}

	public override void Close()
	{
	}
	
	void Update()
	{		
		// Server is checked first, so if both flags were set the server box wins; with neither
		// set, both containers keep whatever state they had.
		if (MySystemManager.NETWORK_IS_SERVER == true)
		{
			this.serverInfoContainer.SetActive(true);
			this.clientInfoContainer.SetActive(false);
			
			if (MyNetworkServerManager.instance.IsOnline() == true)
			{
				// The connected-client count is read every frame, so the text follows connections
				// as they change.
				string toWrite = "Ip Adress: " + MyNetworkServerManager.instance.ipAddress +
					"\nPort: " + MyNetworkServerManager.instance.portAddress +
					"\nClients Connected: " + MyNetworkServerManager.instance.ConnectedClients();

				this.serverInfo.text = toWrite;

				this.serverIconOnline.SetActive(true);
				this.serverIconOffline.SetActive(false);
			}
			else
			{
				string toWrite = "SERVER OFFLINE";

				this.serverInfo.text = toWrite;

				this.serverIconOnline.SetActive(false);
				this.serverIconOffline.SetActive(true);
			}
		}
		else if (MySystemManager.NETWORK_IS_CLIENT == true)
		{						
			this.serverInfoContainer.SetActive(false);
			this.clientInfoContainer.SetActive(true);
				
			if (MyNetworkClientManager.instance.connectionTestOk == true)
			{
				this.clientIconOnline.SetActive(true);
				this.clientIconOffline.SetActive(false);
							
				// Both client branches clear the info text, so only the icons show the test state.
				this.clientInfo.text = string.Empty;
			}
			else
			{				
				this.clientIconOnline.SetActive(false);
				this.clientIconOffline.SetActive(true);
								
				this.clientInfo.text = string.Empty;
			}
		}
	}

	public void OnClick_Survey()
	{
		if (MySystemManager.NETWORK_IS_CLIENT)
		{
			// Unlike the server branch, this panel is not closed here.
			MyNetworkClientRequest.SendRequest_AllQuestionsSurvey("SURVEY_001");
		}
		else
		{
			MyMenuManager.instance.ClosePanel(this);
			// The server opens results for the same fixed survey ID that the client requests.
			PanelServerSurvey.OpenPanelServerSurvey("SURVEY_001");			
		}
	}
	
	public void OnClick_SessioneInterattiva()
	{
		if (MySystemManager.NETWORK_IS_CLIENT)
		{
			MyMenuManager.instance.ClosePanel(this);
			MyMenuManager.instance.OpenPanel(MyMenuManager.instance.panelClientQuestionSessInt);
		}
		else
		{
			// APRO IL PANNELLO DA CUI AVVIARE / LANCIARE LA SESSIONE INTERATTIVA
			MyMenuManager.instance.ClosePanel(this);
			MyMenuManager.instance.OpenPanel(MyMenuManager.instance.panelServerChooseSessInt);			
		}
	}
	
	public void OnClick_CasiClinici()
	{
		if (MySystemManager.NETWORK_IS_CLIENT)
		{
			MyMenuManager.instance.ClosePanel(this);
			MyMenuManager.instance.OpenPanel(MyMenuManager.instance.panelClientQuestionCC);
		}
		else
		{
			// APRO IL PANNELLO DA CUI AVVIARE / LANCIARE UN CASO CLINICO SPECIFICO			
			MyMenuManager.instance.ClosePanel(this);
			MyMenuManager.instance.OpenPanel(MyMenuManager.instance.panelServerChooseCC);
		}
	}
	
	/// <summary>
	/// The settings panels open without this panel being closed.
	/// </summary>
	public void OnClick_OpenClientSettings()
	{
		MyMenuManager.instance.OpenPanel(MyMenuManager.instance.panelClientSettings);
	}
	
	public void OnClick_OpenServerSettings()
	{
		MyMenuManager.instance.OpenPanel(MyMenuManager.instance.panelServerSettings);
	}

}
