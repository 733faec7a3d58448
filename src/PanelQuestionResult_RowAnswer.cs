/*
 * One row of a results list. SetAnswer picks the answer text by ID "1".."10" and hides the row
 * when that text is null or blank. Otherwise it shows the text, the count and the percentage and
 * sets the row height from the text's line count.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PanelQuestionResult_RowAnswer : MonoBehaviour
{
    /// <summary>
    /// Height for one line of text; each extra line adds ROW_HEIGHT.
    /// </summary>
    private const int MINIMUM_HEIGHT = 50;
    private const int ROW_HEIGHT = 25;

    public Text text;

    public GameObject btnSelected;

    public GameObject btnNotSelected;

    public Text resultNum;
    public Text resultPerc;

    public LayoutElement layout;


    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void SetAnswer(MySurveyQuestion question, string answerID, int num, int perc)
    {
        string value = string.Empty;

        // An ID outside "1".."10" leaves value as string.Empty.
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

        // Trimming also drops leading and trailing newlines, so they add no rows in GetNumRow.
        value = value.Trim();
        if (MyUtils.IsStringBlank(value))
        {
            gameObject.SetActive(false);
            return;
        }

        gameObject.SetActive(true);

        // Result rows always show the not-selected visual.
        btnSelected.SetActive(false);
        btnNotSelected.SetActive(true);


        resultNum.text = string.Empty + num;
        // perc is shown as given, for example 40 becomes "40%".
        resultPerc.text = string.Empty + perc + "%";
        text.text = value;

        int numRow = GetNumRow(value);
        // For example, "SI\nNO" has 2 lines, giving 50 + (2 - 1) * 25 = 75.
        int height = MINIMUM_HEIGHT + (numRow - 1) * ROW_HEIGHT;

        layout.preferredHeight = height;
    }

    /// <summary>
    /// Counts newline-separated segments; text with no newline counts as 1.
    /// </summary>
    private int GetNumRow(string t)
    {
        var arr = t.Split('\n');
        return arr.Length;
    }
}
