/*
 * Pins down single rules by calling fighter methods directly, setting positions and meters, and
 * reading the results back, with Play only to move time on.
 */
using UnityEngine;
using Xunit;
using static JobTests;

// The rules that the jobs rest on, related cases grouped.
public class RuleTests
{
    [Fact]
    public void HitstunStalesWithTheComboCapsBreakAtTwoFiftyFiveTakesNegativeFactorsAsTimeAndHasAFloor()
    {
        PlayerScript[] f = Battle(0, 0);
        BoxCollider2D target = f[1].GetComponent<BoxCollider2D>();
        // Worked numbers: the first hit expects (72 − 16) × 0.02 = 1.12 of hitstun and the second
        // (72 − 48) × 0.02 = 0.48. The call passing true leaves 0.48 unchanged.
        f[0].ProjectileTrigger(target, 0f, 1f, 0f, 0f, false, 8, 14);
        Assert.Equal((72f - 16f) * 0.02f, f[1].getHitstun(), 3);
        f[0].ProjectileTrigger(target, 0f, 1f, 0f, 0f, false, 8, 14);
        Assert.Equal((72f - 16f * 3) * 0.02f, f[1].getHitstun(), 3);
        f[0].ProjectileTrigger(target, 0f, 1f, 0f, 0f, true, 8, 14);
        Assert.Equal((72f - 16f * 3) * 0.02f, f[1].getHitstun(), 3);

        // Break 300 is capped at 255, giving (255 + 72) × 0.02 = 6.54. A factor of −0.5 gives 0.5
        // directly, and a last argument of 30 gives 0.1.
        f[1].ApplyKnockback(300f, 1f, 0f, 0f, 0);
        Assert.Equal(255f, f[1].getBreak());
        Assert.Equal((255f + 72f) * 0.02f, f[1].getHitstun(), 3);
        f[1].ApplyKnockback(0f, -0.5f, 0f, 0f, 0);
        Assert.Equal(0.5f, f[1].getHitstun());
        f[1].ApplyKnockback(0f, 1f, 0f, 0f, 30);
        Assert.Equal(0.1f, f[1].getHitstun());
    }

    [Fact]
    public void ABrokenShieldStaysDownUntilItRegrowsPastZero()
    {
        PlayerScript[] f = Battle(0, 0);
        // Held for 160, the shield breaks. After 550 more it still won't rise, and after another
        // 70 it does.
        Play("160 Shield1");
        Assert.False(f[0].isBlocking());
        Play("550", "Shield1");
        Assert.False(f[0].isBlocking());
        Play("70", "Shield1");
        Assert.True(f[0].isBlocking());
    }

    [Fact]
    public void SpecialsAndTheAirdashGoOncePerAirtimeUntilAJumpOrAHit()
    {
        PlayerScript[] f = Battle(0, 0);
        // Two specials in one airtime make only one shot and clear AirOk[0]. A second airdash
        // backward still leaves x greater than before.
        Play("5 Vertical", "Special1", "6", "Special1", "6");
        Assert.Equal(1, Count<IxvatecShotScript>());
        Assert.False(f[0].AirOk[0]);
        Play("Shield1 Horizontal", "10");
        float x = X(f[0]);
        Play("Shield1 Horizontal=-1", "5");
        Assert.True(X(f[0]) > x);

        // Landing and jumping again sets AirOk[0] back to true, and so does taking knockback.
        Play("40", "5 Vertical");
        Assert.True(f[0].AirOk[0]);
        Play("Special1", "6");
        f[0].ApplyKnockback(0f, 1f, 0f, 0f, 0);
        Assert.True(f[0].AirOk[0]);
    }

    [Fact]
    public void AHitSkipsItsOwnPortAndTheInvincibleAndABlockCostsTheShieldATenth()
    {
        PlayerScript[] f = Battle(0, 0);
        f[0].attackDamage = 4f;
        f[0].attackHitstun = 1f;
        f[0].HitboxTrigger(f[0].GetComponent<BoxCollider2D>());
        f[1].invincibility = true;
        f[0].HitboxTrigger(f[1].GetComponent<BoxCollider2D>());
        Assert.Equal(0f, f[0].getBreak() + f[1].getBreak());
        f[1].invincibility = false;

        // Port two's shield is up when the hit comes. It plays ShieldBlock, takes no break and has
        // a block timer of 2.5 to 2.6.
        Play("Shield2", "Shield2");
        f[0].HitboxTrigger(f[1].GetComponent<BoxCollider2D>());
        Assert.Contains("ShieldBlock", Play("Shield2"));
        Assert.Equal(0f, f[1].getBreak());
        Assert.InRange(f[1].getBlockTimer(), 2.5f, 2.6f);

        Play("1");
        f[0].HitboxTrigger(f[1].GetComponent<BoxCollider2D>());
        Play("60");
        Assert.True(f[1].getInvincibilityTimer() > 0f);
        // The hit before the wait landed and left invincibility running, so this one keeps break
        // at 4.
        f[0].HitboxTrigger(f[1].GetComponent<BoxCollider2D>());
        Assert.Equal(4f, f[1].getBreak());
    }

    [Fact]
    public void ANewTrapReplacesTheOneInItsSlot()
    {
        PlayerScript[] f = Battle(1, 0);
        Play("Horizontal Special1", "10", "10 Horizontal=-1", "Horizontal Special1", "10");
        Assert.Equal(1, Count<CobaltTrapScript>());
        // The second trap replaces the first in its slot and sits at the fighter's x plus 2.
        Assert.Equal(X(f[0]) + 2f, f[0].uniqueScript.cobaltTrapTwo.position.x, 1);
    }

    [Fact]
    public void OnlyALandedNormalCountsTowardEX()
    {
        PlayerScript[] f = Battle(1, 0);
        // With these calls made, only the Normal1 decides: thrown from the start it gives no EX,
        // but landed after walking in it does.
        f[0].uniqueScript.specialScriptTwo(0);
        f[0].uniqueScript.specialScriptTwo(1);
        f[0].uniqueScript.specialScriptTwo(2);
        Assert.DoesNotContain("EmiyaEX", Play("Normal1", "30"));
        Assert.Contains("EmiyaEX", Play("50 Horizontal", "Normal1", "20"));
    }

    [Fact]
    public void TheCameraKeepsStillInItsDeadZoneAndSnapsBackFromFarAway()
    {
        PlayerScript[] f = Battle(0, 0);
        // Worked numbers: a middle of 0.2 leaves the camera at 0 inside its dead zone, and a
        // middle of 1.0 moves it to 0.5. A middle of 3.8 snaps it back to 0.
        Place(f, -0.2f, 0.6f);
        Assert.Equal(0f, Game.View.transform.position.x);
        Place(f, 0.6f, 1.4f);
        Assert.Equal(0.5f, Game.View.transform.position.x, 2);
        Place(f, 3.6f, 4f);
        Assert.Equal(0f, Game.View.transform.position.x, 2);
    }

    static void Place(PlayerScript[] fighters, float one, float two)
    {
        fighters[0].GetComponent<Rigidbody2D>().position = new Vector2(one, -0.58f);
        fighters[1].GetComponent<Rigidbody2D>().position = new Vector2(two, -0.58f);
        Play("1");
    }

    [Fact]
    public void TheSecondIceBarFillsInQuarterSteps()
    {
        PlayerScript[] f = Battle(1, 0);
        // The first bar is meter / 100, while the second drops to whole quarters: 80 gives 0.75
        // and 24 gives 0.
        foreach (var (meter, bar) in new[] { (100f, 1f), (80f, 0.75f), (50f, 0.5f), (25f, 0.25f), (24f, 0f) })
        {
            f[0].uniqueScript.iceMeter = meter;
            Play("1");
            Assert.Equal(meter / 100f, Game.Huds[0][4].fillAmount);
            Assert.Equal(bar, Game.Huds[0][5].fillAmount);
        }
    }
}
