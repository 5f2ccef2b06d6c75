/*
 * Drives the Math and Quiz scenes by reading the shown addition question, working out the sum and
 * pressing its digits. Answer expects the two numbers as the third and fifth words of the question
 * and enters the sum as exactly five digits.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MathTests
{
    // The five digits of the answer to the question that the scene shows, as keys to press.
    static string Answer()
    {
        // For "What is 12 + 345?", the trimmed words give 12 and 345. The sum 357 is padded to
        // "00357", which becomes "press Alpha0 Alpha0 Alpha3 Alpha5 Alpha7".
        string[] words = Play.Text("QuestionText").TrimEnd('?').Split(' ');
        int sum = int.Parse(words[2]) + int.Parse(words[4]);
        return "press " + string.Join(" ", sum.ToString("D5").Select(digit => "Alpha" + digit));
    }

    [Fact]
    public void A_right_answer_frees_the_player_adds_a_life_and_1000_and_the_next_question_comes_10_s_later()
    {
        Host host = Play.Start("Math");
        Rigidbody2D body = Play.Find("Player").GetComponent<Rigidbody2D>();
        // The player is held, with its body not simulated, while a question is open. A right
        // answer frees it, adds a life (to 6) and 1000 score, and the next question comes 10 s
        // later and holds it again.
        Assert.False(body.simulated);
        host.Execute(Answer());
        List<string> lines = host.Execute("press Return");
        Assert.Contains("QuestionText: Correct!", lines);
        Assert.Contains("lifeText: Lives: 6", lines);
        Assert.Contains("scoreText: Score: 1000", lines);
        Assert.True(body.simulated);
        host.Execute("wait 9.8");
        Assert.Equal("Correct!", Play.Text("QuestionText"));
        host.Execute("wait 0.2");
        Assert.StartsWith("What is", Play.Text("QuestionText"));
        Assert.False(body.simulated);
    }

    [Fact]
    public void A_wrong_answer_costs_a_life_and_1000()
    {
        Host host = Play.Start("Math");
        // Five zeros serve as a wrong answer; it costs a life, down to 4, and 1000 score, down to
        // -1000.
        host.Execute("press Alpha0 Alpha0 Alpha0 Alpha0 Alpha0");
        List<string> lines = host.Execute("press Return");
        Assert.Contains("QuestionText: That is incorrect.", lines);
        Assert.Contains("lifeText: Lives: 4", lines);
        Assert.Contains("scoreText: Score: -1000", lines);
    }

    [Fact]
    public void Ten_right_answers_finish_the_quiz()
    {
        Host host = Play.Start("Quiz");
        // The first question shows within 0.2 s. Each right answer advances answeredText as n/10,
        // except the tenth, which blanks it.
        host.Execute("wait 0.2");
        for (int answered = 1; answered <= 10; answered++)
        {
            Play.WaitFor(host, () => Play.Text("QuestionText").StartsWith("What is"));
            host.Execute(Answer());
            List<string> lines = host.Execute("press Return");
            Assert.Contains(answered < 10 ? "answeredText: " + answered + "/10" : "answeredText:  ", lines);
        }
        Assert.Equal("You have answered all of the questions required.", Play.Text("QuestionText"));
    }

    [Fact]
    public void A_wrong_quiz_answer_says_so_and_RightArrow_asks_again()
    {
        Host host = Play.Start("Quiz");
        host.Execute("wait 0.2");
        string question = Play.Text("QuestionText");
        host.Execute("press Alpha0 Alpha0 Alpha0 Alpha0 Alpha0");
        Assert.Contains("QuestionText: That is incorrect.", host.Execute("press Return"));
        // RightArrow brings a new question without counting an answer; a right answer to that
        // question then counts as 1/10.
        Assert.Contains(host.Execute("press RightArrow"), line => line.StartsWith("QuestionText: What is"));
        Assert.Equal("0/10", Play.Text("answeredText"));
        Assert.NotEqual(question, Play.Text("QuestionText"));
        host.Execute(Answer());
        Assert.Contains("answeredText: 1/10", host.Execute("press Return"));
    }
}
