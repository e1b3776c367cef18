/*
 * Drives the on-foot game through scripted play and checks walking, turning, fist and weapon
 * attacks, AI behaviour, money pickup, the hurt and dead screens, barrel explosions and the Strike
 * method itself. Each test starts from Playing() and then advances input and time with Run, whose
 * text steps set a virtual axis, hold, release or press a button, or wait a number of seconds.
 * Results are read back from the scene: transform positions and rotations, the Animator state on
 * one layer of a human's Model child, whether a named object is found, AudioSource playback, UI
 * text and the save file. Several tests first move a wandering AI to a fixed spot, so that a shot
 * or strike lands where the player aims.
 */
using System.IO;
using System.Linq;
using MelsaVex.VRSystem;
using UnityEngine;
using Xunit;

public class OnFootTests : Play
{
    static HumanType Human(string name) => Find<HumanType>(name);

    /// <summary>
    /// Looks up the child named Model under the human and asks its Animator whether the current
    /// state on the given layer has that name.
    /// </summary>
    static bool Plays(string human, int layer, string state) =>
        SystemFunctions.GetTransformInChildsByName(Human(human).transform, "Model").GetComponent<Animator>().GetCurrentAnimatorStateInfo(layer).IsName(state);

    /// <summary>
    /// Relies on the conversion of a GameObject to bool, so the result is false when no object of
    /// that name is found.
    /// </summary>
    static bool Shown(string name) => GameObject.Find(name);

    [Fact]
    public void JoystickWalksRunsBacksAndStrafesAndTheTouchpadTurns()
    {
        Playing();
        Transform player = Human("Player").transform;
        Assert.True(Plays("Player", 0, "IdleNormal"));
        Run("axis Joystick_Vertical 0.6", "wait 1");
        // Worked speeds: 0.6 on the vertical axis for 1 s moves the player 2 m forward (walk), 0.9
        // for the next second adds 6 m (z goes from 2 to 8, run), and -0.9 then takes it back 4 m.
        Assert.Equal(2, player.position.z, 0.2);
        Assert.True(Plays("Player", 0, "WalkForwardNormal") && Plays("Player", 1, "WalkForwardNormal"));
        Run("axis Joystick_Vertical 0.9", "wait 1");
        Assert.Equal(8, player.position.z, 0.2);
        Assert.True(Plays("Player", 0, "RunForwardNormal"));
        Run("axis Joystick_Vertical -0.9", "wait 1");
        Assert.Equal(4, player.position.z, 0.2);
        Assert.True(Plays("Player", 0, "WalkBackwardNormal"));
        Run("axis Joystick_Vertical 0", "axis Joystick_Horizontal -0.5", "wait 1");
        // Strafing at 0.5 covers 2 m in 1 s either way, so x goes to -2 and then back to 0.
        Assert.Equal(-2, player.position.x, 0.2);
        Assert.True(Plays("Player", 0, "WalkStrafeLeft"));
        Run("axis Joystick_Horizontal 0.5", "wait 1");
        Assert.Equal(0, player.position.x, 0.2);
        Assert.True(Plays("Player", 0, "WalkStrafeRight"));
        Run("axis Joystick_Horizontal 0", "axis MovementTouchpad_X 2", "wait 1.8");
        // A touchpad X of 2 held for 1.8 s turns the player 90 degrees, about 50 degrees a second;
        // with no joystick input the legs stay idle while turning.
        Assert.Equal(90, player.eulerAngles.y, 0.5);
        Assert.True(Plays("Player", 0, "IdleNormal"));
        Run("axis MovementTouchpad_X 0", "axis Joystick_Vertical 0.6", "wait 1");
        // After the 90 degree turn, walking forward moves along +x by the same 2 m as the first
        // walk.
        Assert.Equal(2, player.position.x, 0.2);
    }

    [Fact]
    public void FistsHurtAnAIWithBloodAndASoundAndTurnIt()
    {
        Playing();
        HumanType civilian = Human("Civilian");
        // The civilian wanders: the player is put just behind it, facing it
        Human("Player").transform.position = civilian.transform.position - civilian.transform.forward;
        Human("Player").transform.rotation = civilian.transform.rotation;
        // A 0.1 s hold of the strike button gives one fist strike, after which the test expects
        // damage, blood, both the strike sound and the civilian's own sound, and a civilian turned
        // killer or scared.
        Run("hold ShootOrStrikeButton", "wait 0.1", "release ShootOrStrikeButton");
        Assert.True(civilian.Health < 100);
        Assert.True(Shown("Blood"));
        Assert.True(Find<AudioSource>("StrikeSound").isPlaying && civilian.GetComponent<AudioSource>().isPlaying);
        Assert.Contains(civilian.AI_BehaviourType, new[] { SystemEnums.cBehaviourType.killer, SystemEnums.cBehaviourType.scared });
        Assert.True(Plays("Player", 1, "Attack_1") || Plays("Player", 1, "Attack_2") || Plays("Player", 1, "Attack_3"));
    }

    [Fact]
    public void AIsWanderFleeChaseStrikeAndShoot()
    {
        Playing();
        HumanType civilian = Human("Civilian"), soldier = Human("Soldier"), player = Human("Player");
        // After 4 s a peaceful civilian must have moved more than 1 m from (0, 0, 1), which is how
        // wandering is checked.
        Run("wait 4");
        Assert.Equal(SystemEnums.cBehaviourType.peaceful, civilian.AI_BehaviourType);
        Assert.True(Vector3.Distance(civilian.transform.position, new Vector3(0, 0, 1)) > 1);

        // Turning scared or killer is the strike test's coin toss; here they are set, and the AI put 3 m away
        civilian.AI_BehaviourType = SystemEnums.cBehaviourType.scared;
        civilian.transform.position = new Vector3(0, 0, 3);
        Run("wait 1");
        // Fleeing from z 3 to beyond z 6 within 1 s means more than 3 m of running along +z.
        Assert.True(civilian.transform.position.z > 6);
        Assert.True(Plays("Civilian", 0, "RunForwardNormal"));

        civilian.AI_BehaviourType = SystemEnums.cBehaviourType.killer;
        Run("wait 4");
        // As a killer it comes back within 1.6 m of the origin in 4 s, and its strikes take health
        // and play the strike sound.
        Assert.True(civilian.transform.position.magnitude < 1.6);
        Assert.True(player.Health < 100);
        Assert.True(Find<AudioSource>("StrikeSound").isPlaying);

        civilian.AI_BehaviourType = SystemEnums.cBehaviourType.peaceful;
        // The civilian is calmed so that only the soldier attacks; over 3 s the soldier's pistol
        // must take at least 4 health.
        soldier.AI_BehaviourType = SystemEnums.cBehaviourType.killer;
        float health = player.Health;
        Run("wait 3");
        Assert.True(Plays("Soldier", 1, "PistolArmed"));
        Assert.True(player.Health <= health - 4);
    }

    [Fact]
    public void PistolRifleAndBazookaShootFromTheirPoolsWithAFlashAndACooldown()
    {
        Playing();
        HumanType civilian = Human("Civilian");
        Run("press EnterWeaponSelector", "press WeaponSelectionButton_1", "wait 0.1");
        Assert.True(Plays("Player", 1, "PistolArmed"));
        // The civilian wanders: it is put 5 m ahead of the gun, which the player holds 0.3 m to the right
        civilian.transform.position = new Vector3(0.3f, 0, 5);
        Run("press ShootOrStrikeButton");
        Assert.True(Shown("WeaponFlash") && Shown("Bullet") && Find<AudioSource>("Pistol").isPlaying);
        Run("hold ShootOrStrikeButton", "wait 0.4", "release ShootOrStrikeButton");
        // Starting from 100, the press and the 0.4 s hold together take 40 health.
        Assert.Equal(60, civilian.Health);
        Run("wait 0.2", "hold ShootOrStrikeButton", "wait 0.1", "release ShootOrStrikeButton", "wait 0.2");
        // A further 0.1 s hold after a 0.2 s pause brings health to 20, and 0.2 s later the flash
        // and the bullet are gone.
        Assert.Equal(20, civilian.Health);
        Assert.False(Shown("WeaponFlash") || Shown("Bullet"));

        Run("press EnterWeaponSelector", "press WeaponSelectionButton_2", "wait 0.3");
        // The civilian is put back in front, since it may have moved while the rifle was chosen;
        // one rifle shot then kills it at 20 health.
        civilian.transform.position = new Vector3(0.3f, 0, 5);
        Run("press ShootOrStrikeButton");
        Assert.True(Plays("Player", 1, "RifleArmed") && Shown("Bullet") && !Shown("Rocket"));
        Run("wait 0.2");
        Assert.False(civilian.Alive);

        Run("press EnterWeaponSelector", "press WeaponSelectionButton_4", "wait 0.1");
        HumanType soldier = Human("Soldier");
        soldier.transform.position = new Vector3(0.3f, 0, 5);
        Run("press ShootOrStrikeButton");
        // The bazooka fires a rocket instead of a bullet, and a single hit kills the soldier.
        Assert.True(Plays("Player", 1, "BazookaArmed") && Shown("Rocket") && !Shown("Bullet"));
        Run("wait 0.2");
        Assert.False(soldier.Alive);
    }

    [Fact]
    public void ADeadAIDropsMoneyThatThePlayerPicksUpAndKeeps()
    {
        Playing();
        Run("press EnterWeaponSelector", "press WeaponSelectionButton_4", "wait 0.1");
        // The civilian wanders: it is put 5 m ahead of the bazooka
        Human("Civilian").transform.position = new Vector3(0.3f, 0, 5);
        Run("press ShootOrStrikeButton", "wait 0.2");
        Assert.False(Human("Civilian").Alive);
        Assert.True(Shown("ItemGetter"));
        Assert.Equal("0$", Text("MoneyScore"));
        // Walking at 0.6 for 2 s covers about 4 m towards where the civilian died at z 5, and the
        // dropped ItemGetter is collected on the way.
        Run("axis Joystick_Vertical 0.6", "wait 2");
        Assert.False(Shown("ItemGetter"));
        Assert.Equal("100$", Text("MoneyScore"));
        Assert.True(Find<AudioSource>("MoneyIncreaseSound").isPlaying);
        // The first line of the save file holds the money as a bare number, without the dollar
        // sign.
        Assert.Equal("100", File.ReadAllLines(SaveFile)[0]);
    }

    [Fact]
    public void HitsShowAFadingOverlayAndShrinkTheLifeBarDeathShowsTheDeadScreenAndTheButtonsReload()
    {
        Playing();
        HumanType player = Human("Player");
        // Negan stands still: the player is put within its striker's reach
        player.transform.position = new Vector3(-20, 0, -18.5f);
        // Waits in 0.1 s steps, for up to 10 s, until health first drops; health must then be
        // between 60 and 90.
        for (int i = 0; i < 100 && player.Health == 100; i++) Run("wait 0.1");
        Assert.InRange(player.Health, 60, 90);
        Assert.True(Shown("HitReceiveBackGround"));
        // The x scale of the full bar is health divided by 100, so 75 health gives 0.75.
        Assert.Equal(player.Health / 100, Find<Transform>("LifeBarFull").localScale.x, 0.001);
        // The bar follows its parent when that moves
        Find<Transform>("LifeBar").position += new Vector3(0, 40, 0);
        Run("wait 0.02");
        Assert.Equal(Find<Transform>("LifeBar").position, Find<Transform>("LifeBarFull").position);
        Run("wait 1");
        // About 1 s after the hit the overlay alpha is between 0.4 and 0.6, and 1 s later the
        // overlay is gone.
        Assert.InRange(Find<UnityEngine.UI.Image>("HitReceiveBackGround").color.a, 0.4f, 0.6f);
        Run("wait 1");
        Assert.False(Shown("HitReceiveBackGround"));
        Assert.False(Shown("DeadBackGround"));

        // Allows up to 60 s more for the striker to finish the player off.
        for (int i = 0; i < 600 && player.Alive; i++) Run("wait 0.1");
        Assert.Equal(0, Find<Transform>("LifeBarFull").localScale.x);
        Assert.True(Shown("DeadBackGround"));
        // The hospital button restores 100 health, hides the dead screen and puts the player back
        // at the origin.
        Run("press GoToHospitalButton", "wait 0.1");
        Assert.Equal(100, Human("Player").Health);
        Assert.False(Shown("DeadBackGround"));
        Assert.Equal(Vector3.zero, Human("Player").transform.position);

        // The player first walks 2 m away, so the test can see that the reload resets the position
        // to the origin.
        Run("axis Joystick_Vertical 0.6", "wait 1", "axis Joystick_Vertical 0", "press ReloadScene", "wait 0.1");
        Assert.Equal(Vector3.zero, Human("Player").transform.position);
    }

    [Fact]
    public void AShotBarrelExplodesAndStrikesTheHumansAround()
    {
        Playing();
        // A touchpad X of -2 for 1.8 s turns the player 90 degrees the other way, so the pistol
        // points along -x.
        Run("press EnterWeaponSelector", "press WeaponSelectionButton_1", "axis MovementTouchpad_X -2", "wait 1.8", "axis MovementTouchpad_X 0");
        // The civilian wanders: it is put beside the barrel, the player being 4 m from it
        HumanType civilian = Human("Civilian");
        civilian.transform.position = new Vector3(-4, 0, 2);
        Assert.True(Shown("Barrel"));
        Run("press ShootOrStrikeButton", "wait 0.2");
        Assert.False(Shown("Barrel"));
        Assert.True(Shown("Explosion") && Shown("ExpansiveWave") && Find<AudioSource>("ExplosionSound").isPlaying);
        // The civilian dies, yet its object stays active; the player, 4 m from the barrel, loses
        // 20 health to the blast.
        Assert.False(civilian.Alive);
        Assert.True(civilian.gameObject.activeSelf);
        Assert.Equal(80, Human("Player").Health);
    }

    [Fact]
    public void StrikeIgnoresSlowHitsDividesDamageAndTakesRepeatedHitsOnlyOnAIs()
    {
        Playing();
        HumanType civilian = Human("Civilian"), player = Human("Player");
        Vector3 at = civilian.transform.position;
        // Resistance 0.5 doubles the damage taken: a damage of 5 costs 10 health.
        civilian.AI_Resistance = 0.5f;
        // A second argument of 1.9 is ignored, while both -2 and 2 count, so its size rather than
        // its sign is what matters in these calls.
        Assert.False(civilian.Strike(at, 1.9f, 5, false, true, false, "test"));
        Assert.Equal(100, civilian.Health);
        Assert.False(Shown("Blood"));
        Assert.True(civilian.Strike(at, -2, 5, false, true, false, "test"));
        Assert.Equal(90, civilian.Health);
        Assert.True(Shown("Blood"));
        SystemEnums.cBehaviourType turned = civilian.AI_BehaviourType;
        // A repeated strike still costs 10 health, but it returns false and leaves the behaviour
        // as the first hit set it.
        Assert.False(civilian.Strike(at, 2, 5, false, true, false, "test"));
        Assert.Equal(80, civilian.Health);
        Assert.Equal(turned, civilian.AI_BehaviourType);

        // On the player a damage of 50 costs only 5 health, and an identical second strike has no
        // effect and returns false.
        Assert.True(player.Strike(at, 4, 50, false, true, false, "test"));
        Assert.Equal(95, player.Health);
        Assert.False(player.Strike(at, 4, 50, false, true, false, "test"));
        Assert.Equal(95, player.Health);

        var seen = new System.Collections.Generic.HashSet<SystemEnums.cBehaviourType>();
        // Twenty light strikes, each after a reset to peaceful or neutral, must between them turn
        // the civilian killer and scared and into nothing else; the set is sorted by name, so
        // killer comes first.
        for (int i = 0; i < 20; i++)
        {
            civilian.AI_BehaviourType = i % 2 == 0 ? SystemEnums.cBehaviourType.peaceful : SystemEnums.cBehaviourType.neutral;
            civilian.Strike(at, 2, 0.1f, false, false, false, "test");
            seen.Add(civilian.AI_BehaviourType);
        }
        Assert.Equal(new[] { SystemEnums.cBehaviourType.killer, SystemEnums.cBehaviourType.scared }, seen.OrderBy(b => b.ToString()));
    }

    [Fact]
    public void StrikeKillsAnAIIntoAnItemGetterOrHiddenAndThePlayerIntoTheDeadScreen()
    {
        Playing();
        HumanType civilian = Human("Civilian"), soldier = Human("Soldier"), player = Human("Player");
        // A damage of 500 brings health to 0, the object stays active and one ItemGetter appears;
        // a second strike on the dead AI returns false.
        Assert.True(civilian.Strike(civilian.transform.position, 4, 500, true, true, false, "test"));
        Assert.Equal(0, civilian.Health);
        Assert.True(civilian.gameObject.activeSelf);
        Assert.Single(Object.FindObjectsOfType<ItemGetterType>());
        Assert.False(civilian.Strike(civilian.transform.position, 4, 500, true, true, false, "test"));

        // With the fourth argument false and the sixth true, the soldier is deactivated and moved
        // to HIDDEN_POSITION, and no second ItemGetter appears.
        soldier.Strike(soldier.transform.position, 4, 500, false, true, true, "test");
        Assert.False(soldier.Alive || soldier.gameObject.activeSelf);
        Assert.Equal(GeneralDefines.HIDDEN_POSITION, soldier.transform.position);
        Assert.Single(Object.FindObjectsOfType<ItemGetterType>());

        Assert.False(Shown("DeadBackGround"));
        // Killing the player shows the dead screen and drops no ItemGetter.
        player.Strike(player.transform.position, 4, 1000, true, true, false, "test");
        Assert.False(player.Alive);
        Assert.True(Shown("DeadBackGround"));
        Assert.Single(Object.FindObjectsOfType<ItemGetterType>());
    }
}
