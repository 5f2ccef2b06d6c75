using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Arithmetic quiz that freezes the player's Rigidbody2D between questions and releases it while a
/// question is open. An answer is five digit keys typed most significant first, then Return.
/// </summary>
public class MathProblems : MonoBehaviour
{
    bool problemSolved = false;

    bool incorrectAnswer = false;
    bool quizFinished = false;
    bool answerLocked;
    int firstNumber;
    int secondNumber;
    [Header("questions to do")]
    public int questionsNeeded = 10;

    int correctAnswer; //the official, true answer that ya gotta give up 

    public Rigidbody2D playerRigidbody;

   int numberPressed;
   int numberPressed1;
   int numberPressed2;
   int numberPressed3;
   int numberPressed4;
 bool gameStarted = true;
 int currentNumber;
 int answer;
 int questionsAnswered;

 [Header("right answer")]
public AudioSource m_RightAnswer;
[Header("wrong answer")]
public AudioSource r_WrongAnswer;

[Header("Text")]
 public Text text;
 [Header("answered")]
 public Text answeredText;
 [Header("number 4")]
 public Text number4Text;
 [Header("number 3")]
 public Text number3Text;
 [Header("number 2")]
 public Text number2Text;
 [Header("number 1")]
 public Text number1Text;
 [Header("number")]
 public Text number0Text;
 /// <summary>
 /// Called by name from InvokeRepeating in Start, so renaming it stops the timer. Every 10 s it
 /// reopens input and unfreezes the player, even over a question still open. Once quizFinished is
 /// set it returns early, so the player stays kinematic from then on.
 /// </summary>
 void QuestionAttack()
    {
        

        if (quizFinished)
        {
            return;
        }
        gameStarted = true;
         playerRigidbody.isKinematic = false;
        problemSolved = false;

         // The int overload of Random.Range excludes the upper bound, so each addend is 1..9998
         // and the sum is at most 19996, which fits the five entry slots.
         firstNumber = Random.Range(1, 9999);
        secondNumber = Random.Range(1, 9999);
        
        correctAnswer = firstNumber + secondNumber;

        answerLocked = false;
        currentNumber = 4;
        numberPressed = numberPressed1 = numberPressed2 = numberPressed3 = numberPressed4 = 0;
        // The question text is not set here; Update writes it each frame while problemSolved is
        // false.
        number4Text.text = "-";
        number3Text.text = "-";
        number2Text.text = "-";
        number1Text.text = "-";
        number0Text.text = "-";
    }
    void Start()
    {

        
        // First question opens after 0.1 s, then a new one every 10 s.
        InvokeRepeating("QuestionAttack", .1f, 10f);

        // These smaller addends are replaced when QuestionAttack first runs at 0.1 s.
        firstNumber = Random.Range(1, 999);
        secondNumber = Random.Range(1, 999);
        
        correctAnswer = firstNumber + secondNumber;
        currentNumber = 4;
       answeredText.text = questionsAnswered.ToString() + "/" + questionsNeeded.ToString();

    }
    void SubmitAnswer(int number,int number1,int number2,int number3, int number4) //when I press the enter key, i submit my answer using this. This passes on the answer to next void 
    {

        // Digits are weighted by slot, and the first key typed is the ten-thousands. 1234 + 5678 =
        // 6912 must be typed 0, 6, 9, 1, 2; typing only 6, 9, 1, 2 gives 69120. Slots not yet
        // filled count as 0.
        answer = number4 * 10000 + number3 * 1000 + number2 * 100 + number1 * 10 + number;


        if(answer == correctAnswer)//if answer is correct, problemSolved = true so the rest of the problem becomes irrelevant. shut down of system
        {
            problemSolved = true;
            questionsAnswered += 1;
            answeredText.text = questionsAnswered.ToString() + "/" + questionsNeeded.ToString();
            m_RightAnswer.Play();
        }

        else //if answer is incorrect, incorrect = true, which stops all inputs and information can be displayed
        {
           incorrectAnswer = true;
           r_WrongAnswer.Play();
        }



    }
    /// <summary>
    /// currentNumber counts down from 4 to 0. The fifth digit sets answerLocked, and Update then
    /// ignores digit keys until a new question resets currentNumber and the lock.
    /// </summary>
    void EnterNumber(int numberEntered)//the game assigns my number entered key into the string of 4 digits based on when i enter it. for example, if i enter my first digit i want it to be assigned to number 4.
    {


        if(currentNumber == 4)
        {
            numberPressed4 = numberEntered;
            currentNumber--;
            number4Text.text = numberEntered.ToString();
        }
         else if(currentNumber == 3)
        {
            numberPressed3 = numberEntered;
            currentNumber--;
            number3Text.text = numberEntered.ToString();
        }
         else if(currentNumber == 2)
        {
            numberPressed2 = numberEntered;
            currentNumber--;
              number2Text.text = numberEntered.ToString();
        }
         else if(currentNumber == 1)
        {
            numberPressed1 = numberEntered;
            currentNumber--;
              number1Text.text = numberEntered.ToString();
        }
        else if(currentNumber == 0)
        {
         numberPressed = numberEntered;
         answerLocked = true;
              number0Text.text = numberEntered.ToString();
        }


    }
    void Update()
    {

        // This requires incorrectAnswer to be false, so after a wrong answer the right arrow is
        // handled by the block further down instead. While a question is open it skips to a new
        // one.
        if(Input.GetKeyDown(KeyCode.RightArrow) && gameStarted == true && incorrectAnswer == false && quizFinished == false)//if I press the right arrow key, a new problem is generated.
        {
           problemSolved = false;
          firstNumber = Random.Range(1, 9999);
        secondNumber = Random.Range(1, 9999);

        
        correctAnswer = firstNumber + secondNumber;


        text.text = "What is " + firstNumber.ToString() + " + " + secondNumber.ToString()+ "?";
        answerLocked = false;
        currentNumber = 4;
        numberPressed = numberPressed1 = numberPressed2 = numberPressed3 = numberPressed4 = 0;
        number4Text.text = "-";
        number3Text.text = "-";
        number2Text.text = "-";
        number1Text.text = "-";
        number0Text.text = "-";
        }
        // Return works whenever gameStarted is true, even before all five digits are typed.
        if(Input.GetKeyDown(KeyCode.Return) && gameStarted == true)//sumbits answer
        {
           SubmitAnswer(numberPressed, numberPressed1, numberPressed2, numberPressed3, numberPressed4);
        }
        if(Input.GetKeyDown(KeyCode.Alpha1) && gameStarted == true && answerLocked == false)//enters numbers provided numbers havent been finalized and locked yet
        {
           EnterNumber(1);
        }
        if(Input.GetKeyDown(KeyCode.Alpha2) && gameStarted == true && answerLocked == false)
        {
           EnterNumber(2);
        }
         if(Input.GetKeyDown(KeyCode.Alpha3) && gameStarted == true && answerLocked == false)
        {
           EnterNumber(3);
        }
         if(Input.GetKeyDown(KeyCode.Alpha4) && gameStarted == true  && answerLocked == false)
        {
           EnterNumber(4);
        }
         if(Input.GetKeyDown(KeyCode.Alpha5) && gameStarted == true  && answerLocked == false)
        {
           EnterNumber(5);
        }
         if(Input.GetKeyDown(KeyCode.Alpha6) && gameStarted == true  && answerLocked == false)
        {
           EnterNumber(6);
        }
         if(Input.GetKeyDown(KeyCode.Alpha7) && gameStarted == true  && answerLocked == false)
        {
           EnterNumber(7);
        }
         if(Input.GetKeyDown(KeyCode.Alpha8) && gameStarted == true  && answerLocked == false)
        {
           EnterNumber(8);
        }
         if(Input.GetKeyDown(KeyCode.Alpha9) && gameStarted == true && answerLocked == false)
        {
           EnterNumber(9);
        }
         if(Input.GetKeyDown(KeyCode.Alpha0) && gameStarted == true  && answerLocked == false)
        {
           EnterNumber(0);
        }

      if(problemSolved == false && gameStarted == true)//when game starts, quiz is not finished, story text is displayed and when problemSolved false the quiz goes around till finished
      {
           text.text = "What is " + firstNumber.ToString() + " + " + secondNumber.ToString()+ "?";
           correctAnswer = firstNumber + secondNumber;//redundant
      }
      // This block and the wrong-answer block set gameStarted to false, which disables every input
      // check above until QuestionAttack or the right arrow turns it back on. Slots are blanked
      // with "" here but reset to "-" when a question opens.
      if(problemSolved == true && gameStarted == true)//when problemSolved true, game disables, no inputs work and everything resets above. hided number input text display

      {
        
        text.text = "Correct!";
        gameStarted = false; 
                 playerRigidbody.isKinematic = true;
        answer = 0;
      
        answerLocked = false; 
        number4Text.text = "";
        number3Text.text = "";
        number2Text.text = "";
        number1Text.text = "";
        number0Text.text = "";
        currentNumber = 4;

      }
      // incorrectAnswer stays true until the right arrow is pressed. If the timer restarts the
      // game first, this block freezes it again in the same frame.
      if(incorrectAnswer == true && gameStarted == true) //if incorrect answer, wrong answer screen and block inputs. number display also hides
      {

        
        text.text = "That is incorrect.";
        answer = 0;//resets answer
        gameStarted = false;
                 playerRigidbody.isKinematic = true;
        answerLocked = false; 
        number4Text.text = "";
        number3Text.text = "";
        number2Text.text = "";
        number1Text.text = "";
        number0Text.text = "";
        currentNumber = 4;
      }
      // This runs after the block above in the same frame, so the reset here wins. QuestionAttack
      // already clears the digits and slot texts, so the new question is ready next frame.
      if(Input.GetKeyDown(KeyCode.RightArrow) && incorrectAnswer == true)//if incorrect answer and right pressed, new problem generated and game restarts, all reset. 
      {
         numberPressed = 0; 
         QuestionAttack();
        problemSolved = false;
        problemSolved = incorrectAnswer = false;

         correctAnswer = firstNumber + secondNumber;
         text.text = "What is " + firstNumber.ToString() + " + " + secondNumber.ToString()+ "?";
        number4Text.text = "-";
        number3Text.text = "-";
        number2Text.text = "-";
        number1Text.text = "-";
        number0Text.text = "-";
       
      }
      // The equality check holds because after the last correct answer gameStarted is false and
      // QuestionAttack returns early, so Return cannot push the count past questionsNeeded. This
      // block then repeats every frame.
      if(questionsAnswered == questionsNeeded)//if questions answered = 10(the amount it needs) then it gets complicated. gameStarted false so it acts like problem has been solved.
      {
        quizFinished = true;
        text.text = "You have answered all of the questions required.";
        answeredText.text = " ";
        answer = 0;
        answerLocked = true; 
        number4Text.text = "";
        number3Text.text = "";
        number2Text.text = "";
        number1Text.text = "";
        number0Text.text = "";
      }


    }
}
