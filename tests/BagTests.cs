/*
 * Checks picking up, selecting and spending bag tools on a freshly started level 1. Each test adds
 * its own objects to the room with Game.Add or Game.Hidden, sets the public fields of the
 * component under test, and runs the engine briefly before the first click. It then drives the
 * scene through Game.Click and Game.Select. Results are read back from the icons under
 * Tools.ToolRoot, from the step list, from the active hierarchy and from the save under the
 * level's PlayerPrefs key. Most tests end with Game.NoErrors, which fails if any exception text
 * was written to the error log.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The bag, its tools, and tools used on the room.
public class BagTests
{
    [Fact]
    public void PickingUpAnEvidenceBagsItAndLightsItsFlag()
    {
        Game.Level(1);
        // Game.Add<T> also gives the object an Image, so its color can be checked and it can be
        // clicked like any room object.
        PickUpTool radio = Game.Add<PickUpTool>("Y1Radio");
        radio.SceneName = "Y1";
        radio.type = PickUpTool.ToolType.Evidence;
        radio.UseTimes = 2;
        Engine.Run(0.1f);
        Game.Click("Mains/Y1/Y1Radio");
        Transform icon = Tools.ToolRoot.Find("Y1Radio");
        Assert.Equal("Evidence", icon.tag);
        Assert.Equal(2, icon.GetComponent<ClickOnTools>().useTimes);
        // A freshly bagged tool is not the one in use, so its icon takes the unselected color
        // rather than white.
        Assert.Equal(Tools.unUsingColor, icon.GetComponent<Image>().color);
        // Unity's overloaded == is true for a destroyed object, so this passes only if picking up
        // destroyed the PickUpTool.
        Assert.True(radio == null);
        // Saved reads one array out of the level's saved DataForSave, and turns a null array into
        // an empty one.
        Assert.Contains("Mains/Y1/Y1Radio", Game.Saved(d => d.deletePath));
        Assert.Contains("Y1Radio", Game.Saved(d => d.toolsHaving));
        Assert.Contains("Y1Radio", GameSave.instance.df.evidences);
        Assert.NotNull(Game.Active("Options/Mask2/Things/L1/F1"));
        Game.NoErrors();
    }

    [Fact]
    public void PickUpWaitsForItsStepsAndItsTool()
    {
        Game.Level(1);
        PickUpTool coin = Game.Add<PickUpTool>("Y1Coin");
        coin.Step_Need.Add("Y1DoorOpen");
        coin.usingName = "Y1Key";
        coin.Step_Add = "Y1CoinTaken";
        // The key is in the bag but not selected, and the step is missing, so the first click must
        // leave the coin where it is.
        Game.Tool("Y1Key");
        Game.Click("Mains/Y1/Y1Coin");
        // With the step added, the second click still fails because Y1Key is not selected; only
        // the third click, after Select, bags the coin and adds Y1CoinTaken.
        Steps.AddStep("Y1DoorOpen");
        Game.Click("Mains/Y1/Y1Coin");
        Assert.Null(Tools.ToolRoot.Find("Y1Coin"));
        Game.Select("Y1Key");
        Game.Click("Mains/Y1/Y1Coin");
        Assert.NotNull(Tools.ToolRoot.Find("Y1Coin"));
        Assert.True(Steps.CheckStep("Y1CoinTaken"));
    }

    [Fact]
    public void SelectingAToolWhitensItOpensItsViewAndASecondClickDeselects()
    {
        Game.Level(1);
        // Y1Map is tagged CanOpen while Y1Stone has no tag; only selecting Y1Map is expected to
        // bring up a view under Using.
        Game.Tool("Y1Map", "CanOpen");
        Game.Tool("Y1Stone");
        Game.Select("Y1Map");
        Assert.Equal("Y1Map", Tools.GetUsingName());
        Assert.Equal(Color.white, Tools.ToolRoot.Find("Y1Map").GetComponent<Image>().color);
        Assert.Equal(Tools.unUsingColor, Tools.ToolRoot.Find("Y1Stone").GetComponent<Image>().color);
        Assert.NotNull(Game.Active("Using/Papers"));
        // Clicking the selected icon again clears the using name to empty, closes Using and gives
        // the icon back the unselected color.
        Game.Select("Y1Map");
        Assert.Equal(string.Empty, Tools.GetUsingName());
        Assert.Null(Game.Active("Using"));
        Assert.Equal(Tools.unUsingColor, Tools.ToolRoot.Find("Y1Map").GetComponent<Image>().color);
        Game.Select("Y1Stone");
        Assert.Equal("Y1Stone", Tools.GetUsingName());
        Assert.Equal(Color.white, Tools.ToolRoot.Find("Y1Stone").GetComponent<Image>().color);
        Assert.Null(Game.Active("Using"));
        Game.NoErrors();
    }

    [Fact]
    public void ToolWithACombineNameOpensTheCombinedViewWithItsPart()
    {
        Game.Level(1);
        // The combined view Y1Pair is built under UsingThings with both halves hidden, so the test
        // can see which half the selection shows.
        Transform pair = Scenes.Prefab("UsingThings/Y1Pair", typeof(Image)).transform;
        Game.Hidden("Y1HalfA", pair);
        Game.Hidden("Y1HalfB", pair);
        // The arguments are name, name, tag, use count and combine name, in the same order
        // Game.Tool uses; here the last one names the combined view.
        Tools.InitTools("Y1HalfA", "Y1HalfA", "CanOpen", 1, "Y1Pair");
        Engine.Run(0.1f);
        Game.Select("Y1HalfA");
        // Only the selected half is shown inside the view, and OpeningTool is expected at full
        // scale.
        Assert.NotNull(Game.Active("Using/Y1Pair/Y1HalfA"));
        Assert.Null(Game.Active("Using/Y1Pair/Y1HalfB"));
        Assert.Equal(Vector3.one, Game.Panel.Find("Using/BG/OpeningTool").localScale);
        Game.NoErrors();
    }

    [Fact]
    public void UsingAToolOnAPutShowsAndHidesItsTargets()
    {
        Game.Level(1);
        // With two uses, one use on the Put leaves Y1Vase in the bag with a count of 1.
        Game.Tool("Y1Vase", "", 2);
        Put put = Game.Add<Put>("Table");
        put.UsingName = "Y1Vase";
        put.Step_Add = "Y1VasePut";
        GameObject vase = Game.Hidden("VaseOnTable");
        GameObject dust = Game.Add("Dust", null, typeof(Image));
        put.ShowTars.Add(vase);
        put.HideTars.Add(dust);
        put.SceneName = "Y1";
        put.FinalOpenInScenePath = "Y1Cabinet";
        put.FinalCloseInScenePath = "Y1Note";
        Engine.Run(0.1f);
        // No tool is selected on this first click, so the vase must stay hidden.
        Game.Click("Mains/Y1/Table");
        Assert.False(vase.activeSelf);
        Game.Select("Y1Vase");
        Game.Click("Mains/Y1/Table");
        Assert.True(vase.activeSelf);
        Assert.Equal(1f, vase.GetComponent<Image>().color.a);
        // The hidden target was destroyed, and the shown vase is fully opaque and saved in
        // openPath. FinalOpenInScenePath names Y1Cabinet, which is expected active afterwards, and
        // FinalCloseInScenePath names Y1Note, which is expected gone from the room.
        Assert.True(dust == null);
        Assert.True(Steps.CheckStep("Y1VasePut"));
        Assert.Equal(1, Tools.ToolRoot.Find("Y1Vase").GetComponent<ClickOnTools>().useTimes);
        Assert.Contains("Mains/Y1/VaseOnTable", Game.Saved(d => d.openPath));
        Assert.NotNull(Game.Active("Mains/Y1/Y1Cabinet"));
        Assert.Null(Game.Room.Find("Y1Note"));
        Game.NoErrors();
    }

    [Fact]
    public void PutPicsWithToolsTakesItsToolsThenFinishes()
    {
        Game.Level(1);
        Game.Tool("Y1Red", "", 2);
        Game.Tool("Y1Blue");
        PutPicsWithTools frame = Game.Add<PutPicsWithTools>("Frame");
        frame.usingToolNames.Add("Y1Red");
        frame.usingToolNames.Add("Y1Blue");
        GameObject red = Game.Hidden("Red");
        GameObject blue = Game.Hidden("Blue");
        GameObject done = Game.Hidden("Done");
        frame.openTars.Add(red);
        frame.openTars.Add(blue);
        frame.finalOpenTars.Add(done);
        frame.step_Add = "Y1FrameDone";
        Engine.Run(0.1f);
        Game.Select("Y1Red");
        Game.Click("Mains/Y1/Frame");
        // The second click repeats Y1Red, which has already been given, so the frame must still
        // wait for Y1Blue before showing done.
        Game.Click("Mains/Y1/Frame");
        Assert.True(red.activeSelf);
        Assert.False(done.activeSelf);
        Game.Select("Y1Blue");
        // Giving the last listed tool uses up Y1Blue and clears the selection. It also shows both
        // the blue target and the final target, destroys the frame and adds its step.
        Game.Click("Mains/Y1/Frame");
        Assert.Null(Tools.ToolRoot.Find("Y1Blue"));
        Assert.Equal(string.Empty, Tools.GetUsingName());
        Assert.True(blue.activeSelf && done.activeSelf);
        Assert.True(frame == null);
        Assert.True(Steps.CheckStep("Y1FrameDone"));
        Game.NoErrors();
    }
}
