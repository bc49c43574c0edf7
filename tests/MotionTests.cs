/*
 * Checks the timed and animated components by stepping the engine clock and reading transforms,
 * image alpha and whether an object still exists. Each test adds one component under the level and
 * bounds its timing from both sides. For example, an object must still be present after 2 seconds
 * and gone after 3.1, or still active at 49 seconds and gone at 51. Static hooks and the shared
 * spinner are reached through their class names.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Fades, motions, the spinner and the idle timers.
public class MotionTests
{
    [Fact]
    public void DisappearSecondsFadesOnAClickWithItsToolOnly()
    {
        Game.Level(1);
        DisappearSeconds mist = Game.Add<DisappearSeconds>("Mist");
        mist.UsingName = "Y1Fan";
        mist.stepAdd = "Y1MistGone";
        mist.sceneName = "Y1";
        mist.openPath = "Y1Cabinet";
        Game.Tool("Y1Fan");
        // The tool is owned but not selected, so the click leaves the mist fully opaque.
        Game.Click("Mains/Y1/Mist");
        Assert.Equal(1f, mist.GetComponent<Image>().color.a);
        Game.Select("Y1Fan");
        Game.Click("Mains/Y1/Mist");
        // Unity's overloaded == reports a destroyed object as null, which is how the test sees the
        // mist gone.
        Assert.True(mist == null);
        Assert.True(Steps.CheckStep("Y1MistGone"));
        Assert.NotNull(Game.Active("Mains/Y1/Y1Cabinet"));
    }

    [Fact]
    public void DisappearSecondsByItselfGoesAfterItsTime()
    {
        Game.Level(1);
        GameObject smoke = Game.Hidden("Smoke");
        smoke.AddComponent<DisappearSeconds>().DisappearByMyself = true;
        GameObject steam = Game.Hidden("Steam");
        DisappearSeconds hide = steam.AddComponent<DisappearSeconds>();
        hide.DisappearByMyself = true;
        // With IsDestory off, Steam is only deactivated when its time runs out, while Smoke is
        // destroyed.
        hide.IsDestory = false;
        smoke.SetActive(true);
        steam.SetActive(true);
        Engine.Run(2);
        Assert.True(smoke != null && steam.activeSelf);
        Engine.Run(1.1f);
        Assert.True(smoke == null);
        Assert.False(steam.activeSelf);
    }

    [Fact]
    public void MoveRotateAutoTurnsOnAClickAndStays()
    {
        Game.Level(1);
        Move_Rotate_Auto wheel = Game.Add<Move_Rotate_Auto>("Wheel");
        wheel.needToClick = true;
        wheel.rotateAngle = 90;
        wheel.rotateTime = 1;
        wheel.loopTimes = 1;
        wheel.stay = true;
        Engine.Run(0.5f);
        Assert.Equal(0f, wheel.transform.rotation.eulerAngles.z);
        Game.Click("Mains/Y1/Wheel");
        // Compared to three decimal places, since the rotation comes from float arithmetic.
        Assert.Equal(90f, wheel.transform.rotation.eulerAngles.z, 3);
        Assert.False(wheel.GetComponent<Image>().raycastTarget);
        Assert.True(wheel != null);
    }

    [Fact]
    public void MoveUpDownBouncesThenGoes()
    {
        Game.Level(1);
        Move_Up_Down ball = Game.Add<Move_Up_Down>("Ball");
        ball.times = 2;
        Engine.Run(0.5f);
        Assert.True(ball.transform.position.y > 0.5f);
        Engine.Run(0.7f);
        Assert.True(ball == null);
    }

    [Fact]
    public void NextMainSwaysAroundWhereItStarted()
    {
        Game.Level(1);
        NextMain arrow = Game.Add<NextMain>("Arrow");
        arrow.transform.position = new Vector3(2, 1, 0);
        float min = 9, max = -9;
        for (int i = 0; i < 60; i++)
        {
            Engine.Frame();
            min = System.Math.Min(min, arrow.transform.position.x);
            max = System.Math.Max(max, arrow.transform.position.x);
            // The sway moves only along x. Over 60 frames x stays between 2 and 2.1 and spans more
            // than 0.05.
            Assert.Equal(1f, arrow.transform.position.y);
        }
        Assert.True(min >= 2 && max <= 2.1f && max - min > 0.05f);
    }

    [Fact]
    public void SpinnerShowsHidesAndHidesItselfAfter50Seconds()
    {
        Game.Level(1);
        DoRotate.ShowRotate();
        Engine.Run(1);
        Transform spinner = Game.Active("Rotating").transform;
        Assert.NotEqual(0f, spinner.GetChild(0).rotation.eulerAngles.z);
        DoRotate.HideRotate();
        Assert.Null(Game.Active("Rotating"));
        DoRotate.ShowRotate();
        Engine.Run(49);
        Assert.NotNull(Game.Active("Rotating"));
        Engine.Run(2);
        Assert.Null(Game.Active("Rotating"));
        Game.NoErrors();
    }

    [Fact]
    public void IdleTimersFireAfter3And5SecondsAndAClickRestartsThem()
    {
        Game.Level(1);
        int threes = 0, fives = 0;
        EachSecondsDo.DoSeconds3 = () => threes++;
        EachSecondsDo.DoSeconds5 = () => fives++;
        Game.Add("Idle", null, typeof(EachSecondsDo));
        Engine.Run(0.1f);
        // Counts are zeroed after start-up so that only the idle time below is counted.
        threes = fives = 0;
        Engine.Run(2.5f);
        // The click at 2.5 seconds restarts both timers; without it, the 3-second timer would fire
        // 0.5 seconds later.
        Engine.Click(Game.Panel.gameObject);
        Engine.Run(2.9f);
        Assert.Equal(0, threes);
        // At 3.1 seconds since the click, the 3-second timer has fired once. Two more seconds pass
        // the 5-second mark and fire the 5-second timer, while the 3-second count stays at 1.
        Engine.Run(0.2f);
        Assert.Equal(1, threes);
        Engine.Run(2);
        Assert.Equal(1, fives);
        Assert.Equal(1, threes);
    }
}
