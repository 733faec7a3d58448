/*
 * Client waiting panel for interactive sessions: Continue asks the network layer to check for an
 * open question, passing this panel, and Home returns to the main panel.
 */
using UnityEngine;

public class PanelClientQuestionSessInt : MyMenuPanel
{		
	public override void Open()
	{
	}
		
	public override void Close()
	{
	}


	public void OnClick_Continue()
	{
		MyNetworkClientRequest.SendRequest_CheckOpenQuestion(this);
	}
	
	public void OnClick_Home()
	{
		MyMenuManager.instance.ClosePanel(this);
		MyMenuManager.instance.OpenPanel(MyMenuManager.instance.panelMain);
	}

}
