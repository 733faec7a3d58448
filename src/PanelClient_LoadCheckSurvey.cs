/*
 * Waiting dialog for loading survey data. It uses a timestamp and a six-second limit checked in
 * Update. Start shows the spinner, a successful end closes the panel, and an error shows a message
 * and an Ok button that closes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelClient_LoadCheckSurvey : MyMenuPanelRequest
{
	public GameObject buttonOk;
	
	public Text message;

	public GameObject waitingIcon;

	public const int ERROR_CODE_SURVEY_NOT_AVAILABLE = 9999;
	
	public const int ERROR_CODE_GENERIC = 9998;

	/// <summary>
	/// Zero means idle; StartRequest sets it to the current time, and end, error, Open and Close
	/// clear it.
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
		// Example: started at 2.0 s, it times out on the first frame past 8.0 s and reports code
		// 0, which leaves the loading message unchanged.
		if (startRequestTime > 0 && Time.time - startRequestTime > timeout)
		{
			HandleError(0);
		}
	}
	
	public override void StartRequest()
   {
	   startRequestTime = Time.time;
		
		this.message.text = "Recupero le informazioni della Survey...";
	   
		this.waitingIcon.SetActive(true);
		this.buttonOk.SetActive(false);
   }
	
	public override void EndRequest()
	{
		// Success closes the panel at once, so the Ok button is only reached after an error.
		MyMenuManager.instance.ClosePanel (this);	   

		this.waitingIcon.SetActive(false);
		startRequestTime = 0;
	}
	
	public override void HandleError(int code)
	{
		if (code == ERROR_CODE_SURVEY_NOT_AVAILABLE)
		{
			this.message.text = "Survey attualmente non disponibile";
		}
		else if (code == ERROR_CODE_GENERIC)
		{
			this.message.text = "Errore di rete, si prega di riprovare";
		}

		this.waitingIcon.SetActive(false);
		this.buttonOk.SetActive(true);
		startRequestTime = 0;
	}

	public void OnClick_Ok()
	{
		MyMenuManager.instance.ClosePanel(this);
	}
	
}
