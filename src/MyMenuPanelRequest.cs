using UnityEngine;

/// <summary>
/// A panel shown while a request is pending. Request classes call StartRequest, then EndRequest on
/// success or HandleError with one of the codes below.
/// </summary>
public abstract class MyMenuPanelRequest : MyMenuPanel {
	//////////////
	// Richiesta
	//////////////
	public abstract void StartRequest();

	//////////////
	// Risposta
	//////////////

	// Questo metodo è richiamato quando si risolve
	public abstract void EndRequest();

	// Questo metodo è richiamato quando non si risolve e c'è bisogno di gestire la mancata risposta
	// Le info di riferimento dell'errore sono : https://tools.ietf.org/html/rfc2616#page-39
	//   0000 Errore generico
	//   4000 Bad Request
	//   4004 Not Found
	//   5000 Internal Server Error
	//   9999 Errore di elaborazione della risposta
	//   9998 Bad Response
	public abstract void HandleError(int code);
}
