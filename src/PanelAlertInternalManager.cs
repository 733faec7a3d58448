/*
 * Keeps a static first-in, first-out queue of alert messages that any code may add to. The
 * component survives scene loads, and each frame, when no alert is open, it removes the oldest
 * message and shows it in the info panel. Title and audio clip id are stored with each message,
 * but only the message text reaches the panel.
 */
using System.Collections;
using UnityEngine;


public class PanelAlertInternalManager : MonoBehaviour
{
    /// <summary>
    /// Shared static queue guarded by synchObject, so calls from other threads can enqueue safely
    /// alongside Update.
    /// </summary>
    private static ArrayList messages = new ArrayList();

    private static readonly Object synchObject = new Object();

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }


    /// <summary>
    /// Shows the queued alerts one at a time, each once no alert is showing.
    /// </summary>
    private void Update()
    {
        // Waiting while an alert is active keeps at most one alert on screen.
        if (MyMenuManager.instance.isAnAlertActive()) return;

        AlertMessage msg = null;
        // Only the dequeue is locked; the panel is opened outside the lock, so callers adding
        // messages never wait on UI work.
        lock (synchObject)
        {
            if (messages.Count > 0)
            {
                msg = (AlertMessage) messages[0];
                messages.RemoveAt(0);
            }
        }

        if (msg != null) ShowAlertMessageInfo(msg);
    }

    public static void ShowAlertMessageError(int errorCode)
    {
        var title = string.Empty;
        var message = string.Empty;

        // Title and message are both the generic operation-error string, and clip id 3 marks it as
        // an error.
        title = MyStringValues.OPERATION_ERROR;
        message = MyStringValues.OPERATION_ERROR;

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
        pError.messageText = msg.message;

        MyMenuManager.instance.OpenPanel(pError);
    }

    /// <summary>
    /// Plain holder for one queued alert.
    /// </summary>
    private class AlertMessage
    {
        public string title;
        public string message;
        public int audioClipId;
    }
}
