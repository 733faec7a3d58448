/*
 * Selectable answer row in the question panel. SetAnswer fills the row as the result row does and
 * also remembers the question and answer ID. Clicks forward that ID to panelQuestion, and every
 * frame the row asks panelQuestion whether its ID is selected to choose its visual. Selection
 * state therefore lives in panelQuestion, not in the row.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PanelQuestion_RowAnswer : MonoBehaviour
{
    private const int MINIMUM_HEIGHT = 50;
    private const int ROW_HEIGHT = 25;

    public Text text;

    public GameObject btnSelected;

    public GameObject btnNotSelected;

    public LayoutElement layout;

    //data
    private MySurveyQuestion myQuestion;

    /// <summary>
    /// Stays null until SetAnswer shows the row. Rows hidden by SetAnswer are inactive, so Update
    /// does not poll with it.
    /// </summary>
    private string answerID;

    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        // Polling each frame keeps the visual in step with any selection change panelQuestion
        // makes, including changes not made through this row.
        if (MyMenuManager.instance.panelQuestion.IsThisAnswerSelected(answerID))
        {
            btnSelected.SetActive(true);
            btnNotSelected.SetActive(false);
        }
        else
        {
            btnSelected.SetActive(false);
            btnNotSelected.SetActive(true);
        }
    }

    public void SetAnswer(MySurveyQuestion question, string answerID)
    {
        string value = string.Empty;

        // Same ID-to-slot mapping as the result row; an unknown ID leaves value as string.Empty.
        if (answerID.Equals(MySurveyAnswer.ANSWER_ID_01))
            value = question.Answer_01;
        if (answerID.Equals(MySurveyAnswer.ANSWER_ID_02))
            value = question.Answer_02;
        if (answerID.Equals(MySurveyAnswer.ANSWER_ID_03))
            value = question.Answer_03;
        if (answerID.Equals(MySurveyAnswer.ANSWER_ID_04))
            value = question.Answer_04;
        if (answerID.Equals(MySurveyAnswer.ANSWER_ID_05))
            value = question.Answer_05;
        if (answerID.Equals(MySurveyAnswer.ANSWER_ID_06))
            value = question.Answer_06;
        if (answerID.Equals(MySurveyAnswer.ANSWER_ID_07))
            value = question.Answer_07;
        if (answerID.Equals(MySurveyAnswer.ANSWER_ID_08))
            value = question.Answer_08;
        if (answerID.Equals(MySurveyAnswer.ANSWER_ID_09))
            value = question.Answer_09;
        if (answerID.Equals(MySurveyAnswer.ANSWER_ID_10))
            value = question.Answer_10;


        // Null when the question has no text for that slot.
        if (value == null)
        {
            gameObject.SetActive(false);
            return;
        }

        value = value.Trim();
        if (MyUtils.IsStringBlank(value))
        {
            gameObject.SetActive(false);
            return;
        }

        gameObject.SetActive(true);

        // Initial visual only; the next Update replaces it with the state panelQuestion reports.
        btnSelected.SetActive(false);
        btnNotSelected.SetActive(true);

        // Stored only after the row is known to be visible.
        myQuestion = question;
        this.answerID = answerID;


        text.text = value;

        int numRow = GetNumRow(value);
        // For example, three lines give 50 + (3 - 1) * 25 = 100.
        int height = MINIMUM_HEIGHT + (numRow - 1) * ROW_HEIGHT;

        layout.preferredHeight = height;
    }

    /// <summary>
    /// The row does not change its own state; the panel decides, and Update reflects the decision.
    /// </summary>
    public void OnClick_Answer()
    {
        MyMenuManager.instance.panelQuestion.OnClick_Answer(answerID);
    }

    /// <summary>
    /// Counts newline-separated segments; value is trimmed beforehand, so trailing newlines add
    /// nothing.
    /// </summary>
    private int GetNumRow(string t)
    {
        var arr = t.Split('\n');
        return arr.Length;
    }
}
