/*
 * Alert panel that copies messageText into its Text on each frame and has the menu manager close
 * it when OK is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelAlertInfo : MyMenuPanel{	
	
	public Text message;
	public string messageText;
	

	public PanelAlertInfo(){
		
	}
	

	public override void Open(){
		

	}
	
	public override void Close(){
		
	}
	

	void Update(){
		message.text = messageText;

	}


	
	
	public virtual void OnButton_OK(){
		MyMenuManager.instance.ClosePanel(this);
		
	}



}
