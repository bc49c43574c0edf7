/*
 * Exercises the scripts of levels 2 to 6, one at a time, on a freshly started level. Each test
 * builds the script's object in the room with Game.Add and hangs hidden Image objects on its
 * public fields as targets. It then drives the script by clicks, selected tools, added steps or
 * direct calls. It checks active flags, colors, Animator states, PlayerPrefs keys and saved paths.
 * FinishLevels marks levels as finished by saving evidences and setting two PlayerPrefs keys, and
 * the Y6 scripts are checked against that.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts of levels 2 to 6.
public class LevelTests
{
    [Fact]
    public void PencilWrites41OrAfterTheRuler40()
    {
        Game.Level(2);
        Y2Writing paper = Game.Add<Y2Writing>("Y2Paper");
        paper.pencil = Game.Hidden("Pencil").transform;
        paper.word41 = Game.Hidden("Word41").transform;
        paper.word40 = Game.Hidden("Word40").transform;
        paper.word41.position = new Vector3(2, 1, 0);
        Game.Tool("Y2Pencil", "", 2);
        // The pencil is not selected on this click, so F2 must stay hidden.
        Game.Click("Mains/Y2/Y2Paper");
        Assert.Null(Game.Active("Options/Mask2/Things/L2/F2"));
        Game.Select("Y2Pencil");
        // The pencil is checked in the middle of writing, at 0.5 s; after 2 more seconds the
        // writing is over and the pencil is hidden again.
        Game.Click("Mains/Y2/Y2Paper", 0.5f);
        Assert.True(paper.pencil.gameObject.activeSelf);
        Engine.Run(2);
        Assert.True(paper.word41.gameObject.activeSelf);
        Assert.Equal(1f, paper.word41.GetComponent<Image>().color.a);
        Assert.False(paper.word40.gameObject.activeSelf);
        Assert.False(paper.pencil.gameObject.activeSelf);
        Assert.NotNull(Game.Active("Options/Mask2/Things/L2/F2"));
        Assert.NotNull(Game.Active("BackToMenuChoose(Clone)"));
        Assert.Equal(6, PlayerPrefs.GetInt("Y2Paper"));
        Assert.Contains("Mains/Y2/Word41", Game.Saved(d => d.openPath));
        // With Y2RulerUsed the next click writes 40 instead and sets Y2Paper40; that is the
        // pencil's second and last use, so it leaves the bag.
        Steps.AddStep("Y2RulerUsed");
        Game.Click("Mains/Y2/Y2Paper", 2.5f);
        Assert.True(paper.word40.gameObject.activeSelf);
        Assert.Equal(6, PlayerPrefs.GetInt("Y2Paper40"));
        Assert.Null(Tools.ToolRoot.Find("Y2Pencil"));
        Game.NoErrors();
    }

    [Fact]
    public void DrawerGivesAndTakesTheKeyBoneAndWeightAndKeepsItsState()
    {
        Game.Level(3);
        // The two drawer-out objects are not given to any field; they are looked up by these names
        // in the room, and shown or hidden with the drawer's state.
        GameObject outUp = Game.Hidden("Y3DrawerOutUp");
        GameObject outDown = Game.Hidden("Y3DrawerOutDown");
        Y3DrawerPut drawer = Game.Add<Y3DrawerPut>("Y3Drawer");
        drawer.up = Game.Hidden("Up");
        drawer.down = Game.Hidden("Down");
        drawer.keyIn = Game.Hidden("KeyIn");
        drawer.boneIn = Game.Hidden("BoneIn");
        drawer.head = Game.Hidden("Head");
        // With Y3Drawer unset, which reads 0, the drawer starts up with the key inside and the
        // up-out object shown.
        Engine.Run(0.1f);
        Assert.True(drawer.up.activeSelf && drawer.keyIn.activeSelf && outUp.activeSelf);
        // State 1: the key goes to the bag, the head shows, and the drawer is no longer up.
        Game.Click("Mains/Y3/Y3Drawer");
        Assert.NotNull(Tools.ToolRoot.Find("Y3Key"));
        Assert.True(drawer.head.activeSelf && !drawer.up.activeSelf && !outUp.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Y3Drawer"));
        Game.Tool("Y3FaMa");
        Game.Select("Y3FaMa");
        // State 3: Y3FaMa is taken from the bag, the drawer goes down, and the down-out object
        // shows.
        Game.Click("Mains/Y3/Y3Drawer");
        Assert.True(drawer.down.activeSelf && outDown.activeSelf && !drawer.head.activeSelf);
        Assert.Null(Tools.ToolRoot.Find("Y3FaMa"));
        Assert.Equal(3, PlayerPrefs.GetInt("Y3Drawer"));
        Game.Tool("Y3Bone2");
        Game.Select("Y3Bone2");
        // State 2: Y3Bone2 is taken, Y3FaMa comes back to the bag, and the drawer is up with the
        // bone inside.
        Game.Click("Mains/Y3/Y3Drawer");
        Assert.NotNull(Tools.ToolRoot.Find("Y3FaMa"));
        Assert.True(drawer.up.activeSelf && drawer.boneIn.activeSelf && !outDown.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("Y3Drawer"));
        Game.NoErrors();
    }

    [Fact]
    public void PhotoStartsItsDialogueUnsaved()
    {
        Game.Level(3);
        // The object has Y3PhotoSpeak alone, with no Image; the dialogue is expected to open by
        // itself within 1.5 s, and two clicks finish it and close it.
        Game.Add("Y3Photo", null, typeof(Y3PhotoSpeak));
        Engine.Run(1.5f);
        Assert.NotNull(Game.Active("Dialogue(Clone)/ContentMask/Content"));
        Game.Click("Dialogue(Clone)", 0.1f);
        Game.Click("Dialogue(Clone)");
        Assert.Null(Game.Active("Dialogue(Clone)"));
        Game.NoErrors();
    }

    [Fact]
    public void MouseHolesTakeTheToyCatAndTheBallAndTheMouseMovesByThem()
    {
        Game.Level(4);
        // The paper click object sits hidden under a Loads object in the room, where
        // ShowPaperClick is expected to find it by name.
        GameObject paperClick = Game.Hidden("Y4Num39PaperClick", Game.Add("Loads").transform);
        Animator cat = Game.Add("Y4Cat", null, typeof(Image), typeof(Animator)).GetComponent<Animator>();
        Animator mouse = Game.Add("Y4Mouse", null, typeof(Image), typeof(Animator)).GetComponent<Animator>();
        Y4MouseHole[] holes = new Y4MouseHole[2];
        for (int i = 0; i < 2; i++)
        {
            holes[i] = Game.Add<Y4MouseHole>("Y4CatHoleClick" + (i + 1));
            holes[i].toyCat = Game.Hidden("ToyCat" + i);
            holes[i].ball = Game.Hidden("Ball" + i);
            // Both holes share the same cat Animator and the same mouse Animator.
            holes[i].realCat = cat.gameObject;
            holes[i].mouse = mouse.gameObject;
        }
        Game.Tool("Y4ToyCat");
        Game.Tool("Y4CatBall");
        // Before any hole is filled, the mouse is expected to play Y4MouseMoveTop.
        holes[0].MouseMove();
        Assert.Equal("Y4MouseMoveTop", mouse.currentState);
        Game.Click("Mains/Y4/Y4CatHoleClick1");
        Assert.False(holes[0].toyCat.activeSelf);
        Game.Select("Y4ToyCat");
        // With the toy cat selected, hole 1 shows the toy cat in full white, stops taking raycasts
        // and is saved as deleted.
        Game.Click("Mains/Y4/Y4CatHoleClick1");
        Assert.True(holes[0].toyCat.activeSelf);
        Assert.Equal(Color.white, holes[0].toyCat.GetComponent<Image>().color);
        Assert.False(holes[0].GetComponent<Image>().raycastTarget);
        Assert.Contains("Mains/Y4/Y4CatHoleClick1", Game.Saved(d => d.deletePath));
        // With one hole filled, the mouse move becomes Y4MouseMove.
        holes[0].MouseMove();
        Assert.Equal("Y4MouseMove", mouse.currentState);
        Game.Select("Y4CatBall");
        // The ball in hole 2 moves the real cat to Y4CatMove2 and stores 2 under Y4Cat. After the
        // next MouseMove the mouse plays Y4MouseMove3, and Y4Num39 is saved as deleted.
        Game.Click("Mains/Y4/Y4CatHoleClick2");
        Assert.True(holes[1].ball.activeSelf);
        Assert.Equal("Y4CatMove2", cat.currentState);
        Assert.Equal(2, PlayerPrefs.GetInt("Y4Cat"));
        holes[1].MouseMove();
        Assert.Equal("Y4MouseMove3", mouse.currentState);
        Assert.Contains("Mains/Y4/Y4Num39", Game.Saved(d => d.deletePath));
        holes[1].ShowPaperClick();
        Assert.True(paperClick.activeSelf);
        // Lose is called directly, and a Lose1 clone is expected 0.1 s later.
        holes[1].Lose();
        Engine.Run(0.1f);
        Assert.NotNull(Game.Active("Lose1(Clone)"));
        Game.NoErrors();
    }

    [Fact]
    public void CatSaveSitsTheCatInItsHoleUntilTheLevelIsCleared()
    {
        Game.Level(4);
        // Y4Cat is set to 1 before the cat object exists. On start the cat is expected at hole1's
        // position with its Animator off, hole1 destroyed and hole2 kept.
        PlayerPrefs.SetInt("Y4Cat", 1);
        Y4CatSave cat = Game.Add("Y4Cat", null, typeof(Image), typeof(Animator), typeof(Y4CatSave)).GetComponent<Y4CatSave>();
        cat.hole1 = Game.Add("Hole1").transform;
        cat.hole2 = Game.Add("Hole2").transform;
        cat.hole1.position = new Vector3(3, 2, 0);
        Engine.Run(0.1f);
        Assert.Equal(new Vector3(3, 2, 0), cat.transform.position);
        Assert.False(cat.GetComponent<Animator>().enabled);
        Assert.True(cat.hole1 == null);
        Assert.True(cat.hole2 != null);
        // DeletData(4) removes Y4Cat, which then reads back as 0.
        GameSave.instance.DeletData(4);
        Assert.Equal(0, PlayerPrefs.GetInt("Y4Cat"));
    }

    [Fact]
    public void LampSwitchTogglesTheNightAndTheHandLampEndsItForGood()
    {
        Game.Level(5);
        Y5ClickSwitchLamp lamp = Game.Add<Y5ClickSwitchLamp>("Y5Switch");
        GameObject night = Game.Add("Y5Night", null, typeof(Image));
        lamp.nightBG = night;
        lamp.handLamp = Game.Add("Y5Hand", null, typeof(Image));
        // The first click turns the night off and leaves the hand lamp's Image at alpha 0; the
        // second click brings the night back, fully opaque.
        Game.Click("Mains/Y5/Y5Switch");
        Assert.False(night.activeSelf);
        Assert.Equal(0f, lamp.handLamp.GetComponent<Image>().color.a);
        Game.Click("Mains/Y5/Y5Switch");
        Assert.True(night.activeSelf);
        Assert.Equal(1f, night.GetComponent<Image>().color.a);
        // With Y5HandLamp added, the third click destroys both the night and the switch and saves
        // the night as deleted.
        Steps.AddStep("Y5HandLamp");
        Game.Click("Mains/Y5/Y5Switch");
        Assert.True(night == null && lamp == null);
        Assert.Contains("Mains/Y5/Y5Night", Game.Saved(d => d.deletePath));
        GameObject hall = Game.Add("Y5Hall");
        // On start, Y5CloseScenes is expected to hide its close target and bring up a Catch clone.
        Game.Add("Y5Close", null, typeof(Y5CloseScenes)).GetComponent<Y5CloseScenes>().close = hall;
        Engine.Run(0.1f);
        Assert.False(hall.activeSelf);
        Assert.NotNull(Game.Active("Catch(Clone)"));
        Game.NoErrors();
    }

    /// <summary>
    /// Makes the given levels count as finished. Each listed level that has an entry in evidences
    /// (1, 3, 4 and 6) saves that evidence. Y2Paper and Level5Pass are set to 6 when 2 or 5 is
    /// listed, and to 0 otherwise. Levels must lie between 1 and 6, since any other value indexes
    /// outside the array.
    /// </summary>
    static void FinishLevels(params int[] levels)
    {
        string[] evidences = { "Y1Radio", null, "Y3DogDaliyPaper", "Y4DogNet", null, "Y6Information" };
        foreach (int level in levels)
        {
            if (evidences[level - 1] != null)
                GameSave.instance.SaveEvidences(evidences[level - 1]);
        }
        // Both keys are written on every call, so a later call without 2 or 5 clears them again:
        // FinishLevels(1, 2, 3, 4) sets Level5Pass back to 0.
        PlayerPrefs.SetInt("Y2Paper", System.Array.IndexOf(levels, 2) >= 0 ? 6 : 0);
        PlayerPrefs.SetInt("Level5Pass", System.Array.IndexOf(levels, 5) >= 0 ? 6 : 0);
    }

    [Fact]
    public void LevelPassManagerShowsOrHidesByTheLevelsDone()
    {
        Game.Level(6);
        FinishLevels(1, 2, 5);
        // After FinishLevels(1, 2, 5), levels 1, 2 and 5 count as done, while 3, 4 and 6 do not,
        // so Finish1_4 is false.
        bool[] done = { true, true, false, false, true, false };
        for (int level = 1; level <= 6; level++)
            Assert.Equal(done[level - 1], Y6LevelPassManager.FinishLevel(level));
        Assert.False(Y6LevelPassManager.Finish1_4());
        // A manager needs all of its checkLevels done. shown needs 1 and 2 and stays on, while
        // notShown needs 1 and 3 and is hidden. With hide set the result is reversed: hidden has 2
        // and 5 done and goes off, while notHidden lacks level 6 and stays on.
        GameObject shown = Game.Add("Shown", null, typeof(Y6LevelPassManager));
        shown.GetComponent<Y6LevelPassManager>().checkLevels = new[] { 1, 2 };
        GameObject notShown = Game.Add("NotShown", null, typeof(Y6LevelPassManager));
        notShown.GetComponent<Y6LevelPassManager>().checkLevels = new[] { 1, 3 };
        GameObject hidden = Game.Add("Hidden", null, typeof(Y6LevelPassManager));
        hidden.GetComponent<Y6LevelPassManager>().checkLevels = new[] { 2, 5 };
        hidden.GetComponent<Y6LevelPassManager>().hide = true;
        GameObject notHidden = Game.Add("NotHidden", null, typeof(Y6LevelPassManager));
        notHidden.GetComponent<Y6LevelPassManager>().checkLevels = new[] { 5, 6 };
        notHidden.GetComponent<Y6LevelPassManager>().hide = true;
        Engine.Run(0.1f);
        Assert.True(shown.activeSelf && notHidden.activeSelf);
        Assert.False(notShown.activeSelf || hidden.activeSelf);
        // Adding evidences for levels 3 and 4 makes Finish1_4 true; Y2Paper stays 6 because 2 is
        // listed again.
        FinishLevels(1, 2, 3, 4);
        Assert.True(Y6LevelPassManager.Finish1_4());
    }

    [Fact]
    public void Bag2FillsTheBagWithTheEvidencesInLevel6Only()
    {
        // The evidence is picked up in level 1. Level 6 is then started without Game.Fresh, so
        // PlayerPrefs and the saved evidences carry over.
        Game.Level(1);
        PickUpTool radio = Game.Add<PickUpTool>("Y1Radio");
        radio.type = PickUpTool.ToolType.Evidence;
        Game.Click("Mains/Y1/Y1Radio");
        Menu.PlayGame(6);
        Engine.Run(0.2f);
        GameSave.instance.SaveEvidences("Y4DogNet");
        Game.Tool("Y4DogNet", "Evidence");
        // In level 6, Bag2 is expected to bag every saved evidence that is not yet in the bag.
        // Y1Radio joins the Y4DogNet already there without a duplicate, which makes 2 icons.
        Game.Add("Bag2", null, typeof(Y6Bag2Init));
        Engine.Run(0.1f);
        Assert.Equal("Evidence", Tools.ToolRoot.Find("Y1Radio").tag);
        Assert.Equal(2, Tools.ToolRoot.childCount);
        // Started again in level 3, Bag2 is expected to hide itself, and the bag holds nothing.
        Menu.PlayGame(3);
        Engine.Run(0.2f);
        GameObject bag2 = Game.Add("Bag2", null, typeof(Y6Bag2Init));
        Engine.Run(0.1f);
        Assert.False(bag2.activeSelf);
        Assert.Equal(0, Tools.ToolRoot.childCount);
    }

    [Fact]
    public void CopSpeaksOnceWhenLevels1To4AreDoneAndLevels2And4BegForARating()
    {
        Game.Level(6);
        GameObject mask = Game.Add("CopMask");
        Game.Add("Cop", null, typeof(Y6CopShowOrNot)).GetComponent<Y6CopShowOrNot>().copMask = mask;
        // With no level finished, the cop mask stays on.
        Engine.Run(0.1f);
        Assert.True(mask.activeSelf);
        FinishLevels(1, 2, 3, 4);
        // A second cop script, added after levels 1 to 4 count as done, hides the mask and stores
        // 6 under CopLeft. It also opens a dialogue within 1.5 s.
        Game.Add("Cop2", null, typeof(Y6CopShowOrNot)).GetComponent<Y6CopShowOrNot>().copMask = mask;
        Engine.Run(1.5f);
        Assert.False(mask.activeSelf);
        Assert.Equal(6, PlayerPrefs.GetInt("CopLeft"));
        Assert.NotNull(Game.Active("Dialogue(Clone)"));
        // BegToPJ is expected to show nothing while GameStart.level is 6, and to show its clone
        // once the level is set to 4.
        Game.Add("BegToPJ", null, typeof(Y6BegToPJ));
        Engine.Run(0.1f);
        Assert.Null(Game.Active("BegToPJ(Clone)"));
        GameStart.level = 4;
        Game.Add("BegToPJ2", null, typeof(Y6BegToPJ));
        Engine.Run(0.1f);
        Assert.NotNull(Game.Active("BegToPJ(Clone)"));
        Game.NoErrors();
    }

    [Fact]
    public void JokeStateOpensLevel5HidesTheMaskAndPicksTheJokeResult()
    {
        Game.Level(6);
        // With Y6Joke unset, the big mask stays and L5 is not interactable. Y6JokeCorrect without
        // correct set brings up ChooseWrong.
        GameObject mask = Game.Add("Y6BigMask", null, typeof(Image), typeof(Y6HideMask));
        Game.Add("Wrong", null, typeof(Y6JokeCorrect));
        Engine.Run(0.5f);
        Assert.True(mask.activeSelf);
        Assert.False(Game.Active("Options/Mask2/Things/L5").GetComponent<Button>().interactable);
        Assert.NotNull(Game.Active("ChooseWrong(Clone)"));
        // With 6 under Y6Joke, a new mask hides itself and Y6LevelOpen makes L5 interactable.
        PlayerPrefs.SetInt("Y6Joke", 6);
        GameObject mask2 = Game.Add("Y6BigMask2", null, typeof(Image), typeof(Y6HideMask));
        Game.Add("Open", null, typeof(Y6LevelOpen));
        Engine.Run(0.5f);
        Assert.False(mask2.activeSelf);
        Assert.True(Game.Active("Options/Mask2/Things/L5").GetComponent<Button>().interactable);
        // correct is set before the next Run, during which this script is expected to switch to
        // level 5 and show its room.
        Game.Add("Right", null, typeof(Y6JokeCorrect)).GetComponent<Y6JokeCorrect>().correct = true;
        Engine.Run(0.2f);
        Assert.Equal(5, GameStart.level);
        Assert.NotNull(Game.Active("Mains/Y5"));
    }

    [Fact]
    public void ClickScriptsOpenSpeakAndClose()
    {
        Game.Level(6);
        GameObject come = Game.Hidden("Come");
        Game.Add<Y6ComeOpen>("Door").open = come;
        // Come opens only after both Y6NoteBookOpen and Y6FlowerBlack are added; with only the
        // first, the click leaves it hidden.
        Steps.AddStep("Y6NoteBookOpen");
        Game.Click("Mains/Y6/Door");
        Assert.False(come.activeSelf);
        Steps.AddStep("Y6FlowerBlack");
        Game.Click("Mains/Y6/Door");
        Assert.True(come.activeSelf);

        GameObject bubble = Game.Hidden("Bubble");
        // The label gives the bubble a Text child. After a click and 1 s the bubble shows with
        // that text fully opaque, and within another 1.5 s the bubble has hidden itself.
        Scenes.Label("Words", bubble.transform, "Hi");
        Game.Add<Y6PersonSpeak>("Person").showGo = bubble;
        Game.Click("Mains/Y6/Person", 1);
        Assert.True(bubble.activeSelf);
        Assert.Equal(1f, bubble.GetComponentInChildren<Text>().color.a);
        Engine.Run(1.5f);
        Assert.False(bubble.activeSelf);

        Y6ClickClose close = Game.Add<Y6ClickClose>("Note");
        // tr is expected to grow: it is below scale 1 after 0.1 s and exactly one after 0.5 s
        // more. A click then destroys the Y6ClickClose.
        close.tr = Game.Add("Paper", close.transform).transform;
        Engine.Run(0.1f);
        Assert.True(close.tr.localScale.x < 1);
        Engine.Run(0.5f);
        Assert.Equal(Vector3.one, close.tr.localScale);
        Game.Click("Mains/Y6/Note");
        Assert.True(close == null);
        Game.NoErrors();
    }
}
