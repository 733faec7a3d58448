/*
 * Server chooser for interactive sessions: buttons one and two close this panel and open the
 * server survey view for fixed session IDs, and Home returns to the main panel.
 */
using UnityEngine;

public class PanelServerChooseSessInt : MyMenuPanel
{		
	public override void Open()
	{
	}
		
	public override void Close()
	{
	}
	
	
	public void OnClick_Button_01()
	{
		MyMenuManager.instance.ClosePanel(this);	
		
		PanelServerSurvey.OpenPanelServerSurvey("SESSIONE_INTERATTIVA_01");
	}
	
	public void OnClick_Button_02()
	{
		MyMenuManager.instance.ClosePanel(this);	
		PanelServerSurvey.OpenPanelServerSurvey("SESSIONE_INTERATTIVA_02");
	}
	
	public void OnClick_Button_03()
	{
		
	}
			
	public void OnClick_Home()
	{
		MyMenuManager.instance.ClosePanel(this);
		MyMenuManager.instance.OpenPanel(MyMenuManager.instance.panelMain);
	}
	
}
