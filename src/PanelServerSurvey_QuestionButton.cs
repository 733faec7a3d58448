/*
 * Button for one question in the server survey panel. SetQuestion writes the title into both the
 * selected and unselected variants. Each frame shows the variant matching
 * panelServerSurvey.IsQuestionSelected, and clicks pass the question to that panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelServerSurvey_QuestionButton : MonoBehaviour
{
    public MySurveyQuestion question;

    public GameObject selected;
    public GameObject notSelected;

    public Text titleSelected;
    public Text titleNotSelected;

    private void Start()
    {
    }

    public void SetQuestion(MySurveyQuestion question)
    {
        this.question = question;

        titleSelected.text = this.question.QuestionTitle;
        // Both titles are filled, so switching variants in Update needs no text changes.
        titleNotSelected.text = this.question.QuestionTitle;
    }

    // Update is called once per frame
    private void Update()
    {
        if (MyMenuManager.instance.panelServerSurvey.IsQuestionSelected(question))
        {
            selected.SetActive(true);
            notSelected.SetActive(false);
        }
        else
        {
            selected.SetActive(false);
            notSelected.SetActive(true);
        }
    }

    public void OnClick_Button()
    {
        MyMenuManager.instance.panelServerSurvey.OnClick_Question(question);
    }
}
