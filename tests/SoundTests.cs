/*
 * Checks that a single SoundsManager survives scene loads and plays every sound through its
 * AudioSource, read back from the logged calls. After a round trip to a level, the music must have
 * been scheduled only once. Once the engine is reset, a static sound call must log nothing.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Music and sound effects.
public class SoundTests
{
    [Fact]
    public void OneKeptSoundsManagerPlaysMusicAndEachEffectThroughItsAudioSource()
    {
        Game.MenuScene();
        SoundsManager sounds = SoundsManager.instance;
        SoundsManager.PlaySound_Pick();
        SoundsManager.PlaySound_LoadPanel();
        SoundsManager.PlaySound_PutOrDoor();
        SoundsManager.PlaySound_Key();
        SoundsManager.PlaySound_UseTool();
        SoundsManager.PlaySound_OpenTool();
        SoundsManager.PlaySound_Back();
        SoundsManager.PlaySound_OpenDoor();
        SoundsManager.PlaySound_Congratulation();
        SoundsManager.PLaySound_Bubble();
        SoundsManager.PlayAClicp(new AudioClip { name = "Bark" });
        foreach (string clip in new[] { "Pick", "LoadPanel", "Put", "Key", "InvokeTool", "OpenTool", "Back", "OpenDoor", "Congratulations", "Bubble", "Bark" })
            Assert.Contains("AudioSource PlayOneShot " + clip + "\n", Game.Log.ToString().Replace("\r", ""));
        sounds.PauseMusic();
        Assert.Contains("AudioSource Pause", Game.Log.ToString());

        Menu.PlayGame(1);
        Engine.Run(0.2f);
        SceneManager.LoadScene(0);
        Engine.Run(0.2f);
        Assert.True(sounds != null);
        Assert.Same(sounds, SoundsManager.instance);
        // PlayDelayed 2 appears exactly once, so returning to the menu did not start the music
        // again.
        Assert.Single(Regex.Matches(Game.Log.ToString(), "AudioSource PlayDelayed 2"));

        Engine.Reset();
        Game.Log.GetStringBuilder().Clear();
        SoundsManager.PlaySound_Pick();
        Assert.Equal(string.Empty, Game.Log.ToString());
    }
}
