using System.Collections;
using UnityEngine;


/// <summary>
/// Collects alert messages in a static list. Every addition goes through the lock, so they can be
/// queued from any thread.
/// </summary>
public class PanelAlertInternalManager : MonoBehaviour
{
    private static ArrayList messages = new ArrayList();

    private static readonly Object synchObject = new Object();

    private void Awake()
    {
        // Kept across scene loads so the manager is still present when later scenes queue alerts.
        DontDestroyOnLoad(gameObject);
    }


    private void Update()
    {
    }

    public static void ShowAlertMessageError(int errorCode)
    {
        var title = string.Empty;
        var message = string.Empty;

        title = MyStringValues.OPERATION_ERROR;
        message = MyStringValues.OPERATION_ERROR;

        // Errors always use audio clip 3.
        ShowAlertMessage(title, message, 3);
    }

    //id 1=notifica 2=messaggio 3=errore
    public static void ShowAlertMessage(string title, string message)
    {
        ShowAlertMessage(title, message, 2);
    }

    //id 1=notifica 2=messaggio 3=errore
    public static void ShowAlertMessage(string title, string message, int audioClipId)
    {
        lock (synchObject)
        {
            var alMsg = new AlertMessage();
            alMsg.title = title;
            alMsg.message = message;
            alMsg.audioClipId = audioClipId;
            messages.Add(alMsg);
        }
    }

    private void ShowAlertMessageInfo(AlertMessage msg)
    {
        PanelAlertInfo pError = MyMenuManager.instance.panelAlertInfo;

        MyMenuManager.instance.OpenPanel(pError);
    }

    /// <summary>
    /// One queued alert, with the clip ID following the 1 to 3 mapping above.
    /// </summary>
    private class AlertMessage
    {
        public string title;
        public string message;
        public int audioClipId;
    }
}
