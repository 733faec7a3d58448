/*
 * Dialog for sending an answer. Start, end and error each update the message, the spinner and the
 * Ok button. isError remembers a failure, so that Ok tells the question panel to move on only
 * after a success.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelClient_SendAnswer : MyMenuPanelRequest
{
	public GameObject buttonOk;
	
	public Text message;

	public GameObject waitingIcon;

	public const int ERROR_CODE_GENERIC = 9998;
	
	/// <summary>
	/// Cleared by Open and StartRequest, and set by HandleError, including through the timeout path
	/// in Update.
	/// </summary>
	public bool isError = false;

	private float startRequestTime = 0;
	private int timeout = 6;

	public override void Open()
	{
		isError = false;
		startRequestTime = 0;
	}

	public override void Close()
	{
		startRequestTime = 0;
	}
	
	void Update()
	{
		if (startRequestTime > 0 && Time.time - startRequestTime > timeout)
		{
			HandleError(0);
		}
	}
	
	public override void StartRequest()
   {
	   startRequestTime = Time.time;
	   
		this.isError = false;
		this.message.text = "Invio risposta...";
				
		this.buttonOk.SetActive(false);
		this.waitingIcon.SetActive(true);
   }
	
	public override void EndRequest()
	{
	   this.message.text = "Risposta Inviata con successo";


		this.buttonOk.SetActive(true);
		this.waitingIcon.SetActive(false);
		startRequestTime = 0;
	}
	
	public override void HandleError(int code)
	{
		this.message.text = "Errore durante l'invio.\nControllare la connessione e riprovare.";
		this.isError = true;

		this.buttonOk.SetActive(true);
		this.waitingIcon.SetActive(false);
		startRequestTime = 0;
	}

	public void OnClick_Ok()
	{
		// On failure Ok just closes this dialog, which leaves the question panel and its selection
		// in place.
		if (isError == false)
		{
			MyMenuManager.instance.panelQuestion.OnClick_AnswerSubmittedCorrectly();
		}

		MyMenuManager.instance.ClosePanel(this);
	}
	
}
