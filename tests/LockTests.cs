/*
 * Drives each puzzle component through a level and asserts on what a player would see: pictures
 * and digits that turn on each click, a keypad screen, tile positions and which targets become
 * active. Every test builds its lock under the level with Game.Add, sets the public fields the
 * component reads, runs the engine briefly so the component can start, and then clicks by scene
 * path. PictureLock and KeyPad build the two locks that several tests share, each with a hidden
 * prize the lock should reveal.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Picture, number and letter locks, key-pads, tiles and ordered clicks.
public class LockTests
{
    /// <summary>
    /// Gives a bare sprite whose name is all the assertions compare.
    /// </summary>
    static Sprite Pic(string name)
    {
        return new Sprite { name = name };
    }

    /// <summary>
    /// Builds a two-image picture lock over Sun, Moon and Star. A starts on index 0 (Sun) and B on
    /// index 2 (Star), so the images start by spelling "02".
    /// </summary>
    static PictureKeyDoor PictureLock(string correctKey, GameObject prize)
    {
        PictureKeyDoor door = Game.Add<PictureKeyDoor>("Pictures");
        door.pictures.AddRange(new[] { Pic("Sun"), Pic("Moon"), Pic("Star") });
        door.changeTars.Add(Game.Add("A", door.transform, typeof(Image)));
        door.changeTars.Add(Game.Add("B", door.transform, typeof(Image)));
        door.picStartNums.Add(0);
        door.picStartNums.Add(2);
        door.CorrectKey = correctKey;
        door.Steps_Add = "Y1PicturesDone";
        door.OpenTars.Add(prize);
        return door;
    }

    [Fact]
    public void PictureLockOpensWhenEveryPictureIsRight()
    {
        Game.Level(1);
        GameObject prize = Game.Hidden("Prize");
        // With key "10", B must wrap from Star back to Sun (index 0) and A must advance to Moon
        // (index 1). Clicking B alone gives "00", which the hidden prize shows is not enough.
        PictureKeyDoor door = PictureLock("10", prize);
        Engine.Run(0.1f);
        Assert.Equal("Star", Game.Active("Mains/Y1/Pictures/B").GetComponent<Image>().sprite.name);
        Game.Click("Mains/Y1/Pictures/B");
        Assert.Equal("Sun", Game.Active("Mains/Y1/Pictures/B").GetComponent<Image>().sprite.name);
        Assert.False(prize.activeSelf);
        Game.Click("Mains/Y1/Pictures/A");
        Assert.True(prize.activeSelf);
        Assert.True(Steps.CheckStep("Y1PicturesDone"));
        Assert.Contains("Mains/Y1/Prize", Game.Saved(d => d.openPath));
        // Once open, the lock is expected to ignore clicks, so A stays on Moon instead of moving
        // on to Star.
        Game.Click("Mains/Y1/Pictures/A");
        Assert.Equal("Moon", Game.Active("Mains/Y1/Pictures/A").GetComponent<Image>().sprite.name);
        Game.NoErrors();
    }

    [Fact]
    public void PictureLockWithASwitchOpensOnlyWhenTheSwitchIsPressed()
    {
        Game.Level(1);
        GameObject prize = Game.Hidden("Prize");
        // The key "02" equals the start state. Three clicks take A from 0 to 1 to 2 and back to 0,
        // so the code is right again, yet the prize must wait for the switch.
        PictureKeyDoor door = PictureLock("02", prize);
        door.btnSwitch = Game.Add("Lever", null, typeof(Image));
        Engine.Run(0.1f);
        Game.Click("Mains/Y1/Pictures/A");
        Game.Click("Mains/Y1/Pictures/A");
        Game.Click("Mains/Y1/Pictures/A");
        Assert.False(prize.activeSelf);
        // The switch is clicked at SwitchButton under the level, not at the Lever object the test
        // created.
        Game.Click("Mains/Y1/SwitchButton");
        Assert.True(prize.activeSelf);
    }

    [Fact]
    public void NumberLockTurnsItsDigitsAndOpensOnTheCode()
    {
        Game.Level(1);
        NumKeyDoor door = Game.Add<NumKeyDoor>("Safe");
        Text d1 = Scenes.Label("D1", door.transform, "9");
        Text d2 = Scenes.Label("D2", door.transform, "0");
        door.Keys.Add(d1.gameObject);
        door.Keys.Add(d2.gameObject);
        // The digits read "90" at start. Clicking D2 makes "91", which stays shut; clicking D1
        // then wraps 9 to 0, giving "01", which opens the cabinet path.
        door.CorrectKey = "01";
        door.SceneName = "Y1";
        door.Paths_Open.Add("Y1Cabinet");
        door.Step_Add = "Y1SafeOpen";
        Engine.Run(0.1f);
        Game.Click(d2.gameObject);
        Assert.Null(Game.Active("Mains/Y1/Y1Cabinet"));
        Game.Click(d1.gameObject);
        Assert.Equal("0", d1.text);
        Assert.NotNull(Game.Active("Mains/Y1/Y1Cabinet"));
        Assert.True(Steps.CheckStep("Y1SafeOpen"));
        Assert.Contains("Mains/Y1/Y1Cabinet", Game.Saved(d => d.openPath));
        // After opening, the digit no longer takes raycasts, so further clicks cannot turn it.
        Assert.False(d1.raycastTarget);
        Game.NoErrors();
    }

    [Fact]
    public void LetterLockCyclesItsTextsAndTurnsItsPanel()
    {
        Game.Level(1);
        NumKeyDoor door = Game.Add<NumKeyDoor>("Letters");
        Text key = Scenes.Label("L", door.transform, "B");
        door.Keys.Add(key.gameObject);
        door.NotNums = true;
        // With NotNums the key cycles through these texts instead of digits: B steps to C, and C
        // wraps to A.
        door.ChangeText.AddRange(new[] { "A", "B", "C" });
        door.CorrectKey = "A";
        Transform face = Game.Add("Face", door.transform).transform;
        door.keysPanels.Add(face);
        door.rotatePanelY = Game.Add("Top", door.transform).transform;
        door.rotatePanelY.position = new Vector3(0, 4, 0);
        GameObject prize = Game.Hidden("Prize");
        door.OpenTargets.Add(prize);
        Engine.Run(0.1f);
        // Engine.Click followed by a short run samples the turn mid-animation: the panel has been
        // raised, and the key refuses clicks until the turn ends.
        Engine.Click(key.gameObject);
        Engine.Run(0.1f);
        Assert.Equal("C", key.text);
        Assert.True(face.position.y > 0);
        Assert.False(key.raycastTarget);
        // A second later the panel is back at height 0 and the key is fully opaque. The text C is
        // still wrong, so the prize stays hidden.
        Engine.Run(1);
        Assert.Equal(0f, face.position.y);
        Assert.Equal(1f, key.color.a);
        Assert.False(prize.activeSelf);
        Game.Click(key.gameObject);
        Assert.Equal("A", key.text);
        Assert.True(prize.activeSelf);
    }

    /// <summary>
    /// Adds one key per input text, named K plus that text, so K3 enters "3". The screen label
    /// starts empty and Clear gets no callback.
    /// </summary>
    static InputDoor KeyPad(string correct, params string[] inputs)
    {
        InputDoor door = Game.Add<InputDoor>("Pad");
        foreach (string input in inputs)
        {
            door.Keys.Add(Game.Add("K" + input, door.transform, typeof(Image)));
            door.InputText.Add(input);
        }
        door.CorrectText = correct;
        door.ShowNowText = Scenes.Label("Screen", door.transform, "");
        door.clearButton = Scenes.Btn("Clear", door.transform, null);
        door.OpenTars.Add(Game.Hidden("Prize"));
        return door;
    }

    [Fact]
    public void KeyPadTakesEachKeyOnceUntilClearedAndOpensOnTheText()
    {
        Game.Level(1);
        InputDoor door = KeyPad("312", "1", "2", "3");
        Engine.Run(0.1f);
        Game.Click("Mains/Y1/Pad/K3");
        // The second click on K3 adds nothing: a used key is shown black and stays spent until
        // Clear returns it to a clear color.
        Game.Click("Mains/Y1/Pad/K3");
        Assert.Equal("3", door.ShowNowText.text);
        Assert.Equal(Color.black, door.Keys[2].GetComponent<Image>().color);
        Game.Click("Mains/Y1/Pad/Clear");
        Assert.Equal(string.Empty, door.ShowNowText.text);
        Assert.Equal(Color.clear, door.Keys[2].GetComponent<Image>().color);
        // Entering 3, 1 and 2 builds "312", and the prize appears only after the last key.
        Game.Click("Mains/Y1/Pad/K3");
        Game.Click("Mains/Y1/Pad/K1");
        Assert.Null(Game.Active("Mains/Y1/Prize"));
        Game.Click("Mains/Y1/Pad/K2");
        Assert.NotNull(Game.Active("Mains/Y1/Prize"));
        Game.NoErrors();
    }

    [Fact]
    public void KeyPadInOrderRestartsOnAWrongKey()
    {
        Game.Level(1);
        InputDoor door = KeyPad("121", "1", "2");
        // MustCorrectOrder checks each key against the next character of "121"; canRepeat lets key
        // 1 be used twice.
        door.MustCorrectOrder = true;
        door.canRepeat = true;
        Engine.Run(0.1f);
        Game.Click("Mains/Y1/Pad/K1");
        // The second 1 is wrong where a 2 is due, yet the screen reads "1" afterwards, and 2 then
        // 1 complete "121".
        Game.Click("Mains/Y1/Pad/K1");
        Assert.Equal("1", door.ShowNowText.text);
        Game.Click("Mains/Y1/Pad/K2");
        Game.Click("Mains/Y1/Pad/K1");
        Assert.NotNull(Game.Active("Mains/Y1/Prize"));
    }

    [Fact]
    public void SwappingTilesIntoTheRightOrderOpensTheTargets()
    {
        Game.Level(1);
        MoveToOpen tiles = Game.Add<MoveToOpen>("Tiles");
        for (int i = 0; i < 3; i++)
        {
            tiles.moveTars.Add(Game.Add("T" + i, tiles.transform, typeof(Image)));
            // Tiles sit at x = 0, 1 and 5, so with a max distance of 2 only T0 and T1 are close
            // enough to swap.
            tiles.moveTars[i].transform.position = new Vector3(i == 2 ? 5 : i, 0, 0);
        }
        tiles.maxDistance = 2;
        tiles.correctOrder = "102";
        GameObject prize = Game.Hidden("Prize");
        tiles.openTars.Add(prize);
        Engine.Run(0.1f);
        Game.Click("Mains/Y1/Tiles/T0");
        // T2 lies 5 units from T0, so the swap is refused: T2 stays at 5 and T0 remains selected
        // in red.
        Game.Click("Mains/Y1/Tiles/T2");
        Assert.Equal(5f, tiles.moveTars[2].transform.position.x);
        Assert.Equal(Color.red, tiles.moveTars[0].GetComponent<Image>().color);
        // T0 and T1 trade places. Reading the tiles left to right now gives T1, T0, T2, the "102"
        // order that opens the prize.
        Game.Click("Mains/Y1/Tiles/T1");
        Assert.Equal(1f, tiles.moveTars[0].transform.position.x);
        Assert.Equal(0f, tiles.moveTars[1].transform.position.x);
        Assert.True(prize.activeSelf);
        Game.NoErrors();
    }

    [Fact]
    public void OrderClickLetsOnlyTheNextImageTakeAClick()
    {
        Game.Level(1);
        OrderClick order = Game.Add<OrderClick>("Order");
        for (int i = 0; i < 3; i++)
            order.imas.Add(Game.Add("O" + i, order.transform, typeof(Image)).GetComponent<Image>());
        // With destory set, an image is removed once it is clicked in turn; lastSpecial is
        // expected to keep the final image.
        order.destory = true;
        order.lastSpecial = true;
        Engine.Run(0.1f);
        // O1 is out of turn, and O2, two steps ahead, is expected to refuse raycasts.
        Game.Click("Mains/Y1/Order/O1");
        Assert.False(order.imas[2].raycastTarget);
        Game.Click("Mains/Y1/Order/O0");
        Assert.Null(Game.Room.Find("Order/O0"));
        // O2 is still not next after O0, so it keeps refusing clicks until O1 has been taken.
        Game.Click("Mains/Y1/Order/O2");
        Assert.False(order.imas[2].raycastTarget);
        Game.Click("Mains/Y1/Order/O1");
        Game.Click("Mains/Y1/Order/O2");
        // Clicked in turn, O2 stays active, unlike O0, which was removed when clicked in turn.
        Assert.NotNull(Game.Active("Mains/Y1/Order/O2"));
    }
}
