// One test a job (../shared/JOBS.md), through the scenes as the example builds them.
using System;
using System.IO;
using Camerafile;
using Chunkfile;
using Datafile;
using DG.Tweening;
using Monsterfile;
using Playerfile;
using Skillfile;
using SystemControllerfile;
using UIfile;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class JobTests
{
    [Fact]
    public void Job01_TitleMenu_WritesAMissingSlot_RestoresIt_AndQuits()
    {
        Load("GameStartMenu");
        bool quit = false;
        // The handler is removed before the assert, so a failing check does not leave it attached
        // for later tests.
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        Click("StartMenu", "OnExitGame");
        Application.quitting -= onQuit;
        Assert.True(quit);

        // With the slot missing, LoadSave has to write a new one holding the starting 8 HP.
        File.Delete(SavePath("save4"));
        Click("StartMenu", "LoadSave", 4);
        Run(2);
        Assert.Equal("MainScene", Host.scene);
        Assert.Contains("\"_curHP\":8", File.ReadAllText(SavePath("save4")));

        // Editing the file to 3 HP shows that the next load reads the file rather than the
        // defaults.
        File.WriteAllText(SavePath("save4"), File.ReadAllText(SavePath("save4")).Replace("\"_curHP\":8", "\"_curHP\":3"));
        Load("GameStartMenu");
        Click("StartMenu", "LoadSave", 4);
        Run(2);
        Assert.Equal(3, Data.CurHP);
    }

    [Fact]
    public void Job02_Menu_Escape_BackToTitleSaves_LoadBringsBack_DeleteRemoves()
    {
        Load("GameStartMenu");
        Click("StartMenu", "LoadSave", 5);
        Run(2);
        Run(1, "Escape");
        Assert.True(Scenes.menu.activeSelf);
        // The empty frame releases Escape, so the next Escape is a fresh press that closes the
        // menu.
        Run(1);
        Run(1, "Escape");
        Assert.False(Scenes.menu.activeSelf);

        Data.CurHP = 4;
        Data.CurMP = 9;
        Data.CurSEN = 3;
        Place(-3);
        FireManager.singleton.fireDatas[1].isLighted = true;
        Click("Main_UI", "BackToTitle");
        Run(2);
        Assert.Equal("GameStartMenu", Host.scene);

        Click("StartMenu", "LoadSave", 5);
        Run(2);
        // These are the values set before BackToTitle, so BackToTitle must have saved them.
        Assert.Equal((4, 9, 3), (Data.CurHP, Data.CurMP, Data.CurSEN));
        Near(-3, PlayerRoot.position.x);
        Assert.True(FireManager.singleton.fireDatas[1].isLighted);

        Click("SaveSystem", "Delete", "save5");
        Assert.False(File.Exists(SavePath("save5")));
    }

    [Fact]
    public void Job03_Run_MovesAtRunSpeed_AndTurns()
    {
        Load();
        Run(30, "Horizontal=-1");
        // 2.5 units in 30 frames and 1 unit in 12 frames are the same 1/12 unit per frame.
        Near(-2.5f, PlayerRoot.position.x);
        Assert.Equal(-1, PlayerRoot.right.x);
        Run(12, "Horizontal=1");
        Near(-1.5f, PlayerRoot.position.x);
        Assert.Equal(1, PlayerRoot.right.x);
    }

    [Fact]
    public void Job04_Jump_RisesAtJumpSpeed_FallsBack_AndLands()
    {
        Load();
        Run(1, "Jump");
        Assert.Equal(Data.JumpSpeed, Body.velocity.y);
        Run(15);
        Assert.True(PlayerRoot.position.y > 2.5f);
        Run(60);
        // 1 is the height Place stands the player at, so the jump ends on the same ground.
        Assert.Equal(1, PlayerRoot.position.y, 3);
        Assert.Equal(0, Body.velocity.y);
        Assert.True(PlayerManager.singleton.CheckGround());
    }

    [Fact]
    public void Job05_Roll_ThrowsForward_HurtBoxOff_CoolDownOnTheBar()
    {
        Load();
        Run(1, "Roll");
        Assert.False(PlayerState.singleton.playerCollision.enabled);
        Assert.False(PlayerManager.MoveEvent.IsEnabled);
        Run(30);
        Assert.True(PlayerRoot.position.x > 3.5f);
        Assert.True(PlayerState.singleton.playerCollision.enabled);
        Assert.True(PlayerManager.MoveEvent.IsEnabled);
        var bar = SliderRoll.singleton.GetComponent<RectTransform>();
        Assert.True(SliderRoll.singleton.gameObject.activeSelf);
        // A width strictly between 1 and 99 means the cooldown is running but not yet over.
        Assert.InRange(bar.sizeDelta.x, 1, 99);

        float x = PlayerRoot.position.x;
        Run(1, "Roll");
        Run(10);
        // A roll pressed during the cooldown leaves the player where it was.
        Assert.Equal(x, PlayerRoot.position.x);
    }

    [Fact]
    public void Job06_Attack_FromBehind_DoubleDamage_GivesMP()
    {
        Load();
        Place(Guard.transform.position.x - 1.2f);
        Run(20, "Attack");
        // The guard starts at 10 health, and a hit from behind takes twice the default damage.
        Assert.Equal(10 - 2 * Data.Damage_default, Guard.health);
        // MP goes from 5 at load to 6.
        Assert.Equal(6, Data.CurMP);
    }

    [Fact]
    public void Job07_AirAttack_UsesTheHangingAttack_OnlyInTheAir()
    {
        Load();
        // The hanging attack is only enabled in the air; on the ground it is off.
        Assert.False(PlayerManager.HangingAttackEvent.IsEnabled);
        Place(Guard.transform.position.x - 1.0f);
        Run(1, "Jump");
        Run(3);
        Assert.True(PlayerManager.HangingAttackEvent.IsEnabled);
        Assert.False(PlayerManager.AttackEvent.IsEnabled);
        Run(1, "Attack");
        Run(10);
        Assert.True(Guard.health < 10);
        Assert.True(PlayerManager.MoveEvent.IsEnabled);
    }

    [Fact]
    public void Job08_Heal_HoldingChangeMagic_TurnsMPIntoHP()
    {
        Load();
        Run(40, "ChangeMagic");
        // While the button is held the camera zooms in below size 5; after release it returns to
        // 5.
        Assert.True(Camera.main.orthographicSize < 5);
        Run(30, "ChangeMagic");
        // Healing takes HP from 8 to 10 and MP from 5 to 2.
        Assert.Equal((10, 2), (Data.CurHP, Data.CurMP));
        Run(30);
        Near(5, Camera.main.orthographicSize);
    }

    [Fact]
    public void Job09_Bars_ShowCurrentOverMaximum()
    {
        Load();
        Data.CurHP = 5;
        Data.CurMP = 2;
        Data.CurSEN = 7;
        Run(1);
        // Each bar shows current over a maximum of 10: 5/10, 2/10, 7/10.
        Assert.Equal(0.5f, Host.Find("SliderHP").GetComponent<Slider>().value);
        Assert.Equal(0.2f, Host.Find("SliderMP").GetComponent<Slider>().value);
        Assert.Equal(0.7f, Host.Find("SliderSEN").GetComponent<Slider>().value);
    }

    [Fact]
    public void Job10_SwitchMagic_CyclesAndRecoloursTheIcons()
    {
        Load();
        var icon1 = IMG_MagicSkill_1.singleton.GetComponent<Image>();
        var icon2 = IMG_MagicSkill_2.singleton.GetComponent<Image>();
        // Each entry is the magic after a tap, then the colours of icon 1 and icon 2; None greys
        // both icons.
        var order = new[] { (Enum_magictype.FireWind, Color.green, Color.red), (Enum_magictype.Dark, Color.cyan, Color.magenta),
            (Enum_magictype.None, Color.gray, Color.gray) };
        foreach (var (magic, colour1, colour2) in order)
        {
            Run(5, "ChangeMagic");
            // This frame releases the button so the next five frames count as a new tap.
            Run(1);
            Assert.Equal(magic, MagicController.singleton.currentIndex);
            Assert.Equal((colour1, colour2), (icon1.color, icon2.color));
        }
    }

    [Fact]
    public void Job11_FireWind_ImpactPushesAGuard_FireballBurstsOnIt()
    {
        Load();
        Run(5, "ChangeMagic");
        Place(Guard.transform.position.x - 1.5f);
        Run(5, "Magic");
        Run(6);
        // The impact takes MP from 5 to 3; a guard height above 1.01 shows it was lifted off the
        // ground.
        Assert.Equal(3, Data.CurMP);
        Assert.True(Guard.transform.position.y > 1.01f);
        Assert.True(Host.Find("MagicSkill1CoolTime").GetComponent<Image>().fillAmount > 0);

        // MP is refilled, and the 60 frames let the cooldown run out before the fireball.
        Data.CurMP = 10;
        Run(60);
        Place(Guard.transform.position.x - 4f);
        // Holding Magic for 50 frames casts the fireball rather than the impact.
        Run(50, "Magic");
        Assert.NotNull(Host.Find("Fireball(Clone)"));
        Assert.True(Data.CurMP < 10);
        Run(60);
        Assert.Equal(7, Guard.health);
        Assert.Null(Host.Find("Fireball(Clone)"));
    }

    [Fact]
    public void Job12_DarkMagic_EyesHurtAndDropSEN_HoldingSneaks()
    {
        Load();
        // Two taps, with a frame between them, reach Dark.
        Run(5, "ChangeMagic");
        Run(1);
        Run(5, "ChangeMagic");
        Place(Guard.transform.position.x - 1.5f);
        Run(5, "Magic");
        Run(100);
        Assert.Equal(7, Guard.health);
        Assert.Equal(3, Data.CurMP);
        Assert.Equal(5, Data.CurSEN);

        Data.CurMP = 10;
        // Holding Magic sneaks: the Default layer, hurt box off and a half-transparent sprite. An
        // attack ends it.
        Run(70, "Magic");
        Assert.Equal(LayerMask.NameToLayer("Default"), PlayerState.singleton.gameObject.layer);
        Assert.False(PlayerState.singleton.playerCollision.enabled);
        Assert.Equal(0.5f, PlayerManager.singleton.player_sprite.GetComponent<SpriteRenderer>().color.a);
        Run(1, "Attack");
        Run(1);
        Assert.Equal(LayerMask.NameToLayer("Player"), PlayerState.singleton.gameObject.layer);
        Assert.True(PlayerState.singleton.playerCollision.enabled);
    }

    [Fact]
    public void Job13_Particles_FlyToThePlayer_AndAddTheirValue()
    {
        Load();
        Run(5, "ChangeMagic");
        Run(1);
        Run(5, "ChangeMagic");
        Guard.health = 3;
        Place(Guard.transform.position.x - 1.5f);
        Run(5, "Magic");
        Run(70);
        // MP is still 3 as the guard dies; the particles add 3 more only once they reach the
        // player.
        Assert.False(Guard.gameObject.activeSelf);
        Assert.Equal(3, Data.CurMP);
        Run(60);
        Assert.Equal(6, Data.CurMP);
    }

    [Fact]
    public void Job14_Monster_AtFullSEN_DrainsIt_TurnsBackAtZero()
    {
        Load();
        // Full SEN turns the player into the monster on the next frame.
        Data.CurSEN = Data.MaxSEN;
        Run(1);
        Assert.True(MonsterManager.isMonster);
        Assert.False(PlayerState.singleton.playerCollision.enabled);
        Assert.True(PlayerState.singleton.monsterCollision.enabled);
        Run(30, "Horizontal=1");
        Assert.True(PlayerRoot.position.x > 2);
        Assert.True(Data.CurSEN < Data.MaxSEN);
        // Within 300 frames SEN drains to zero and the player turns back.
        Run(300);
        Assert.False(MonsterManager.isMonster);
        Assert.True(PlayerState.singleton.playerCollision.enabled);
    }

    [Fact]
    public void Job15_Guard_ChasesThePlayerItSees_HurtsIt_ThenPatrolsAgain()
    {
        Load();
        // The player stands 3 units in front of the guard, facing it. The chase speed is 2.5, and
        // the patrol speed is 1.5 in either direction, hence Math.Abs.
        Place(Guard.transform.position.x + 3, true);
        Run(10);
        Assert.Equal(2.5f, Guard.GetComponent<Rigidbody2D>().velocity.x);
        Run(120);
        Assert.True(Data.CurHP < 8);
        Place(-15);
        Run(5);
        Assert.Equal(1.5f, Math.Abs(Guard.GetComponent<Rigidbody2D>().velocity.x));
    }

    [Fact]
    public void Job16_Bonfire_LightsFillsHP_OpensPanel_Teleports()
    {
        Load();
        Place(-5);
        Run(2, "Interact");
        // Fire number 1 is fireDatas[0]; TeleportFire takes the number, not the index.
        Assert.True(FireManager.singleton.fireDatas[0].isLighted);
        Assert.Equal(10, Data.CurHP);
        Assert.True(FirePanel.singleton.gameObject.activeSelf);
        Click("FirePanel", "SwitchChildPanel");
        Assert.True(FirePanel.singleton.childPanel.activeSelf);
        // Walking away closes the panel.
        Place(5);
        Run(2);
        Assert.False(FirePanel.singleton.gameObject.activeSelf);
        Click("FireManager", "TeleportFire", 1);
        Assert.Equal(new Vector3(-5, 3.5f, 0), PlayerRoot.position);
    }

    [Fact]
    public void Job17_Chunks_SwitchContent_CameraFollowsInsideTheChunk()
    {
        Load();
        var chunk1 = ChunkManager.singleton.chunks[0];
        var chunk2 = ChunkManager.singleton.chunks[1];
        Place(40);
        Run(2);
        Assert.Same(chunk2, ChunkManager.singleton.cur_chunk);
        Assert.True(chunk2.activity.activeSelf);
        Assert.False(chunk1.activity.activeSelf);
        Place(55);
        Run(180);
        // At size 5 and a 16:9 view the half-width is 5*16/9 ≈ 8.89, so the expected centre is 60
        // - 8.89 ≈ 51.11.
        Near(60 - 5 * 16f / 9f, Camera.main.transform.position.x, 0.05f);
    }

    [Fact]
    public void Job18_Passage_MovesThePlayerThrough_ControlOffUntilDone()
    {
        Load();
        Place(16.5f);
        Run(20, "Horizontal=1");
        // Jump stays disabled while the passage carries the player.
        Assert.False(PlayerManager.JumpEvent.IsEnabled);
        Run(30);
        Near(25, PlayerRoot.position.x);
        Assert.True(PlayerManager.JumpEvent.IsEnabled);
        Assert.Equal("Chunk2", ChunkManager.singleton.cur_chunk.name);
    }

    [Fact]
    public void Job19_MovingPlatform_TravelsAndCarriesThePlayer()
    {
        Load();
        var platform = Scenes.platform.transform;
        Place(platform.position.x, false, 3.5f);
        Run(40);
        // Standing on the platform parents the player to it, so the x offset holds as the platform
        // moves.
        Assert.Same(platform, PlayerRoot.parent);
        float offset = PlayerRoot.position.x - platform.position.x;
        Run(60);
        Assert.True(platform.position.x > -12);
        Near(offset, PlayerRoot.position.x - platform.position.x, 0.01f);
        Near(2.75f, PlayerRoot.position.y, 0.01f);
    }

    [Fact]
    public void Job20_SaveFile_WritesAndReadsJson()
    {
        Load();
        var save = GameObject.FindGameObjectWithTag("SaveSystem").GetComponent<SaveController>();
        Configfile.StaticFields.CurrentSaveName = "save6";
        // Loading a missing slot creates the file.
        File.Delete(SavePath("save6"));
        save.Load();
        Assert.True(File.Exists(SavePath("save6")));

        Data.CurHP = 2;
        FireManager.singleton.fireDatas[0].isLighted = true;
        save.Save();
        Assert.Contains("\"_fireDatas\":[{\"_number\":1,\"_name_map\":\"Chunk1\",\"_isLighted\":true}", File.ReadAllText(SavePath("save6")));
        Data.CurHP = 9;
        FireManager.singleton.fireDatas[0].isLighted = false;
        save.Load();
        Assert.Equal(2, Data.CurHP);
        Assert.True(FireManager.singleton.fireDatas[0].isLighted);

        // A file that is not valid JSON leaves the loaded data as it was.
        File.WriteAllText(SavePath("save6"), "{ broken");
        save.Load();
        Assert.Equal(2, Data.CurHP);

        // a missing slot that cannot be written (/sys refuses new files, even to root): the load gives up
        string folder = Application.persistentDataPath;
        Application.persistentDataPath = "/sys";
        Configfile.StaticFields.CurrentSaveName = "save7";
        // The finally block restores the folder even if Load throws, so later tests keep writing
        // to the temp folder.
        try { save.Load(); }
        finally { Application.persistentDataPath = folder; }
        Assert.Equal(2, Data.CurHP);
    }
}
