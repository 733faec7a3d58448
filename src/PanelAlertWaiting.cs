/*
 * Waiting panel that mirrors messageText into its Text on each frame until OnActionDone has the
 * menu manager close it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelAlertWaiting : MyMenuPanel{	
	public Text message;

	public string messageText;

	public override void Open(){
		
	}
	
	public override void Close(){
		
	}


	void Update(){
		message.text = messageText;
	}

	public void OnActionDone(){
		MyMenuManager.instance.ClosePanel(this);
	}

}
