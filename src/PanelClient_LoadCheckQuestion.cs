/*
 * Waiting dialog for fetching a question. StartRequest records the start time, shows the spinner
 * and hides Ok. EndRequest closes the panel, and HandleError shows a message and the Ok button.
 * Update turns a request older than the timeout into an error.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelClient_LoadCheckQuestion : MyMenuPanelRequest
{
	public GameObject buttonOk;
	
	public Text message;

	public GameObject waitingIcon;

	public const int ERROR_CODE_QUESTION_NOT_AVAILABLE = 9999;
	
	public const int ERROR_CODE_GENERIC = 9998;

	/// <summary>
	/// Zero means no request is pending, which turns off the timeout check in Update.
	/// </summary>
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
		// Example: a request started at 10.0 s fails on the first frame after 16.0 s; code 0
		// matches neither branch of HandleError, so the message text is left as it was.
		if (startRequestTime > 0 && Time.time - startRequestTime > timeout)
		{
			HandleError(0);
		}
	}
	
	public override void StartRequest()
   {
	   startRequestTime = Time.time;
	   
	   this.message.text = "Recupero domanda in corso...";	   
	   
		this.waitingIcon.SetActive(true);
		this.buttonOk.SetActive(false);
   }
	
	public override void EndRequest()
	{
		MyMenuManager.instance.ClosePanel (this);	   

		this.waitingIcon.SetActive(false);
		startRequestTime = 0;
	}
	
	public override void HandleError(int code)
	{
		if (code == ERROR_CODE_QUESTION_NOT_AVAILABLE)
		{
			this.message.text = "Nessuna domanda attualmente disponibile";
		}
		else if (code == ERROR_CODE_GENERIC)
		{
			this.message.text = "Errore di rete, si prega di riprovare";
		}

		this.waitingIcon.SetActive(false);
		this.buttonOk.SetActive(true);
		// Reset so that Update does not raise the error again on later frames.
		startRequestTime = 0;
	}

	public void OnClick_Ok()
	{
		MyMenuManager.instance.ClosePanel(this);
	}
	
}
