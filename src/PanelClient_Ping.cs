/*
 * Waiting dialog for the connection test. StartRequest shows the spinner and starts the timeout
 * clock. EndRequest reports the result from connectionTestOk and HandleError reports a failure.
 * The panel stays open until Ok is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelClient_Ping : MyMenuPanelRequest
{
	public GameObject buttonOk;
	
	public Text message;

	public GameObject waitingIcon;

	public const int ERROR_CODE_GENERIC = 9998;

	private float startRequestTime = 0;
	private int timeout = 6;

	public override void Open()
	{
		startRequestTime = 0;
	}

	public override void Close()
	{
		startRequestTime = 0;
	}
	
	void Update()
	{
		// Example: started at 3.0 s, it times out on the first frame past 9.0 s.
		if (startRequestTime > 0 && Time.time - startRequestTime > timeout)
		{
			HandleError(0);
		}
	}
	
	public override void StartRequest()
   {
	   startRequestTime = Time.time;
	   
	   this.message.text = "Inizio test della connessione";
	   
		this.waitingIcon.SetActive(true);
		this.buttonOk.SetActive(false);
   }
	
	public override void EndRequest()
	{
		// A completed request is not enough by itself; the message depends on the manager's test
		// flag.
		if (MyNetworkClientManager.instance.connectionTestOk)
		{
			this.message.text = "Test Effettuato con successo";
		}
		else
		{
			this.message.text = "Impossibile connecttersi al server";
		}
		
		this.buttonOk.SetActive(true);
		this.waitingIcon.SetActive(false);
		startRequestTime = 0;
	}
	
	public override void HandleError(int code)
	{
		// The code is ignored, so a timeout and a server error show the same text.
		this.message.text = "Impossibile connettersi al server. Controllare l'indirizzo e riprovare";

		this.buttonOk.SetActive(true);
		this.waitingIcon.SetActive(false);
		startRequestTime = 0;
	}

	public void OnClick_Ok()
	{
		MyMenuManager.instance.ClosePanel(this);
	}
	
}
