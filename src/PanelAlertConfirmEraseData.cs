/*
 * Confirms and performs deletion of answers. With no question set, it clears the current period's
 * answers for SURVEY_ID; with a question set, it clears only that question's answers. Open writes
 * the Italian prompt and OK deletes, closes, shows an alert and refreshes the server survey panel.
 * Callers set the fields before the panel opens.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelAlertConfirmEraseData : MyMenuPanel
{
    /// <summary>
    /// Must equal one of the MyDataManager IDs to get a prompt; otherwise Open leaves message.text
    /// as it was.
    /// </summary>
    public string SURVEY_ID = string.Empty;
    public MySurveyQuestion questionToEraseData;
    public Text message;

    public override void Open()
    {
        // A null question selects survey-wide mode, both here and in OnButton_OK.
        if (questionToEraseData == null)
        {
            if (SURVEY_ID.Equals(MyDataManager.ID_SURVEY))
                message.text = "Cancellare tutti i dati della survey?";
            if (SURVEY_ID.Equals(MyDataManager.ID_SESSIONE_INTERATTIVA_01))
                message.text = "Cancellare tutti i dati della Sessione interattiva - Monitoraggio?";
            if (SURVEY_ID.Equals(MyDataManager.ID_SESSIONE_INTERATTIVA_02))
                message.text = "Cancellare tutti i dati della Sessione interattiva - Aderenza?";
            if (SURVEY_ID.Equals(MyDataManager.ID_CASO_CLINICO_01))
                message.text = "Cancellare tutti i dati del caso clinico 1?";
            if (SURVEY_ID.Equals(MyDataManager.ID_CASO_CLINICO_02))
                message.text = "Cancellare tutti i dati del caso clinico 2?";
            if (SURVEY_ID.Equals(MyDataManager.ID_CASO_CLINICO_03))
                message.text = "Cancellare tutti i dati del caso clinico 3?";
        }
        else
        {
            // For example, title "Titolo 1" gives "Cancellare tutte le risposte alla
            // domanda:\nTitolo 1?".
            message.text = "Cancellare tutte le risposte alla domanda:\n" + questionToEraseData.QuestionTitle + "?";
        }
    }

    public override void Close()
    {
    }

    private void Update()
    {
    }

    public virtual void OnButton_OK()
    {
        if (questionToEraseData == null)
        {
            MyServerDBManager.instance.DeleteAllAnswersSurvey(SURVEY_ID);
            MyMenuManager.instance.ClosePanel(this);
            MyMenuManager.instance.OpenAlert("Cancellazione completata");
        }
        else
        {
            // Uses the question's own SurveyID, not the SURVEY_ID field.
            MyServerDBManager.instance.DeleteAllAnswersSurveyQuestion(questionToEraseData.SurveyID,
                questionToEraseData.QuestionID);
            MyMenuManager.instance.ClosePanel(this);
            MyMenuManager.instance.OpenAlert("Cancellazione completata");
        }

        // Runs after either branch, so the server survey panel drops the deleted answers from its
        // display and results.
        MyMenuManager.instance.panelServerSurvey.RefreshGraphics();
        MyMenuManager.instance.panelServerSurvey.UpdateResults();
    }

    public virtual void OnButton_Cancel()
    {
        MyMenuManager.instance.ClosePanel(this);
    }
}
