/*
 * Drives dialogues that level scripts open, and checks the text typed into the Dialogue clone.
 * Each test sets CurrentUICulture before starting its level, so the Language lookups and the
 * expected strings come from a known language. The text is read through Content. A click on
 * Dialogue(Clone) first completes the line, and a second click closes the dialogue.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Dialogues, started by the level scripts.
public class DialogueTests
{
    static Text Content()
    {
        // When no dialogue is active, this throws a NullReferenceException rather than returning
        // null, because Active gives null and GetComponent is then called on it.
        return Game.Active("Dialogue(Clone)/ContentMask/Content").GetComponent<Text>();
    }

    [Fact]
    public void WrongToolDialogueTypesItsLineAndClosesOnClicks()
    {
        CultureInfo.CurrentUICulture = new CultureInfo("en-US");
        Game.Level(4);
        Y4BrokenClick broken = Game.Add<Y4BrokenClick>("Y4Broken");
        broken.usingName = "Y4Hammer";
        broken.diaIndexs.Add("photo");
        broken.orders.Add(0);
        // After 1.5 s the typing has begun but not ended: the shown text is a non-empty start of
        // the full line, yet not the whole of it.
        Game.Click("Mains/Y4/Y4Broken", 1.5f);
        string line = Language.Dialogue("photo");
        Assert.NotEqual(string.Empty, Content().text);
        Assert.StartsWith(Content().text, line);
        Assert.NotEqual(line, Content().text);
        Game.Click("Dialogue(Clone)", 0.1f);
        Assert.Equal(line, Content().text);
        Game.Click("Dialogue(Clone)");
        Assert.Null(Game.Active("Dialogue(Clone)"));
        // No Em clone is left once the dialogue closes, and none appears when the right tool
        // Y4Hammer is used.
        Assert.Null(Game.Active("Em(Clone)"));

        Game.Tool("Y4Hammer");
        Game.Select("Y4Hammer");
        Game.Click("Mains/Y4/Y4Broken");
        Assert.Null(Game.Active("Em(Clone)"));
        Game.NoErrors();
    }

    [Fact]
    public void RightJokeEndsByOpeningJokeCorrectAndLevel5()
    {
        CultureInfo.CurrentUICulture = new CultureInfo("ja-JP");
        Game.Level(6);
        Y6JokeChoose joke = Game.Add<Y6JokeChoose>("Y6Joke");
        joke.jokeCorrect = Game.Hidden("JokeCorrect");
        joke.jokeWrong = Game.Hidden("JokeWrong");
        // JokeMan(3) is expected to take the right-joke path within 1.5 s. That path makes L5
        // interactable, stores 6 under Y6Joke and saves the big mask as deleted.
        joke.JokeMan(3);
        Engine.Run(1.5f);
        Assert.True(Game.Active("Options/Mask2/Things/L5").GetComponent<Button>().interactable);
        Assert.Equal(6, PlayerPrefs.GetInt("Y6Joke"));
        Assert.Contains("Mains/Y6/Y6BigMask", Game.Saved(d => d.deletePath));
        Game.Click("Dialogue(Clone)", 0.1f);
        Assert.Equal("はははは！面白い、行っていいよ。", Content().text);
        Game.Click("Dialogue(Clone)");
        // jokeCorrect shows only after the dialogue is closed, and it is not added to the saved
        // open paths.
        Assert.True(joke.jokeCorrect.activeSelf);
        Assert.False(joke.jokeWrong.activeSelf);
        Assert.DoesNotContain("Mains/Y6/JokeCorrect", Game.Saved(d => d.openPath));
        Game.NoErrors();
    }
}
