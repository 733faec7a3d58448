/*
 * Confirm dialog whose OK and Cancel handlers both only close the panel; the handlers are virtual
 * so subclasses can replace them.
 */
using UnityEngine;

public class PanelAlertConfirm : MyMenuPanel
{
    public override void Open()
    {
    }

    public override void Close()
    {
    }

    public virtual void OnButton_CANCEL()
    {
        MyMenuManager.instance.ClosePanel(this);
    }

    public virtual void OnButton_OK()
    {
        MyMenuManager.instance.ClosePanel(this);
    }
}
