/*
 * Follows a level from the menu into its room and then through saving, reloading, close-ups, doors
 * and the exit. Most tests start with Game.Level and click through the room that Scenes builds.
 * The reload test instead clears the steps and resets the engine by hand but keeps PlayerPrefs, so
 * restored progress can only come from the save. Close-ups open under Secondary and are left
 * through BackToMain. The exit test goes back to scene 0, then on to level 2 through the Escape
 * buttons.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Start, resume, close-ups and rooms, doors by steps, escape.
public class LevelFlowTests
{
    [Fact]
    public void MenuLevelButtonLoadsTheLevelRoom()
    {
        Game.MenuScene();
        // The menu's L1 button is expected to load scene 1, set level 1, show Y1Key in the room
        // and give the VagueMain image the Y1Vague sprite.
        Game.Click("Levels/L1", 0.2f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(1, GameStart.level);
        Assert.NotNull(Game.Active("Mains/Y1/Y1Key"));
        Assert.Equal("Y1Vague", PanelManager.pageRoot.Find("VagueMain").GetComponent<Image>().sprite.name);
        Game.NoErrors();
    }

    [Fact]
    public void ReenteringALevelRestoresItsProgressAndDeletDataClearsIt()
    {
        Game.Level(1);
        // The progress to be restored is built up here. Y1Key is picked up; then come a CanOpen
        // tool with 2 uses and combine name Y1Pair, and an evidence. Finally the key is used on
        // Y1Door.
        Game.Click("Mains/Y1/Y1Key");
        PickUpTool lens = Game.Add<PickUpTool>("Y1Lens");
        lens.SceneName = "Y1";
        lens.type = PickUpTool.ToolType.CanOpen;
        lens.UseTimes = 2;
        lens.combineName = "Y1Pair";
        PickUpTool radio = Game.Add<PickUpTool>("Y1Radio");
        radio.SceneName = "Y1";
        radio.type = PickUpTool.ToolType.Evidence;
        Engine.Run(0.1f);
        Game.Click("Mains/Y1/Y1Lens");
        Game.Click("Mains/Y1/Y1Radio");
        Game.Select("Y1Key");
        Game.Click("Mains/Y1/Y1Door");

        // Unlike Game.Level, this keeps PlayerPrefs, so everything asserted after the restart must
        // come back from the save.
        Steps.ClearSteps();
        Engine.Reset();
        Menu.PlayGame(1);
        Engine.Run(0.5f);
        Assert.True(Steps.CheckStep("Y1DoorOpen") && Steps.CheckStep("Y1Lens"));
        Transform icon = Tools.ToolRoot.Find("Y1Lens");
        Assert.Equal("CanOpen", icon.tag);
        Assert.Equal(2, icon.GetComponent<ClickOnTools>().useTimes);
        Assert.Equal("Y1Pair", icon.GetComponent<ClickOnTools>().combineName);
        Assert.Equal("Evidence", Tools.ToolRoot.Find("Y1Radio").tag);
        // The key was spent on the door, so it is expected neither in the bag nor back in the
        // room; the door is gone and Y1Cabinet is shown.
        Assert.Null(Tools.ToolRoot.Find("Y1Key"));
        Assert.Contains("Y1Radio", GameSave.instance.df.evidences);
        Assert.Null(Game.Active("Mains/Y1/Y1Key"));
        Assert.Null(Game.Room.Find("Y1Door"));
        Assert.NotNull(Game.Active("Mains/Y1/Y1Cabinet"));

        // DeletData(1) empties the steps at once, and the next start of level 1 has Y1Key back in
        // the room and no Y1Lens in the bag.
        GameSave.instance.DeletData(1);
        Assert.Empty(Steps.levelSteps);
        Engine.Reset();
        Menu.PlayGame(1);
        Engine.Run(0.5f);
        Assert.NotNull(Game.Active("Mains/Y1/Y1Key"));
        Assert.Null(Tools.ToolRoot.Find("Y1Lens"));
        Game.NoErrors();
    }

    [Fact]
    public void FreshLevelWhoseFirstChangeOnlyOpensStillLoadsPages()
    {
        Game.Level(1);
        Door door = Game.Add<Door>("Gate");
        // Gate has only an open target, so clicking it saves an opened path and nothing else; the
        // Coins page must still come up afterwards.
        door.openTars.Add(Game.Hidden("Inside"));
        Engine.Run(0.1f);
        Game.Click("Mains/Y1/Gate");
        Game.Click("Coins");
        Assert.NotNull(Game.Active("ShopRoot/CreateGoldPanel/Panel/Close"));
        Game.NoErrors();
    }

    [Fact]
    public void CloseUpOpensOverTheRoomAndBackToMainFadesItOut()
    {
        Game.Level(1);
        // The cabinet is switched on by hand, so Active and the click find it active without
        // solving the door first.
        Game.Room.Find("Y1Cabinet").gameObject.SetActive(true);
        Game.Click("Mains/Y1/Y1Cabinet");
        Assert.NotNull(Game.Active("Secondary/Y1Lock"));
        // The close-up brings VagueMain under Secondary at full opacity. BackToMain then hides the
        // lock, VagueMain and the BackToMain button itself.
        Assert.Equal(1f, Game.Active("Secondary/VagueMain").GetComponent<Image>().color.a);
        Game.Click("BackToMain");
        Assert.Null(Game.Active("Secondary/Y1Lock"));
        Assert.Null(Game.Active("Secondary/VagueMain"));
        Assert.Null(Game.Active("BackToMain"));
        // Reopening the cabinet shows the lock again with its N1 key.
        Game.Click("Mains/Y1/Y1Cabinet");
        Assert.NotNull(Game.Active("Secondary/Y1Lock/N1"));
        Game.NoErrors();
    }

    [Fact]
    public void SolvedLockWithUnloadScenesChangesTheRoom()
    {
        Game.Level(1);
        // Placed under the page root, the safe appears as Secondary/Y1Safe; it carries a lock, and
        // a ClickToLoad that points at Y2 with changeMain set.
        GameObject safe = Game.Add("Y1Safe", PanelManager.pageRoot, typeof(Image), typeof(NumKeyDoor), typeof(ClickToLoad));
        NumKeyDoor door = safe.GetComponent<NumKeyDoor>();
        // The single key N starts with the text "0" and the correct key is "1"; one click on N is
        // expected to solve the lock.
        door.Keys.Add(Scenes.Label("N", safe.transform, "0").gameObject);
        door.CorrectKey = "1";
        door.unloadScene = true;
        ClickToLoad load = safe.GetComponent<ClickToLoad>();
        load.folderName = "Y2";
        load.loadName = "Y2";
        load.changeMain = true;
        Engine.Run(0.1f);
        Game.Click("Secondary/Y1Safe/N");
        // Solving the lock with unloadScene set hides the safe and the current room, and brings up
        // Mains/Y2 without a BackToMain button.
        Assert.False(safe.activeSelf);
        Assert.False(Game.Room.gameObject.activeSelf);
        Assert.NotNull(Game.Active("Mains/Y2"));
        Assert.Null(Game.Active("BackToMain"));
        Game.NoErrors();
    }

    [Fact]
    public void DoorOpensOnlyOnceItsStepsAreDone()
    {
        Game.Level(1);
        Door door = Game.Add<Door>("Gate");
        door.step_Need.Add("Y1Power");
        door.step_Add = "Y1GateOpen";
        door.toolName = "Y1Crowbar";
        Game.Tool("Y1Crowbar");
        Game.Select("Y1Crowbar");
        GameObject inside = Game.Hidden("Inside");
        GameObject bars = Game.Add("Bars", null, typeof(Image));
        door.openTars.Add(inside);
        door.closeTars.Add(bars);
        Engine.Run(0.1f);
        // The crowbar is already selected, but the Y1Power step is missing, so the click must open
        // nothing and leave the tool in the bag.
        Game.Click("Mains/Y1/Gate");
        Assert.False(inside.activeSelf);
        Assert.NotNull(Tools.ToolRoot.Find("Y1Crowbar"));
        Steps.AddStep("Y1Power");
        // With the step in place, the click shows Inside, destroys Bars and uses up the one-use
        // crowbar. It also adds Y1GateOpen and saves both changes.
        Game.Click("Mains/Y1/Gate");
        Assert.True(inside.activeSelf);
        Assert.True(bars == null);
        Assert.Null(Tools.ToolRoot.Find("Y1Crowbar"));
        Assert.True(Steps.CheckStep("Y1GateOpen"));
        Assert.Contains("Mains/Y1/Inside", Game.Saved(d => d.openPath));
        Assert.Contains("Mains/Y1/Bars", Game.Saved(d => d.deletePath));
    }

    [Fact]
    public void SolvingLevel1OpensTheExitWhoseButtonsLeaveOrGoOn()
    {
        Game.Level(1);
        // This is the whole of level 1: the key, then the door, then the cabinet, and on the lock
        // N1, N2, N2; the exit appears only after the third key press.
        Game.Click("Mains/Y1/Y1Key");
        Game.Select("Y1Key");
        Game.Click("Mains/Y1/Y1Door");
        Game.Click("Mains/Y1/Y1Cabinet");
        Game.Click("Secondary/Y1Lock/N1");
        Game.Click("Secondary/Y1Lock/N2");
        Assert.Null(Game.Active("Mains/Y1/Escape"));
        Game.Click("Secondary/Y1Lock/N2");
        Assert.NotNull(Game.Active("Mains/Y1/Escape"));
        Assert.Equal(0f, Game.Room.Find("Escape/Texts").position.y);
        Assert.Equal(6, PlayerPrefs.GetInt("LevelOpen2"));
        Assert.Null(Game.Active("Secondary/Y1Lock"));

        // Back returns to scene 0. Level 1 is then started again and, after 2 s, Next is expected
        // to move on to level 2 and show its room.
        Game.Click("Mains/Y1/Escape/Texts/Back", 0.2f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Menu.PlayGame(1);
        Engine.Run(2);
        Game.Click("Mains/Y1/Escape/Texts/Next", 0.2f);
        Assert.Equal(2, GameStart.level);
        Assert.NotNull(Game.Active("Mains/Y2"));
        Game.NoErrors();
    }
}
