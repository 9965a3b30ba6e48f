/*
 * Runs the example through typed commands with xUnit and checks the printed views, the sound lines
 * and the example's static fields. The constructor sends console output to a fresh writer and
 * restarts at the menu, so View and Count see only this test's output. Program.Start reloads scene
 * 0, but static values outside the engine's lists, such as Cursor.lockState and
 * AudioManager.instance, carry over between tests. Every test begins with click, which runs the
 * frame that loads GameScene.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine's state is static, so every test lives in this one class and starts from the
// example's start.
public class GameTests
{
    readonly StringWriter output = new();

    public GameTests()
    {
        Console.SetOut(output);
        Program.Start();
    }

    /// <summary>Runs the commands and returns the last view printed.</summary>
    string View(params string[] commands)
    {
        foreach (var command in commands) Program.Command(command);
        // Sound and log lines from the frames are printed before the view, so the last line after
        // trimming is the view.
        return output.ToString().TrimEnd().Split('\n')[^1];
    }

    /// <summary>
    /// Counts over all output since the constructor, not just the last command.
    /// </summary>
    int Count(string line) => Regex.Matches(output.ToString(), Regex.Escape(line)).Count;

    static Vector3 At => Program.player.transform.position;

    [Fact]
    public void MenuUnlocksCursorAndStartLoadsGameScene()
    {
        // The cursor is Locked before the restart, so "cursor None" in the menu view shows the
        // menu scene itself unlocked it. The expected text is the menu's log line, that view, then
        // the click's log line.
        Cursor.lockState = CursorLockMode.Locked;
        Program.Start();
        View("click");
        Assert.Contains("Курсор видим\nscene Menu, cursor None\nНажалось\n", output.ToString());
        // The click's frame ends by loading GameScene.
        Assert.Equal("GameScene", Engine.Scene);
    }

    [Fact]
    public void SoundsGetTheirOwnSourcesAndASecondManagerDestroysItself()
    {
        View("click");
        var manager = AudioManager.instance;
        // The two looping sounds start when the game scene wakes, Back first.
        Assert.Contains("sound: Back\nsound: Siren\n", output.ToString());
        Assert.Equal(manager.sounds.Length, manager.sounds.Select(s => s.source).Distinct().Count());
        Assert.All(manager.sounds, s => Assert.True(s.source.clip == s.clip && s.source.loop == s.loop && s.source.volume == s.volume && s.source.pitch == s.pitch));
        Assert.True(manager.sounds.Single(s => s.name == "Siren").source.loop);
        manager.Stop("Back");
        Assert.False(manager.sounds.Single(s => s.name == "Back").source.isPlaying);

        // The second manager wakes in the next frame. The test expects it destroyed by then, so it
        // compares equal to null while the first stays the instance.
        var second = new GameObject("AudioManager").AddComponent<AudioManager>();
        View("wait 1");
        Assert.True(second == null);
        Assert.Same(manager, AudioManager.instance);
    }

    [Fact]
    public void MouseTurnsAndPitchesThePlayer()
    {
        // One frame of mouse 45 10 turns yaw to 90 and pitch to -20: twice the axis, with pitch
        // opposite to Y.
        Assert.Contains("cursor Locked, at (0.00, 1.00, 0.00), looking (-20, 90)", View("click", "mouse 45 10"));
    }

    [Fact]
    public void PitchIsClampedAtBothEnds()
    {
        // Pitch adds up and is clamped. Mouse Y 100 gives -200, held at -90; then -200 adds 400 to
        // reach 310, held at 90. Yaw stays 0.
        Assert.Contains("looking (-90, 0)", View("click", "mouse 0 100"));
        Assert.Contains("looking (90, 0)", View("mouse 0 -200"));
    }

    [Fact]
    public void SpaceBoostsForOneSecondThenTheBarRefillsDuringTheCooldown()
    {
        // Fifty frames of 0.02 s make one second. One boost spends 0.5 of the bar, leaving 0.50,
        // and the player has moved about one unit along z.
        Assert.EndsWith("boost 0.50", View("click", "key Space", "wait 50"));
        Assert.Equal(1, Count("sound: Boost"));
        Assert.InRange(At.z, 0.95f, 1.1f);

        // After 80 more frames, 1.6 s, the bar has partly refilled and the player is near z 4.2.
        // The test expects a second Space here to boost again.
        View("wait 80");
        Assert.InRange(Program.boostBar.fillAmount, 0.78f, 0.81f);
        Assert.InRange(At.z, 4.1f, 4.3f);
        View("key Space");
        Assert.Equal(2, Count("sound: Boost"));
    }

    [Fact]
    public void SpaceDuringTheCooldownIsIgnored()
    {
        // The second Space comes 61 frames after the first and plays no sound; velocity along z is
        // about 2 after the boost.
        View("click", "key Space", "wait 60", "key Space", "wait 10");
        Assert.Equal(1, Count("sound: Boost"));
        Assert.InRange(Program.player.GetComponent<Rigidbody>().velocity.z, 1.9f, 2.1f);
    }

    [Fact]
    public void PromptShowsWhatIsAimedAtAndHidesOtherwise()
    {
        // The scene loads at the end of the click's frame, so one more frame is needed before the
        // door ahead is aimed at. The prompt comes before the boost in the view.
        Assert.EndsWith("prompt \"Press [E] to open the door\", boost 1.00", View("click", "wait 1"));
        // Each mouse 45 turns a further 90 degrees: first to the suit along +x, then to face -z,
        // where nothing lies within reach.
        Assert.Contains("prompt \"Press [E] to wear the spacesuit\"", View("mouse 45 0"));
        Assert.DoesNotContain("prompt", View("mouse 45 0"));
    }

    [Fact]
    public void ENothingInReachDoesNothing()
    {
        // Yaw 180 faces -z. E changes nothing, and the only sounds are Back and Siren from the
        // scene start.
        var before = View("click", "mouse 90 0");
        Assert.Equal(before, View("key E"));
        Assert.Equal(2, Count("sound: "));
    }

    [Fact]
    public void DoorOpensAndClosesWithE()
    {
        Assert.Contains(", door open", View("click", "wait 1", "key E"));
        Assert.True(Program.door.GetBool("character_nearby"));
        Assert.Equal(1, Count("sound: Door"));
        // The prompt follows the door's new state after one more frame.
        Assert.Contains("prompt \"Press [E] to close the door\"", View("wait 1"));
        Assert.DoesNotContain("door open", View("key E"));
        Assert.False(Program.door.GetBool("character_nearby"));
    }

    [Fact]
    public void SpacesuitIsPutOnAndTakenOff()
    {
        // Yaw 90 faces the suit. Wearing it hides the boost bar and the racks, and taking it off
        // restores them.
        var view = View("click", "mouse 45 0", "key E");
        var suit = Program.suit;
        Assert.Equal(1, Count("sound: Wear"));
        Assert.Contains(", suit on", view);
        Assert.DoesNotContain("boost", view);
        Assert.True(suit.object2Item.activeSelf && suit.object3Item.activeSelf);
        Assert.False(suit.object1UI.activeSelf || suit.object2UI.activeSelf || suit.object3UI.activeSelf);

        Assert.DoesNotContain("suit on", view = View("key E"));
        Assert.Contains("boost 1.00", view);
        Assert.True(suit.object3UI.activeSelf);
    }

    [Fact]
    public void DangerZoneWithoutTheSuitLoadsDeathScene()
    {
        // Without the suit, the boost carries the player into the danger zone within 400 frames,
        // eight seconds. DeathScene builds nothing, so the view shows only scene and cursor, still
        // Locked.
        Assert.Equal("scene DeathScene, cursor Locked", View("click", "key Space", "wait 400"));
    }

    [Fact]
    public void WithTheSuitTheBoostMovesSilentlyAndTheZoneIsUsedUp()
    {
        // Turns to the suit, puts it on, turns back to +z and boosts. No Boost sound plays and the
        // bar stays full, yet the player still moves about one unit.
        View("click", "mouse 45 0", "key E", "mouse -45 0", "key Space", "wait 50");
        Assert.Equal(0, Count("sound: Boost"));
        Assert.InRange(At.z, 0.95f, 1.1f);
        Assert.Equal(1f, Program.boostBar.fillAmount);

        // With the suit, the zone does not load DeathScene, and the player ends past its centre at
        // z 10.
        Assert.StartsWith("scene GameScene", View("wait 400"));
        Assert.True(At.z > 10);
    }

    [Fact]
    public void FinalDoorFadesToBlackThenLoadsTheMenu()
    {
        // Yaw -90 faces the final door. The test expects alpha 0.01 after the E frame, 0.51 fifty
        // frames later and 0.52 one frame after that. Screamer plays once, before Door.
        Assert.EndsWith("final door open, eye, black 0.01", View("click", "mouse -45 0", "key E"));
        Assert.Contains("sound: Screamer\nsound: Door\n", output.ToString());
        Assert.EndsWith("black 0.51", View("wait 50"));
        Assert.EndsWith("final door open, eye, black 0.52", View("key E"));
        Assert.Equal(1, Count("sound: Screamer"));
        // 59 more frames return to the menu, where the view shows only scene and cursor None.
        Assert.Equal("scene Menu, cursor None", View("wait 59"));
    }

    [Fact]
    public void LoadingTheGameSceneAgainMakesItsOwnManagerTheInstance()
    {
        View("click");
        var first = AudioManager.instance;
        // The final door returns to the menu within 120 frames, and click loads GameScene again.
        // The new manager must replace the destroyed first one, and Back plays once per load.
        View("mouse -45 0", "key E", "wait 120", "click");
        Assert.NotSame(first, AudioManager.instance);
        Assert.True(AudioManager.instance != null);
        Assert.Equal(2, Count("sound: Back"));
    }
}
