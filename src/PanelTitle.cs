/*
 * Header that switches title objects to match what is on screen. On each frame Update checks the
 * network role and then the first active panel in a fixed order; for question panels it maps the
 * question's survey ID to a title. TurnOnTitle makes the chosen title the active one after hiding
 * the rest, and CloseAll hides them all.
 */
using System;
using UnityEngine;

public class PanelTitle : MonoBehaviour
{
	public GameObject titleSurvey;
	public GameObject titleSessInt;
	public GameObject titleCC;
	public GameObject titleCC1;
	public GameObject titleCC2;
	public GameObject titleCC3;

	void Start()
	{
	}
	
	
	void Update()
	{		
		// Checks run in order and the first active panel wins, so if the survey panel and the
		// question panel are both active the survey title shows.
		if (MySystemManager.NETWORK_IS_CLIENT)
		{			
			if (MyMenuManager.instance.IsPanelActive(MyMenuManager.instance.panelClientSurvey))
			{
				TurnOnTitle(this.titleSurvey);
			}
			else if (MyMenuManager.instance.IsPanelActive(MyMenuManager.instance.panelQuestion))
			{
				
				MySurveyQuestion question = MyMenuManager.instance.panelQuestion.GetQuestion();

				// A null question or an unknown survey ID changes nothing, so the previous title
				// stays on.
				if (question != null)
				{					
					// These are the same literals that the main panel and the chooser panels pass
					// when they open a survey.
					if (question.SurveyID == "SURVEY_001")
					{
						TurnOnTitle(this.titleSurvey);
					}
					else if (question.SurveyID == "CASO_CLINICO_01")
					{
						TurnOnTitle(this.titleCC1);
					}
					else if (question.SurveyID == "CASO_CLINICO_02")
					{
						TurnOnTitle(this.titleCC2);
					}
					else if (question.SurveyID == "CASO_CLINICO_03")
					{
						TurnOnTitle(this.titleCC3);
					}
					else if (question.SurveyID == "SESSIONE_INTERATTIVA_01" || question.SurveyID == "SESSIONE_INTERATTIVA_02")
					{
						TurnOnTitle(this.titleSessInt);
					}					
				}
			}
			else if (MyMenuManager.instance.IsPanelActive(MyMenuManager.instance.panelClientQuestionCC))
			{
				TurnOnTitle(this.titleCC);
			}
			else if (MyMenuManager.instance.IsPanelActive(MyMenuManager.instance.panelClientQuestionSessInt))
			{
				TurnOnTitle(this.titleSessInt);
			}
			else
			{
				CloseAll();
			}
		}
		else
		{
			// Any state other than client lands here, including the case where neither flag is
			// set.
			if (MyMenuManager.instance.IsPanelActive(MyMenuManager.instance.panelServerSurvey))
			{
				// This branch reads the server survey panel's SURVEY_ID, and an unknown ID leaves
				// the current title unchanged.
				if (MyMenuManager.instance.panelServerSurvey.SURVEY_ID.Equals("SURVEY_001"))
				{
					TurnOnTitle(this.titleSurvey);
				}
				else if (MyMenuManager.instance.panelServerSurvey.SURVEY_ID.Equals("SESSIONE_INTERATTIVA_01") || MyMenuManager.instance.panelServerSurvey.SURVEY_ID.Equals("SESSIONE_INTERATTIVA_02"))
				{
					TurnOnTitle(this.titleSessInt);
				}
				else if (MyMenuManager.instance.panelServerSurvey.SURVEY_ID.Equals("CASO_CLINICO_01"))
				{
					TurnOnTitle(this.titleCC1);
				}
				else if (MyMenuManager.instance.panelServerSurvey.SURVEY_ID.Equals("CASO_CLINICO_02"))
				{
					TurnOnTitle(this.titleCC2);
				}
				else if (MyMenuManager.instance.panelServerSurvey.SURVEY_ID.Equals("CASO_CLINICO_03"))
				{
					TurnOnTitle(this.titleCC3);
				}												
			}
			else if (MyMenuManager.instance.IsPanelActive(MyMenuManager.instance.panelQuestionResult))
			{
				MySurveyQuestion question = MyMenuManager.instance.panelQuestionResult.GetQuestion();
				
				if (question != null)
				{
					if (question.SurveyID == "SURVEY_001")
					{
						TurnOnTitle(this.titleSurvey);
					}
					else if (question.SurveyID == "CASO_CLINICO_01")
					{
						TurnOnTitle(this.titleCC1);
					}
					else if (question.SurveyID == "CASO_CLINICO_02")
					{
						TurnOnTitle(this.titleCC2);
					}
					else if (question.SurveyID == "CASO_CLINICO_03")
					{
						TurnOnTitle(this.titleCC3);
					}
					else if (question.SurveyID == "SESSIONE_INTERATTIVA_01" || question.SurveyID == "SESSIONE_INTERATTIVA_02")
					{
						TurnOnTitle(this.titleSessInt);
					}
				}					
			}
			else if (MyMenuManager.instance.IsPanelActive(MyMenuManager.instance.panelServerChooseCC))
			{
				TurnOnTitle(this.titleCC);
			}
			else if (MyMenuManager.instance.IsPanelActive(MyMenuManager.instance.panelServerChooseSessInt))
			{
				TurnOnTitle(this.titleSessInt);
			}
			else
			{
				CloseAll();
			}			
		}		
	}
	
	/********************************************/
	
	private void TurnOnTitle(GameObject title)
	{
		// Skipped when the title is already active, so nothing is toggled each frame; a title
		// hidden only by an inactive parent counts as inactive and is reset on every frame.
		if (!title.activeInHierarchy)
		{
			CloseAll();
		
			title.SetActive(true);
		}
	}
	
	private void CloseAll()
	{
		// Every title is turned off, including one that is about to be turned back on.
		this.titleSurvey.SetActive(false);
		this.titleSessInt.SetActive(false);
		this.titleCC.SetActive(false);
		this.titleCC1.SetActive(false);
		this.titleCC2.SetActive(false);
		this.titleCC3.SetActive(false);
	}
	
}
