/*
 * Runs a three-choice picture quiz. OnShowWindow reads the quiz index, and InitWindow filters the
 * fixed problem table into m_curQuizProblems and loads the first problem's textures. Input then
 * arrives either as button command strings through OnCommand or as keys polled in Update. Both
 * input paths share m_nSelectedAnswer, m_bAnswerSelected and the isEnableKey gate, and both hand
 * off to the CheckProblem and GoNextProblem coroutines, which close the gate while their
 * animations run and reopen it when done. Leaving goes through MyDestroy, which fades everything
 * out and deactivates the GameObject 0.33 seconds later through HidePanel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Game;

public class QuizWnd : MonoBehaviour
{
    /// <summary>
    /// Input gate checked first by OnCommand and Update. It starts false, opens 0.5 s after
    /// OnShowWindow, and is cleared while each coroutine animates.
    /// </summary>
    private bool isEnableKey = false;
    public GameObject m_Board;
    public GameObject m_btnBack;
    public GameObject m_btnNext;
    public GameObject m_btnQuizRoot;
    public GameObject m_Question;
    public GameObject m_Answer;
    public GameObject m_Right;
    public GameObject fadeBlack;

    /// <summary>
    /// Set once the player commits to an answer. It locks the selection cursor, makes confirm keys
    /// advance instead of checking again, and is reset for each new problem.
    /// </summary>
    private bool m_bAnswerSelected = false;
    /// <summary>
    /// The three answer buttons, index 0 to 2. Each needs a QuizItem component for
    /// UpdateQuizButtons and gets an AnimationSolver in Awake.
    /// </summary>
    public GameObject[] m_btnQuiz = new GameObject[QUIZ_ITEM_COUNT];
    public int m_nQuizIndex = 0;
    /// <summary>
    /// Zero-based index of the highlighted answer. It is compared against the one-based
    /// ValidAnswerNo minus one.
    /// </summary>
    public int m_nSelectedAnswer = 0;
    /// <summary>
    /// Zero-based position inside m_curQuizProblems, not the ProblemNo field of the table entries.
    /// </summary>
    public int m_nProblemNo = 0;

    private const int QUIZ_ITEM_COUNT = 3;

    /// <summary>
    /// Immutable record for one problem: its group key MajorNo, the resource names for the board,
    /// question, answer and three choice images, and the one-based number of the correct choice.
    /// </summary>
    public struct QuizProblem
    {
        private readonly int majorNo;
        private readonly int problemNo;
        private readonly string boardImg;
        private readonly string problemImg;
        private readonly string validAnswerImg;
        private readonly string answerImg1;
        private readonly string answerImg2;
        private readonly string answerImg3;

        private readonly int validAnswerNo;
        public QuizProblem(int majorNo, int problemNo, string boardImg, string problemImg, string validAnswerImg, string answerImg1,
            string answerImg2, string answerImg3, int validAnswerNo)
        {
            this.majorNo = majorNo;
            this.problemNo = problemNo;
            this.boardImg = boardImg;
            this.problemImg = problemImg;
            this.validAnswerImg = validAnswerImg;
            this.answerImg1 = answerImg1;
            this.answerImg2 = answerImg2;
            this.answerImg3 = answerImg3;
            this.validAnswerNo = validAnswerNo;
        }

        public int MajorNo { get { return majorNo; } }
        public int ProblemNo { get { return problemNo; } }
        public string BoardImg { get { return boardImg; } }
        public string ProblemImg { get { return problemImg; } }
        public string ValidAnswerImg { get { return validAnswerImg; } }
        public string AnswerImg1 { get { return answerImg1; } }
        public string AnswerImg2 { get { return answerImg2; } }
        public string AnswerImg3 { get { return answerImg3; } }
        public int ValidAnswerNo { get { return validAnswerNo; } }

        public override string ToString()
        {
            return string.Format("{0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}", majorNo, problemNo, boardImg, problemImg, validAnswerImg,
                answerImg1, answerImg2, answerImg3, validAnswerNo);
        }
    }

    /// <summary>
    /// Fixed problem table grouped by MajorNo. GetQuizProblems keeps table order, so the entries
    /// within a group are played in the order listed.
    /// </summary>
    private readonly QuizProblem[] m_quizProblems = {
		new QuizProblem(0, 1, "CR2_board_0401", "CR2_question_0401", "CR2_answer_0401", "CR2_btn_0401_01", "CR2_btn_0401_02", "CR2_btn_0401_03", 1),
        new QuizProblem(0, 2, "CR2_board_0402", "CR2_question_0402", "CR2_answer_0402", "CR2_btn_0402_01", "CR2_btn_0402_02", "CR2_btn_0402_03", 2),
        new QuizProblem(0, 3, "CR2_board_0403", "CR2_question_0403", "CR2_answer_0403", "CR2_btn_0403_01", "CR2_btn_0403_02", "CR2_btn_0403_03", 2),

        new QuizProblem(1, 1, "CR2_board_0000", "CR2_question_0601", "CR2_answer_0601", "CR2_btn_0601_01", "CR2_btn_0601_02", "CR2_btn_0601_03", 2),
        new QuizProblem(1, 2, "CR2_board_0000", "CR2_question_0602", "CR2_answer_0602", "CR2_btn_0602_01", "CR2_btn_0602_02", "CR2_btn_0602_03", 3),
        new QuizProblem(1, 3, "CR2_board_0000", "CR2_question_0603", "CR2_answer_0603", "CR2_btn_0603_01", "CR2_btn_0603_02", "CR2_btn_0603_03", 2),
        new QuizProblem(1, 4, "CR2_board_0000", "CR2_question_0604", "CR2_answer_0604", "CR2_btn_0604_01", "CR2_btn_0604_02", "CR2_btn_0604_03", 2),
        new QuizProblem(1, 5, "CR2_board_0000", "CR2_question_0605", "CR2_answer_0605", "CR2_btn_0605_01", "CR2_btn_0605_02", "CR2_btn_0605_03", 1),

        new QuizProblem(2, 1, "CR2_board_0801", "CR2_question_0801", "CR2_answer_0801", "CR2_btn_0801_01", "CR2_btn_0801_02", "CR2_btn_0801_03", 1),
        new QuizProblem(2, 2, "CR2_board_0802", "CR2_question_0802", "CR2_answer_0802", "CR2_btn_0802_01", "CR2_btn_0802_02", "CR2_btn_0802_03", 2),
        new QuizProblem(2, 3, "CR2_board_0803", "CR2_question_0803", "CR2_answer_0803", "CR2_btn_0803_01", "CR2_btn_0803_02", "CR2_btn_0803_03", 1),

        new QuizProblem(3, 1, "CR2_board_1101", "CR2_question_1101", "CR2_answer_1101", "CR2_btn_1101_01", "CR2_btn_1101_02", "CR2_btn_1101_03", 2),
        new QuizProblem(3, 2, "CR2_board_1102", "CR2_question_1102", "CR2_answer_1102", "CR2_btn_1102_01", "CR2_btn_1102_02", "CR2_btn_1102_03", 2),

        new QuizProblem(4, 1, "CR2_board_1301", "CR2_question_1301", "CR2_answer_1301", "CR2_btn_1301_01", "CR2_btn_1301_02", "CR2_btn_1301_03", 1),
        new QuizProblem(4, 2, "CR2_board_1302", "CR2_question_1302", "CR2_answer_1302", "CR2_btn_1302_01", "CR2_btn_1302_02", "CR2_btn_1302_03", 3),

        new QuizProblem(5, 1, "CR2_board_0000", "CR2_question_1501", "CR2_answer_1501", "CR2_btn_1501_01", "CR2_btn_1501_02", "CR2_btn_1501_03", 3),
        new QuizProblem(5, 2, "CR2_board_1502", "CR2_question_1502", "CR2_answer_1502", "CR2_btn_1502_01", "CR2_btn_1502_02", "CR2_btn_1502_03", 3),

        new QuizProblem(6, 1, "CR2_board_1701", "CR2_question_1701", "CR2_answer_1701", "CR2_btn_1701_01", "CR2_btn_1701_02", "CR2_btn_1701_03", 2),
        new QuizProblem(6, 2, "CR2_board_1702", "CR2_question_1702", "CR2_answer_1702", "CR2_btn_1702_01", "CR2_btn_1702_02", "CR2_btn_1702_03", 1),
    };
    /// <summary>
    /// Problems of the current group, rebuilt by GetQuizProblems on each InitWindow.
    /// </summary>
    private readonly List<QuizProblem> m_curQuizProblems = new List<QuizProblem>();

    /// <summary>
    /// Set in Awake to the most recently awakened window.
    /// </summary>
    public static QuizWnd Instance;

    // Use this for initialization
    private void Awake()
    {
        Instance = this;

        // Each animated element gets an AnimationSolver if it lacks one, because the later FadeIn
        // calls fetch it with GetComponent and use it directly.
        if (m_Question.GetComponent<AnimationSolver>() == null)
            m_Question.AddComponent<AnimationSolver>();
        if (m_Answer.GetComponent<AnimationSolver>() == null)
            m_Answer.AddComponent<AnimationSolver>();
        if (m_Right.GetComponent<AnimationSolver>() == null)
            m_Right.AddComponent<AnimationSolver>();

        if (m_btnQuizRoot.GetComponent<AnimationSolver>() == null)
            m_btnQuizRoot.AddComponent<AnimationSolver>();
        if (m_btnQuiz[0].GetComponent<AnimationSolver>() == null)
            m_btnQuiz[0].AddComponent<AnimationSolver>();
        if (m_btnQuiz[1].GetComponent<AnimationSolver>() == null)
            m_btnQuiz[1].AddComponent<AnimationSolver>();
        if (m_btnQuiz[2].GetComponent<AnimationSolver>() == null)
            m_btnQuiz[2].AddComponent<AnimationSolver>();

        if (m_btnBack.GetComponent<AnimationSolver>() == null)
            m_btnBack.AddComponent<AnimationSolver>();
        if (m_btnNext.GetComponent<AnimationSolver>() == null)
            m_btnNext.AddComponent<AnimationSolver>();

        if (fadeBlack.GetComponent<AnimationSolver>() == null)
            fadeBlack.AddComponent<AnimationSolver>();

        // The window starts hidden: after 0.33 s, HidePanel restores the panel alpha to 1 and
        // deactivates the object.
        StartCoroutine(HidePanel(0.33f));
    }

    /// <summary>
    /// Linear filter of the table by MajorNo. For example, index 1 yields five problems and index 3
    /// yields two; an index with no entries leaves the list empty.
    /// </summary>
    private void GetQuizProblems(int quizIndex)
    {
        m_curQuizProblems.Clear();
        foreach (QuizProblem problem in m_quizProblems)
        {
            if (problem.MajorNo == quizIndex)
                m_curQuizProblems.Add(problem);
        }
    }

    private void SetQuizControls()
    {
        // With an empty list there is nothing to show, so the current textures stay as they were.
        if (m_curQuizProblems.Count == 0)
            return;

        QuizProblem problem = m_curQuizProblems[m_nProblemNo];
        // Every texture is loaded by name from Resources under UI/CR1/. A missing asset gives null
        // through the as cast.
        m_Board.GetComponent<UITexture>().mainTexture = Resources.Load("UI/CR1/" + problem.BoardImg) as Texture;
        m_Question.GetComponent<UITexture>().mainTexture = Resources.Load("UI/CR1/" + problem.ProblemImg) as Texture;
        m_Answer.GetComponent<UITexture>().mainTexture = Resources.Load("UI/CR1/" + problem.ValidAnswerImg) as Texture;
        // The correct-answer marker image is the same for every problem.
        m_Right.GetComponent<UITexture>().mainTexture = Resources.Load("UI/CR1/" + "CR2_circle") as Texture;

        // Each choice image goes on the button's first child, the same child that QuizItem treats
        // as its image.
        m_btnQuiz[0].transform.GetChild(0).GetComponent<UITexture>().mainTexture = Resources.Load("UI/CR1/" + problem.AnswerImg1) as Texture;
        m_btnQuiz[1].transform.GetChild(0).GetComponent<UITexture>().mainTexture = Resources.Load("UI/CR1/" + problem.AnswerImg2) as Texture;
        m_btnQuiz[2].transform.GetChild(0).GetComponent<UITexture>().mainTexture = Resources.Load("UI/CR1/" + problem.AnswerImg3) as Texture;
    }

    public void OnShowWindow()
    {
        m_bAnswerSelected = false;

        // A negative index from Global is clamped to the first group.
        int nQuizIndex = Global.GetSchoolQuizIndex();
        if (nQuizIndex < 0)
            nQuizIndex = 0;
        InitWindow(nQuizIndex);

        FadeInAnim();
        // Keys stay ignored for 0.5 s while the fade-in starts.
        StartCoroutine(EnableKey());
    }

    public void InitWindow(int nQuizIndex)
    {
        SoundManager.m_pYomiSound.PlayBGM(GameEngine.WSD_BGM_TSUME);

        m_nQuizIndex = nQuizIndex;
        m_nSelectedAnswer = 0;
        m_nProblemNo = 0;

        GetQuizProblems(nQuizIndex);

        // These calls pass equal start and end positions and 0 for both alpha values, resetting
        // each element to its rest place before the timed fades run.
        m_Question.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.0f, new Vector3(497f, 372f, 0), new Vector3(497f, 372f, 0), 0f, 0.0f);
        m_Answer.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.0f, new Vector3(-464f, -293f, 0), new Vector3(-464f, -293f, 0), 0f, 0.0f);
        m_Right.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.0f, new Vector3(-464f, 169f, 0), new Vector3(-464f, 169f, 0), 0f, 0.0f);

        m_btnQuizRoot.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.0f, new Vector3(497f, -293f, 0), new Vector3(497f, -293f, 0), 0f, 0.0f, Vector3.one, Vector3.one);
        m_btnBack.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.0f, new Vector3(-743f, -471f, 0), new Vector3(-743f, -471f, 0), 0f, 0.0f, Vector3.one, Vector3.one);
        m_btnNext.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.0f, new Vector3(-188f, -471f, 0), new Vector3(-188f, -471f, 0), 0f, 0.0f, Vector3.one, Vector3.one);

        // Textures must be loaded only after GetQuizProblems has filled the list and m_nProblemNo
        // has been reset to 0.
        SetQuizControls();
        UpdateQuizButtons();
    }

    /// <summary>
    /// Highlights the button at m_nSelectedAnswer and unfocuses the other two through
    /// QuizItem.SetFocus.
    /// </summary>
    public void UpdateQuizButtons()
    {
        for (int i = 0; i < QUIZ_ITEM_COUNT; ++i)
        {
            if (i == m_nSelectedAnswer)
                m_btnQuiz[i].GetComponent<QuizItem>().SetFocus(true);
            else
                m_btnQuiz[i].GetComponent<QuizItem>().SetFocus(false);
        }
    }

    private IEnumerator EnableKey()
    {
        yield return new WaitForSeconds(0.5f);
        isEnableKey = true;
    }

    /// <summary>
    /// Only fades and hides the window. Callers switch to another window through ShogiWndMgr
    /// themselves.
    /// </summary>
    public void MyDestroy()
    {
        FadeoutAnim();
    }

    private void FadeInAnim()
    {
        // Panel alpha goes back to full here, because FadeoutAnim drops it to 0 and Update ignores
        // keys while it stays at 0.
        GetComponent<UIPanel>().alpha = 1f;

        FadeInProblem();

        // The back button slides up 20 units, from y -491 to -471, while fading in.
        m_btnBack.GetComponent<AnimationSolver>().FadeIn(0.5f, 0.4f, new Vector3(-743f, -491f, 0), new Vector3(-743f, -471f, 0), 0, 1f);
    }

    private void FadeInProblem()
    {
        m_Question.GetComponent<AnimationSolver>().FadeIn(0.33f, 0.33f, new Vector3(397f, 372f, 0), new Vector3(497f, 372f, 0), 0, 1f);
        m_btnQuizRoot.GetComponent<AnimationSolver>().FadeIn(0.66f, 0.16f, 0, 1);
    }

    private void FadeInAnswer(bool bRight = true)
    {
        m_Answer.GetComponent<AnimationSolver>().FadeIn(0, 0.33f, new Vector3(-364f, -293f, 0), new Vector3(-464f, -293f, 0), 0, 1f);
        if (bRight)
            m_Right.GetComponent<AnimationSolver>().FadeIn(0, 0.33f, new Vector3(-464f, 169f, 0), new Vector3(-464f, 169f, 0), 0, 1f);
    }

    private void FadeOutProblem()
    {
        // These reverse fades use 0.3, which fits inside the 0.33 s HidePanel delay and the 0.66 s
        // wait in GoNextProblem.
        m_Question.GetComponent<AnimationSolver>().FadeIn(0, 0.3f, new Vector3(497f, 372f, 0), new Vector3(497f, 372f, 0), 1, 0f);
        m_btnQuizRoot.GetComponent<AnimationSolver>().FadeIn(0, 0.3f, 1, 0, Vector3.one, Vector3.one * 1.15f);
        m_Answer.GetComponent<AnimationSolver>().FadeIn(0, 0.3f, new Vector3(-464f, -293f, 0), new Vector3(-464f, -293f, 0), 1, 0f);

        var problem = m_curQuizProblems[m_nProblemNo];
        // The right marker was faded in only for a correct answer (see CheckProblem), so only then
        // is it faded out. For example, ValidAnswerNo 2 matches m_nSelectedAnswer 1, the second
        // button.
        if (m_nSelectedAnswer == problem.ValidAnswerNo - 1)
        {
            m_Right.GetComponent<AnimationSolver>().FadeIn(0, 0.3f, new Vector3(-464f, 169f, 0), new Vector3(-464f, 169f, 0), 1, 0f);
        }
    }

    private void FadeoutAnim()
    {
        // Zero alpha here also stops Update from handling keys at once, before the panel is
        // deactivated.
        GetComponent<UIPanel>().alpha = 0f;

        FadeOutProblem();

        m_btnBack.GetComponent<AnimationSolver>().FadeIn(0, 0.3f, 1, 0);
        m_btnNext.GetComponent<AnimationSolver>().FadeIn(0, 0.3f, 1, 0);

        StartCoroutine(HidePanel(0.33f));
    }

    IEnumerator HidePanel(float delay)
    {
        yield return new WaitForSeconds(delay);
        // Alpha is restored before deactivation so the panel is visible again when it is next
        // activated.
        gameObject.GetComponent<UIPanel>().alpha = 1f;
        gameObject.SetActive(false);
    }

    public void PlayClickedAnim(GameObject obj)
    {
        if (obj.GetComponent<AnimationSolver>() == null)
            obj.AddComponent<AnimationSolver>();
        obj.GetComponent<AnimationSolver>().ClickCmdButton();
    }

    private void QuizItemAnim()
    {
        // Two chained FadeIn calls pulse the chosen button: scale 0.95 to 1.05, then 1.05 back to
        // 1.
        m_btnQuiz[m_nSelectedAnswer].GetComponent<AnimationSolver>().FadeIn(0, 0.2f, 1, 1, Vector3.one * 0.95f, Vector3.one * 1.05f);
        m_btnQuiz[m_nSelectedAnswer].GetComponent<AnimationSolver>().FadeIn(0.2f, 0.25f, 1, 1, Vector3.one * 1.05f, Vector3.one);
    }

    public void OnCommand(string cmd)
    {
        // Every command is dropped while the gate is closed, including during fades and just after
        // the window is shown.
        if (!isEnableKey) return;

        switch (cmd)
        {
            case "btnBack":
                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CANCEL);
                PlayClickedAnim(m_btnBack);
                MyDestroy();
                // The gate is closed after leaving so that no further command acts on the hidden
                // window.
                ShogiWndMgr.Instance.SwitchWindow(1, 8);
                isEnableKey = false;
                break;

            case "btnNext":
                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_SET);
                PlayClickedAnim(m_btnNext);
                StartCoroutine(GoNextProblem());
                break;

            case "QuizBtn_1":
            case "QuizBtn_2":
            case "QuizBtn_3":
                // Only one answer is taken per problem. Clicks after the first are ignored until
                // GoNextProblem resets the flag.
                if (m_bAnswerSelected) return;

                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_SET);

                // The button number follows the eight-character prefix "QuizBtn_". For example,
                // "QuizBtn_3" gives 3, which is stored as index 2.
                m_nSelectedAnswer = int.Parse(cmd.Substring(8)) - 1;
                UpdateQuizButtons();
                StartCoroutine(CheckProblem());

                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Advances within the group or, on the last problem, leaves the quiz the same way the back
    /// button does.
    /// </summary>
    private IEnumerator GoNextProblem()
    {
        isEnableKey = false;

        // For example, with five problems, m_nProblemNo 4 is the last, so the window closes
        // instead of advancing.
        if (m_nProblemNo == m_curQuizProblems.Count - 1)
        {
            MyDestroy();
            ShogiWndMgr.Instance.SwitchWindow(1, 8);
            isEnableKey = false;
            yield break;
        }

        FadeOutProblem();
        m_btnNext.GetComponent<AnimationSolver>().FadeIn(0, 0, 1, 0);
        // Waits out the fade-out before swapping textures so the change happens while the problem
        // is hidden.
        yield return new WaitForSeconds(0.66f);

        // Answer state is reset so the new problem accepts a choice, with the cursor back on the
        // first button.
        m_nProblemNo++;
        m_bAnswerSelected = false;
        m_nSelectedAnswer = 0;

        SetQuizControls();
        UpdateQuizButtons();
        FadeInProblem();
        yield return new WaitForSeconds(0.33f);

        isEnableKey = true;
    }

    /// <summary>
    /// Grades m_nSelectedAnswer against the current problem after the pulse animation. It plays the
    /// OK or NG sound and shows the answer image, adding the right marker only when the answer is
    /// correct, and then reveals the next button.
    /// </summary>
    private IEnumerator CheckProblem()
    {
        isEnableKey = false;

        // Set before the wait so that a second click or confirm during the animation cannot start
        // another check.
        m_bAnswerSelected = true;

        QuizItemAnim();
        yield return new WaitForSeconds(0.66f);
        var problem = m_curQuizProblems[m_nProblemNo];
        if (m_nSelectedAnswer == problem.ValidAnswerNo - 1)
        {
            SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_OK);
            FadeInAnswer();
        }
        else
        {
            SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_NG);
            FadeInAnswer(false);
        }
        // The next button appears only after grading, sliding up from y -491 like the back button.
        m_btnNext.GetComponent<AnimationSolver>().FadeIn(0, 0.33f, new Vector3(-188f, -491f, 0), new Vector3(-188f, -471f, 0), 0, 1f);
        yield return new WaitForSeconds(0.33f);

        isEnableKey = true;
    }

    /// <summary>
    /// Public setter for the gate, letting other code turn input on or off directly.
    /// </summary>
    public void EnableKey(bool enable)
    {
        isEnableKey = enable;
    }

    private void Update()
    {
        if (!isEnableKey)
            return;

        // While FadeoutAnim has zeroed the panel, keys are ignored even if the gate is open.
        if (gameObject.GetComponent<UIPanel>().alpha == 0f)
            return;

        // Up and down move the cursor only before answering, and they wrap: Up from 0 goes to 2,
        // and Down from 2 goes to 0.
        if (!m_bAnswerSelected && Input.GetKeyUp(KeyCode.UpArrow))
        {
            SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);
            m_nSelectedAnswer--;
            if (m_nSelectedAnswer < 0)
                m_nSelectedAnswer = QUIZ_ITEM_COUNT - 1;
            UpdateQuizButtons();
        }
        else if (!m_bAnswerSelected && Input.GetKeyUp(KeyCode.DownArrow))
        {
            SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);
            m_nSelectedAnswer++;
            if (m_nSelectedAnswer >= QUIZ_ITEM_COUNT)
                m_nSelectedAnswer = 0;
            UpdateQuizButtons();
        }
        else if (Input.GetKeyUp(KeyCode.B))
        {
            // The B key repeats what the btnBack command does.
            PlayClickedAnim(m_btnBack);
            SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CANCEL);
            MyDestroy();
            ShogiWndMgr.Instance.SwitchWindow(1, 8);
            isEnableKey = false;
        }
        else if (Input.GetKeyUp(KeyCode.A) || Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.KeypadEnter) ||
                 Input.GetKeyUp(KeyCode.Space))
        {
            // A confirm key grades the highlighted answer on the first press and advances to the
            // next problem on the following press.
            var problem = m_curQuizProblems[m_nProblemNo];

            // 解答チェック
            if (!m_bAnswerSelected)
            {
                StartCoroutine(CheckProblem());
            }
            else
            {
                PlayClickedAnim(m_btnNext);

                // 張り付く音
                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_SET);

                StartCoroutine(GoNextProblem());
            }
        }
    }
}
