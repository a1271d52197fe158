/*
 * Plays whole scenarios through the game harness and checks what a player would see and hear. Each
 * string given to Play goes to Game.Run in order, and the joined output is searched for sound
 * names, clip names or the window line. Battle is the common start, after which tests read fighter
 * state, the scene through Host.Scene and the HUD images. Parallel runs are turned off because
 * Time, Input and the scene are static and shared by every test.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job, played as the example plays it: its scenes, its clips and typed input.
public class JobTests
{
    // The battle with these picks, both fighters landed; returns port one's and port two's fighter.
    internal static PlayerScript[] Battle(int one, int two)
    {
        Game.StartMenu();
        // Picks are numbers. The Cobalt tests pass 1 and the Crimson shot test passes 0.
        Play($"portOneSet {one}", $"portTwoSet {two}", "fight", "10");
        return Game.Fighters;
    }

    internal static string Play(params string[] lines)
    {
        // The output of every line is joined, so a Contains check passes if any one line produced
        // the text.
        return string.Concat(lines.Select(Game.Run));
    }

    internal static float X(PlayerScript fighter) => fighter.transform.position.x;

    /// <summary>
    /// Counts the scene objects that carry a T component. A count of 0 after a wait shows that a
    /// spawned shot, trap or effect has removed itself.
    /// </summary>
    internal static int Count<T>() => Host.Scene.Count(g => g.GetComponent<T>() != null);

    [Fact]
    public void MenuSetsAFixedWindow()
    {
        Game.StartMenu();
        Assert.Contains("window 1288x538 windowed", Play("1"));
        Assert.False(Screen.fullScreen);
    }

    [Fact]
    public void EachPortStepsItsPickBothWaysAndTheBattleIsFoughtWithThem()
    {
        Game.StartMenu();
        Assert.Contains("port one: Cobalt  port two: Crimson", Play("Horizontal=-1"));
        Assert.Contains("port one: Cobalt  port two: Cobalt", Play("Horizontal2=1"));
        // The first line moves only port one's pick and the second only port two's. The third
        // moves both; with two fighters, each step switches to the other one.
        Assert.Contains("port one: Crimson  port two: Crimson", Play("Horizontal Horizontal2=-1"));
        Play("portTwoSet 1", "fight");
        Assert.Equal(new[] { 0, 1 }, Game.Fighters.Select(f => f.uniqueScript.characterID));
        Assert.Equal(1, CharacterManagerScript.Instance.portTwo);
    }

    [Fact]
    public void FightersRunForwardWalkBackAndStopAtEachOther()
    {
        PlayerScript[] f = Battle(0, 0);
        float start = X(f[0]);
        Assert.Contains("DashStart", Play("25 Horizontal"));
        // A forward run of 25 covers about one unit. Walking back for the same length covers only
        // 0.4 to 0.5.
        Assert.InRange(X(f[0]) - start, 0.95f, 1.01f);
        start = X(f[0]);
        Play("25 Horizontal=-1");
        Assert.InRange(X(f[0]) - start, -0.5f, -0.4f);
        Play("100 Horizontal");
        // After a long run the fighters end 0.4 to 0.42 apart, so they stop at each other rather
        // than passing.
        Assert.InRange(X(f[1]) - X(f[0]), 0.4f, 0.42f);
        Assert.True(Game.Grounded(f[0]));
    }

    [Fact]
    public void AJumpLandsAndAnAirdashMovesForward()
    {
        PlayerScript[] f = Battle(0, 0);
        Assert.Contains("JumpStart", Play("5 Vertical"));
        Assert.False(Game.Grounded(f[0]));
        Play("40");
        Assert.True(Game.Grounded(f[0]));
        float start = X(f[0]);
        Play("8 Vertical", "Shield1 Horizontal", "40");
        Assert.True(X(f[0]) - start > 0.8f);
    }

    [Fact]
    public void AHeldShieldBlocksStopsWalkingAndBreaks()
    {
        PlayerScript[] f = Battle(0, 0);
        float start = X(f[0]);
        Assert.Contains("ShieldUp", Play("Shield1"));
        Play("20 Shield1 Horizontal");
        Assert.True(f[0].isBlocking());
        Assert.Equal(start, X(f[0]), 2);
        // After about 21 steps held, the block timer reads 2.5 to 2.6. Holding 130 more breaks the
        // shield and zeroes the timer.
        Assert.InRange(f[0].getBlockTimer(), 2.5f, 2.6f);
        Play("130 Shield1");
        Assert.False(f[0].isBlocking());
        Assert.Equal(0f, f[0].getBlockTimer());
    }

    [Fact]
    public void AJabPutsTheOpponentInHitstun()
    {
        PlayerScript[] f = Battle(0, 0);
        Play("50 Horizontal");
        string heard = Play("Normal1", "3");
        Assert.Contains("Sword1", heard);
        Assert.Equal(4f, f[1].getBreak());
        // Worked number: a jab with break 4 gives (4 + 72 − 16) × 0.02 = 1.2 of hitstun.
        Assert.Equal((4f + 72f - 16f) * 0.02f, f[1].getHitstun(), 3);
    }

    [Fact]
    public void CrimsonsShotHitsTheOpponentAndIsGoneAfterThreeSeconds()
    {
        PlayerScript[] f = Battle(0, 0);
        Play("6 Special1");
        GameObject shot = Named("Shot");
        float x = shot.transform.position.x;
        Play("5");
        // The shot travels 0.3 during the "5" run. Its hit adds 1 break and some hitstun to port
        // two, while port one's break stays 0.
        Assert.Equal(0.3f, shot.transform.position.x - x, 3);
        Assert.Contains("CobaltShot2", Play("40"));
        Assert.Equal(1f, f[1].getBreak());
        Assert.True(f[1].getHitstun() > 0f);
        Assert.Equal(0f, f[0].getBreak());
        Play("150");
        Assert.Equal(0, Count<IxvatecShotScript>());
    }

    [Fact]
    public void CobaltsFloorTrapHitsAndBursts()
    {
        PlayerScript[] f = Battle(1, 0);
        Play("Special1", "6");
        Assert.Equal(0.75f, f[1].getHitstun(), 2);
        Assert.Equal(1, Count<CobaltTrapScript>());
        Play("40");
        Assert.Equal(0, Count<CobaltTrapScript>());
    }

    [Fact]
    public void CobaltsEXStartsFromItsFourConditionsAndTheBurstCostsTwentyFive()
    {
        PlayerScript[] f = Battle(1, 0);
        Play("Special1", "100", "Horizontal Special1", "10", "30 Horizontal2 Vertical2", "100");
        Play("Vertical=-1 Special1", "250", "50 Horizontal");
        string ex = Play("Normal1", "20");
        Assert.Contains("EmiyaEX", ex);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(100f, f[0].uniqueScript.iceMeter);
        Assert.True(f[0].uniqueScript.background.enabled);
        Play("110", "10 Special1");
        // The burst after EX takes the meter from 100 to 75 and leaves one trap in the scene.
        Assert.Equal(75f, f[0].uniqueScript.iceMeter, 0);
        Assert.Equal(1, Count<CobaltTrapScript>());
    }

    [Fact]
    public void AKOResetsBothAndStepsCobaltsMusic()
    {
        PlayerScript[] f = Battle(0, 1);
        Vector2 start = f[1].transform.position;
        string ko = Play("200 Horizontal2=-1", "40");
        Assert.Contains("DeathM", ko);
        Assert.Contains("Battle2", ko);
        // After the KO, port two is back where it began and port one is at x = −1.25 with a
        // hitstun max of 0.5.
        Assert.Equal(start.x, X(f[1]), 2);
        Assert.Equal(-1.25f, X(f[0]), 2);
        Assert.Equal(0.5f, f[0].getHitstunMax());
        Assert.False(f[1].uniqueScript.background.enabled);
    }

    [Fact]
    public void TheCameraFollowsTheFightersAndTheBackgroundsFollowAtSeventyPercent()
    {
        PlayerScript[] f = Battle(0, 0);
        Play("50 Horizontal");
        float middle = (X(f[0]) + X(f[1])) / 2f;
        float camera = Game.View.transform.position.x;
        // Worked number: fighters whose middle is 2 put the camera at 1.5 and the background at
        // 1.05.
        Assert.Equal(middle - 0.5f, camera, 3);
        Assert.Equal(camera * 0.7f, Named("Background").transform.position.x, 3);
    }

    internal static GameObject Named(string name) => Host.Scene.First(g => g.name == name);

    [Fact]
    public void TheHUDShowsBreakHitstunInvincibilityShieldAndIce()
    {
        PlayerScript[] f = Battle(0, 1);
        Play("50 Horizontal", "Normal1", "3");
        Image[] hud = Game.Huds[1];
        // Entry 0 shows break against the 255 cap: 4 / 255 ≈ 0.016. Entries 1 and 3 are full right
        // after the hit and entry 4 is empty. Entry 2 is only partly filled after "60".
        Assert.Equal(4f / 255f, hud[0].fillAmount, 3);
        Assert.Equal(1f, hud[1].fillAmount, 2);
        Assert.Equal(1f, hud[3].fillAmount);
        Assert.Equal(0f, hud[4].fillAmount);
        Play("60");
        Assert.InRange(hud[2].fillAmount, 0.01f, 0.99f);
    }

    [Fact]
    public void HitstopEndsAfterItsLength()
    {
        Battle(0, 0);
        Play("50 Horizontal", "Normal1", "3");
        Assert.Equal(0f, Time.timeScale);
        Play("5");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void AHitEffectIsPlacedAndRemovesItselfWhenItsClipEnds()
    {
        PlayerScript[] f = Battle(0, 0);
        Play("50 Horizontal", "Normal1", "3");
        EffectScript effect = Host.Scene.Select(g => g.GetComponent<EffectScript>()).Single(e => e != null);
        // The effect sits 0.3 above the target's y and is flipped. It is gone after "25", once its
        // clip has ended.
        Assert.Equal(f[1].transform.position.y + 0.3f, effect.transform.position.y, 2);
        Assert.True(effect.GetComponent<SpriteRenderer>().flipX);
        Play("25");
        Assert.Equal(0, Count<EffectScript>());
    }
}
