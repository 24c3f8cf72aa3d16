// The rules, branches and error paths that the jobs rest on.
using System;
using Camerafile;
using Chunkfile;
using Datafile;
using Interfacefile;
using Monsterfile;
using Playerfile;
using Skillfile;
using UnityEngine;
using Xunit;
using static Game;

/// <summary>
/// Tests that touch the game world call Load first and then drive it frame by frame through Run,
/// Host.RunFrames and Place, so every timing below is counted in frames.
/// </summary>
public class RuleTests
{
    [Fact]
    public void TimerFunc_BeforeAfterClose_DoLoopAndPercent()
    {
        var timer = new TimerFunc();
        // A fresh timer fails Before(1) until RestTimer has started it.
        Assert.False(timer.Before(1, null));
        timer.RestTimer();
        int before = 0;
        // Inside the first 0.5 seconds, Before returns true and runs its callback, while After
        // still returns false.
        Assert.True(timer.Before(0.5f, () => before++));
        Assert.False(timer.After(0.5f, null));
        // The test expects 31 frames to pass the 0.5 second mark. The two results then swap, and
        // before stays 1 because the late callback is not run.
        Host.RunFrames(31);
        Assert.False(timer.Before(0.5f, () => before++));
        Assert.True(timer.After(0.5f, null));
        Assert.Equal(1, before);
        // After CloseTimer, After returns false even though the time has passed.
        timer.CloseTimer();
        Assert.False(timer.After(0.5f, null));

        int loops = 0;
        // DoLoop runs its action on the first call. A second call in the same frame adds nothing,
        // so loops stays 1.
        timer.DoLoop(1, () => loops++);
        timer.DoLoop(1, () => loops++);
        Assert.Equal(1, loops);
        // Just after firing, GetResultPercent on looptimer reads 1 to three decimals. After 61
        // frames it reads 0, and the next DoLoop fires again, making loops 2.
        Assert.Equal(1, timer.GetResultPercent(timer.looptimer, 1), 3);
        Host.RunFrames(61);
        Assert.Equal(0, timer.GetResultPercent(timer.looptimer, 1));
        timer.DoLoop(1, () => loops++);
        Assert.Equal(2, loops);
    }

    [Fact]
    public void OnceFunc_DoOnly_ReSet_Lock_DoMany()
    {
        var once = new OnceFunc();
        int n = 0;
        // DoOnly runs once until ReSet. After ReSet followed by Lock, it does not run, so n ends
        // at 2.
        once.DoOnly(() => n++);
        once.DoOnly(() => n++);
        Assert.Equal(1, n);
        once.ReSet();
        once.DoOnly(() => n++);
        once.ReSet();
        once.Lock();
        once.DoOnly(() => n++);
        Assert.Equal(2, n);
        once.ReSet();
        // The two DoMany(3, ...) calls together raise n from 2 to 5.
        once.DoMany(3, () => n++);
        once.DoMany(3, () => n++);
        Assert.Equal(5, n);
    }

    [Fact]
    public void PlayerData_ClampsHPMPSEN_BetweenZeroAndMaximum()
    {
        Load();
        // Writing 99, -4 and 11 reads back 10, 0 and 10, so each value is clamped between zero and
        // its loaded maximum.
        Data.CurHP = 99;
        Data.CurMP = -4;
        Data.CurSEN = 11;
        Assert.Equal((10, 0, 10), (Data.CurHP, Data.CurMP, Data.CurSEN));
    }

    [Fact]
    public void MagicCycle_LockedMagicShortensIt_LongPressKeepsIt()
    {
        Load();
        // A tap holds ChangeMagic for 5 frames and then releases it for one blank frame. The
        // 40-frame hold further down is the long press, which leaves the index where it was.
        void Tap() { Run(5, "ChangeMagic"); Run(1); }
        // With lockedMagic 1, two taps go Dark and then FireWind. With lockedMagic 2, two taps
        // return to FireWind, so the cycle is shorter.
        MagicController.singleton.lockedMagic = 1;
        Tap();
        Assert.Equal(Enum_magictype.Dark, MagicController.singleton.currentIndex);
        Tap();
        Assert.Equal(Enum_magictype.FireWind, MagicController.singleton.currentIndex);
        MagicController.singleton.lockedMagic = 2;
        Tap();
        Tap();
        Assert.Equal(Enum_magictype.FireWind, MagicController.singleton.currentIndex);
        MagicController.singleton.lockedMagic = 0;
        Run(40, "ChangeMagic");
        Run(1);
        Assert.Equal(Enum_magictype.FireWind, MagicController.singleton.currentIndex);
    }

    [Fact]
    public void Guard_DamageTypes_BackStabOnlyWhenAllowedAndFromBehind()
    {
        Load();
        // The player is placed at x -15 and no hit carries the backstab flag. The test expects
        // health 7 after one point of each of the four damage types.
        Place(-15);
        Guard.TakeDamage(1, Enum_damagetype.normal, false);
        Guard.TakeDamage(1, Enum_damagetype.poison, false);
        Guard.TakeDamage(1, Enum_damagetype.fired, false);
        Guard.TakeDamage(1, Enum_damagetype.dark, false);
        Assert.Equal(7, Guard.health);
        // With the guard rotated to zero, an unflagged hit and a flagged one together cost 3
        // points, taking health from 7 to 4.
        Guard.transform.rotation = Quaternion.Euler(0, 0, 0);
        Guard.TakeDamage(1, Enum_damagetype.normal, false);
        Guard.TakeDamage(1, Enum_damagetype.normal, true);
        Assert.Equal(4, Guard.health);
        // With Place's second argument set, the same flagged hit costs only 1 point, from 4 to 3.
        Place(-15, true);
        Guard.TakeDamage(1, Enum_damagetype.normal, true);
        Assert.Equal(3, Guard.health);
    }

    [Fact]
    public void Guard_DiesAtZero_ALivingOneIsResetWhenItsChunkIsLeft()
    {
        Load();
        // A 10-point hit kills the first guard, and one frame later its object is inactive.
        Guard.TakeDamage(10, Enum_damagetype.normal, false);
        Run(1);
        Assert.False(Guard.gameObject.activeSelf);

        var guard2 = Scenes.guards[1];
        Place(40);
        Run(2);
        // The second guard is hurt and moved to x 50, then the player returns to x 0. Two frames
        // later it is back at health 10 and x 46, while the dead guard stays inactive.
        guard2.TakeDamage(3, Enum_damagetype.normal, false);
        guard2.transform.position = new Vector3(50, 1, 0);
        Place(0);
        Run(2);
        Assert.Equal(10, guard2.health);
        Assert.Equal(46, guard2.transform.position.x);
        Assert.False(Guard.gameObject.activeSelf);
    }

    [Fact]
    public void Guard_TurnsAtItsRange_ALedge_AndAWall()
    {
        // Turns reloads the scene and starts the second guard at startX. It tracks the guard's
        // largest x over 150 frames, which must stay within limitX, while y stays 1 to two
        // decimals, so the guard turned without falling.
        void Turns(float startX, float limitX)
        {
            Load();
            Place(40);
            Run(2);
            var guard = Scenes.guards[1];
            guard.transform.position = new Vector3(startX, 1, 0);
            float furthest = startX;
            for (int i = 0; i < 150; i++)
            {
                Run(1);
                furthest = Math.Max(furthest, guard.transform.position.x);
            }
            Assert.InRange(furthest, startX, limitX);
            Assert.Equal(1, guard.transform.position.y, 2);
        }
        Turns(46, 49.1f);
        Turns(68, 69.6f);
        Turns(56, 57.5f);
    }

    [Fact]
    public void PlayerState_NormalDamage_PoisonDoubled()
    {
        Load();
        // A normal hit of 2 leaves 6 HP. A poison hit of 2 then costs 4, leaving 2.
        PlayerState.singleton.TakeDamage(2, Enum_damagetype.normal, false);
        Assert.Equal(6, Data.CurHP);
        PlayerState.singleton.TakeDamage(2, Enum_damagetype.poison, false);
        Assert.Equal(2, Data.CurHP);
    }

    [Fact]
    public void Jump_InputBufferBeforeLanding_AndCoyoteTimeAfterALedge()
    {
        Load();
        Run(1, "Jump");
        Run(30);
        Run(1, "Jump");
        Run(25);
        Assert.Equal(0, Body.velocity.y);
        // After the 25 frames above the player is grounded with zero vertical speed. 44 frames
        // after this jump it is falling.
        Run(1, "Jump");
        Run(44);
        Assert.True(Body.velocity.y < 0);
        // A press made while falling gives upward speed 8 frames later.
        Run(1, "Jump");
        Run(8);
        Assert.True(Body.velocity.y > 0);

        // The player walks left until CheckGround fails, keeps walking framesAfter more frames,
        // then presses Jump. After 3 frames the jump is given at full JumpSpeed; after 12 the
        // player keeps falling.
        void OffTheLedge(int framesAfter)
        {
            Run(20);
            Place(-29.8f, true);
            Run(1);
            while (PlayerManager.singleton.CheckGround()) Run(1, "Horizontal=-1");
            Run(framesAfter, "Horizontal=-1");
            Run(1, "Jump");
        }
        OffTheLedge(3);
        Assert.Equal(Data.JumpSpeed, Body.velocity.y);
        OffTheLedge(12);
        Assert.True(Body.velocity.y < 0);
    }

    [Fact]
    public void Monster_HalfSENNeedsTheMonsterButton()
    {
        Load();
        // SEN 4 with a press fails, and SEN 5 without a press fails. Only SEN 5 together with a
        // Monster press turns the player into the monster.
        Data.CurSEN = 4;
        Run(1, "Monster");
        Assert.False(MonsterManager.isMonster);
        Data.CurSEN = 5;
        Run(1);
        Assert.False(MonsterManager.isMonster);
        Run(1, "Monster");
        Assert.True(MonsterManager.isMonster);
    }

    [Fact]
    public void RaycastView_IsCutShortByAWall()
    {
        Load();
        // With the player at x 61.5, the plain Raycast from x 45 hits it but RaycastView returns
        // no collider. At x 50 the view ray hits at 4.6 within 0.01.
        Place(61.5f);
        int player = LayerMask.GetMask("Player");
        Assert.NotNull(RayCastFunc.Raycast(new Vector2(45, 1), new Vector2(0, 0), new Vector2(1, 0), 20, player).collider);
        Assert.Null(RayCastFunc.RaycastView(new Vector2(45, 1), new Vector2(0, 0), new Vector2(1, 0), 20, player).collider);
        Place(50);
        Near(4.6f, RayCastFunc.RaycastView(new Vector2(45, 1), new Vector2(0, 0), new Vector2(1, 0), 20, player).distance, 0.01f);
    }

    [Fact]
    public void Camera_LimtBounds_ClampsIntoTheBox()
    {
        Load();
        var camera = CameraControl.singleton;
        // The point (100, -50) is clamped into the box from (0, 0) to (10, 10), giving (10, 0)
        // with z -1. An inside point such as (3, 4) is kept.
        Assert.Equal(new Vector3(10, 0, -1), camera.LimtBounds(new Vector2(100, -50), new Vector2(0, 0), new Vector2(10, 10)));
        Assert.Equal(new Vector3(3, 4, -1), camera.LimtBounds(new Vector2(3, 4), new Vector2(0, 0), new Vector2(10, 10)));
    }

    [Fact]
    public void TeleportFire_OnlyToALitFire()
    {
        Load();
        // The click passes 2 while the test lights fireDatas[1]. The player moves to (30, 3.5, 0)
        // only after that fire is lit.
        Click("FireManager", "TeleportFire", 2);
        Assert.Equal(0, PlayerRoot.position.x);
        FireManager.singleton.fireDatas[1].isLighted = true;
        Click("FireManager", "TeleportFire", 2);
        Assert.Equal(new Vector3(30, 3.5f, 0), PlayerRoot.position);
    }

    [Fact]
    public void Heal_NotWithFullHP_NorShortMP_NorWhileMoving()
    {
        Load();
        // Holding ChangeMagic for 70 frames does not heal at full HP, where MP stays 5. It also
        // does not heal with MP 2, nor with MP 10 while moving left. Each blank Run(1) releases
        // the button between attempts.
        Data.CurHP = 10;
        Run(70, "ChangeMagic");
        Assert.Equal(5, Data.CurMP);
        Data.CurHP = 5;
        Data.CurMP = 2;
        Run(1);
        Run(70, "ChangeMagic");
        Assert.Equal(5, Data.CurHP);
        Data.CurMP = 10;
        Run(1);
        Run(70, "ChangeMagic", "Horizontal=-1");
        Assert.Equal(5, Data.CurHP);
    }

    [Fact]
    public void Attack_FromTheFrontNoBackStab_SecondHitOfACombo()
    {
        Load();
        // The player stands 1.2 to the right of the guard. The first attack leaves 8 health, and a
        // second press within the combo cuts it to 4.
        Place(Guard.transform.position.x + 1.2f, true);
        Run(1, "Attack");
        Run(8);
        Assert.Equal(8, Guard.health);
        Run(1, "Attack");
        Run(20);
        Assert.Equal(4, Guard.health);
    }

    [Fact]
    public void FireWind_TooLittleMP_WindJumpInTheAir_FireballBurstsOnAWall()
    {
        Load();
        Run(5, "ChangeMagic");
        // With MP 2, casting creates no WindImpact and MP stays 2.
        Data.CurMP = 2;
        Run(5, "Magic");
        Run(2);
        Assert.Null(Host.Find("WindImpact(Clone)"));
        Assert.Equal(2, Data.CurMP);

        Data.CurMP = 10;
        Run(30);
        // Casting 8 frames after a jump gives a vertical speed between 9 and 10.
        Run(1, "Jump");
        Run(8, "Magic");
        Run(2);
        Assert.InRange(Body.velocity.y, 9, 10);
        Run(60);

        Place(50);
        // The fireball cast from x 50 is tracked for 90 frames. It must get no further than 58.5
        // and be gone by the end.
        Run(50, "Magic");
        float furthest = 0;
        for (int i = 0; i < 90; i++)
        {
            Run(1);
            var fireball = Host.Find("Fireball(Clone)");
            if (fireball != null) furthest = Math.Max(furthest, fireball.transform.position.x);
        }
        Assert.InRange(furthest, 51, 58.5f);
        Assert.Null(Host.Find("Fireball(Clone)"));
    }

    [Fact]
    public void Passage_Up_ThrowsThePlayerUpThrough()
    {
        Load();
        // With the middle passage set to UP at height 6, a jump disables JumpEvent and gives an
        // upward speed above 15. 30 frames later the player is above 6 and JumpEvent is enabled
        // again.
        Scenes.middle.location = Location.UP;
        Scenes.middle.transform.position = new Vector3(0, 6, 0);
        Run(1, "Jump");
        Run(6);
        Assert.False(PlayerManager.JumpEvent.IsEnabled);
        Assert.True(Body.velocity.y > 15);
        Run(30);
        Assert.True(PlayerRoot.position.y > 6);
        Assert.True(PlayerManager.JumpEvent.IsEnabled);
    }
}
