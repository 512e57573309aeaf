/*
 * Forwards clicks from quiz buttons to the QuizWnd on the same GameObject, passing the clicked
 * object's name as the command.
 */
using UnityEngine;

public class QuizButtons : MonoBehaviour
{
    QuizWnd quizWnd;
    void Awake()
    {
        quizWnd = GetComponent<QuizWnd>();
    }

    public void PressedButtons(GameObject obj)
    {
        // Only the five listed names are forwarded; clicks on any other object are ignored.
        switch (obj.name)
        {
            case "btnBack":
                quizWnd.OnCommand("btnBack");
                break;
            case "btnNext":
                quizWnd.OnCommand("btnNext");
                break;
            case "QuizBtn_1":
                quizWnd.OnCommand("QuizBtn_1");
                break;
            case "QuizBtn_2":
                quizWnd.OnCommand("QuizBtn_2");
                break;
            case "QuizBtn_3":
                quizWnd.OnCommand("QuizBtn_3");
                break;
        }
    }
}
