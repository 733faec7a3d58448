/*
 * Server chooser for clinical cases: each numbered button closes this panel and opens the server
 * survey view for a fixed case ID, and Home returns to the main panel.
 */
using UnityEngine;

public class PanelServerChooseCC : MyMenuPanel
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
		PanelServerSurvey.OpenPanelServerSurvey("CASO_CLINICO_01");
	}
	
	public void OnClick_Button_02()
	{
		MyMenuManager.instance.ClosePanel(this);	
		PanelServerSurvey.OpenPanelServerSurvey("CASO_CLINICO_02");
	}
	
	public void OnClick_Button_03()
	{
		MyMenuManager.instance.ClosePanel(this);	
		PanelServerSurvey.OpenPanelServerSurvey("CASO_CLINICO_03");
	}
			
	public void OnClick_Home()
	{
		MyMenuManager.instance.ClosePanel(this);
		MyMenuManager.instance.OpenPanel(MyMenuManager.instance.panelMain);
	}
	
}
