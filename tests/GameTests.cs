using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in's state is global, so all tests are in one class and run one at a time.
public class GameTests
{
    /// <summary>
    /// Set by Game. The spawner is reachable through this field after it is deactivated, which
    /// matters because Find only sees active objects and Creature needs its Spawn prefab list.
    /// </summary>
    static GameObject spawner;

    /// <summary>
    /// The static constructor registers the scenes once for the class, before any test loads one.
    /// </summary>
    static GameTests() => Scenes.Register();

    static void Load(int scene)
    {
        // A game over leaves timeScale at 0, as the game over test checks, which would make every
        // later frame's deltaTime 0. Axes are static too and would carry over between tests.
        Time.timeScale = 1;
        Input.axes.Clear();
        SceneManager.LoadScene(scene);
        // LoadScene only queues the index, and this Step builds the scene at its end, so the new
        // objects exist but none has run Start yet.
        Engine.Step();
    }

    static void Run(float seconds)
    {
        // Seconds are rounded to whole 0.02 s frames: Run(0.1f) is 5 frames and Run(1) is 50,
        // while anything below 0.01 s gives no frame.
        for (int frame = (int)MathF.Round(seconds / Engine.FrameTime); frame > 0; frame--) Engine.Step();
    }

    /// <summary>GameScene with the spawner off, and the life drain too unless asked for.</summary>
    static void Game(bool drain = false)
    {
        Load(1);
        spawner = GameObject.Find("Spawner");
        // Both objects are switched off right after the build, before any Start or Update of
        // theirs has run.
        spawner.SetActive(false);
        GameObject.Find("InfectedCount").SetActive(drain);
    }

    static PlayerController Player(int number) => GameObject.Find("Player" + number).GetComponent<PlayerController>();

    /// <summary>A started creature of the spawner's prefab, standing still.</summary>
    static Hp_System Creature(int prefab, Vector3 at)
    {
        // Speed is zeroed before the Step, so the creature stays where it was placed while its
        // Start and first Update run.
        var creature = Object.Instantiate(spawner.GetComponent<Spawn>().Enemies[prefab], at, Quaternion.identity).GetComponent<Hp_System>();
        creature.Speed = 0;
        Engine.Step();
        return creature;
    }

    static Hp_System Turned(int player)
    {
        var creature = Creature(0, new Vector3(12, 0.5f, 0));
        // One infecting shot from the given player, then Hp seconds plus a tenth, long enough for
        // infectedComplete, as the infection test checks.
        creature.InfectedHp(1, player, true);
        Run(creature.Hp + 0.1f);
        return creature;
    }

    [Fact]
    public void MenuButtonsPlayQuitReplayAndReturn()
    {
        Load(0);
        Application.quitRequested = false;
        // A key pressed before a Step is down during that Step only, so each press is checked
        // right after one frame.
        Input.PressKey(KeyCode.Escape);
        Engine.Step();
        Assert.True(Application.quitRequested);
        // Button0 in the menu queues GameScene, which is built at the end of this same Step.
        Input.PressKey(KeyCode.Joystick1Button0);
        Engine.Step();
        Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
        Engine.Step();
        var first = GameObject.Find("Player1");
        // The same press during play must not reload the scene: Player1 is still the same
        // instance.
        Input.PressKey(KeyCode.Joystick1Button0);
        Run(0.1f);
        Assert.Same(first, GameObject.Find("Player1"));
        // Life 0 ends the round. After one frame, Button0 replays (a new Player1 instance), and
        // later Button1 goes back to the menu.
        Player(1).Life = 0;
        Engine.Step();
        Input.PressKey(KeyCode.Joystick1Button0);
        Run(0.1f);
        Assert.NotSame(first, GameObject.Find("Player1"));
        Player(1).Life = 0;
        Engine.Step();
        Input.PressKey(KeyCode.Joystick1Button1);
        Engine.Step();
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AxesMoveAndAimTheirOwnPlayer()
    {
        Game();
        Transform player1 = GameObject.Find("Player1").transform, player2 = GameObject.Find("Player2").transform;
        Vector3 from1 = player1.position, from2 = player2.position;
        // Horizontal1 held at 1 for 50 frames moves Player1 8 units on x at speed 8; its height
        // stays 1 and Player2 does not move.
        Input.axes["Horizontal1"] = 1;
        Input.axes["RotateVertical1"] = -1;
        Run(1);
        Assert.Equal(from1.x + 8, player1.position.x, 1);
        Assert.Equal(1, player1.position.y, 2);
        Assert.Equal((from2.x, from2.z), (player2.position.x, player2.position.z));
        // RotateVertical1 at -1 turns Player1 to face -z, and the facing holds after the axis is
        // released.
        Assert.Equal(new Vector3(0, 0, -1), player1.forward);
        Input.axes.Clear();
        Run(0.2f);
        Assert.Equal(new Vector3(0, 0, -1), player1.forward);
    }

    [Fact]
    public void TriggersFireOneShotEachThirdOfASecond()
    {
        Game();
        // With these trigger values, one second gives three bullets per player, one each third of
        // a second: Player1's are tagged InfBullet and Player2's KillBullet, each bullet carrying
        // its player's number.
        Input.axes["LeftTrigger1"] = -1;
        Input.axes["LeftTrigger2"] = 1;
        Run(1);
        var infecting = GameObject.FindGameObjectsWithTag("InfBullet");
        var killing = GameObject.FindGameObjectsWithTag("KillBullet");
        Assert.Equal(3, infecting.Length);
        Assert.Equal(3, killing.Length);
        Assert.All(infecting, b => Assert.Equal(1, b.GetComponent<Bullet>().PlayerNumber));
        Assert.All(killing, b => Assert.Equal(2, b.GetComponent<Bullet>().PlayerNumber));
        // Firing costs no life: the label and the bar still show 10.
        Assert.Equal("Player1: 10", Player(1).Life_UI.text);
        Assert.Equal(10, Player(1).LifeBar.value);
    }

    [Fact]
    public void BulletFliesExpiresAndHandsItsShotToACreature()
    {
        Game();
        Input.axes["LeftTrigger1"] = -1;
        // 20 frames leave exactly one InfBullet in flight.
        Run(0.4f);
        Input.axes.Clear();
        var bullet = GameObject.FindGameObjectsWithTag("InfBullet").Single().transform;
        var from = bullet.position;
        Engine.Step();
        // At BulletSpeed 20, one frame of 0.02 s moves the bullet 0.4 along its forward.
        Assert.Equal(from + bullet.forward * 0.4f, bullet.position);
        // After BulletLife's 2 seconds the bullet is gone.
        Run(2);
        Assert.Empty(GameObject.FindGameObjectsWithTag("InfBullet"));
        // The creature is placed at x 3 on Player1's line (z 9, facing +x), so within 10 frames a
        // shot reaches it: it turns Red and the bullet is used up.
        var creature = Creature(0, new Vector3(3, 0.5f, 9));
        Input.axes["LeftTrigger1"] = -1;
        Run(0.2f);
        Assert.Equal("Red", creature.tag);
        Assert.Empty(GameObject.FindGameObjectsWithTag("InfBullet"));
    }

    [Fact]
    public void InfectingShotsTurnACreatureThatThenChasesTheRival()
    {
        Game();
        var creature = Creature(0, new Vector3(12, 0.5f, 0));
        // True marks an infecting shot. One from Player1 makes the creature Red with the text 05,
        // and one from Player2 sets it back to Neutral.
        creature.InfectedHp(1, 1, true);
        Engine.Step();
        Assert.Equal("Red", creature.tag);
        Assert.Equal("05", creature.PorcentInfection.text);
        creature.InfectedHp(1, 2, true);
        Assert.Equal("Neutral", creature.tag);
        creature.InfectedHp(1, 1, true);
        // After the countdown, the creature is given speed again and must close on Player2 by more
        // than one unit in half a second.
        Run(creature.Hp + 0.1f);
        Assert.True(creature.infectedComplete);
        creature.Speed = 3;
        var rival = GameObject.Find("Player2").transform.position;
        float before = Vector3.Distance(creature.transform.position, rival);
        Run(0.5f);
        Assert.True(Vector3.Distance(creature.transform.position, rival) < before - 1);
    }

    [Fact]
    public void TurnedCreatureHurtsOnlyTheRivalOnceEachAttackSpeed()
    {
        Game();
        var creature = Turned(1);
        // Standing on its own player for 1.5 s costs that player nothing. On Player2 it hits at
        // once, then not again by 0.9 s, but once more by about 1.1 s, matching AttackSpeed 1.
        creature.transform.position = GameObject.Find("Player1").transform.position;
        Run(1.5f);
        Assert.Equal(10, Player(1).Life);
        creature.transform.position = GameObject.Find("Player2").transform.position;
        Engine.Step();
        Assert.Equal(9, Player(2).Life);
        Run(0.9f);
        Assert.Equal(9, Player(2).Life);
        Run(0.2f);
        Assert.Equal(8, Player(2).Life);
    }

    [Fact]
    public void OnlyTheRivalsKillShotsHurtATurnedCreature()
    {
        Game();
        var creature = Turned(1);
        // The owner's kill shot and the rival's infecting shot leave HpInfected at 3, the Enemy
        // prefab's value. Three kill shots from Player2 remove the creature at the end of the next
        // frame.
        creature.InfectedHp(1, 1, false);
        creature.InfectedHp(1, 2, true);
        Assert.Equal(3, creature.HpInfected);
        for (int shot = 0; shot < 3; shot++) creature.InfectedHp(1, 2, false);
        Engine.Step();
        Assert.Empty(Object.FindObjectsOfType<Hp_System>());
    }

    [Fact]
    public void SlimeGrowsAndSplitsWhenKilledFullGrown()
    {
        Game();
        var slime = Creature(2, new Vector3(12, 0.5f, 0));
        // After its first frame the slime stands at half scale.
        Assert.Equal(0.5f, slime.transform.localScale.x, 2);
        slime.InfectedHp(1, 1, true);
        // 13 seconds after infection it has grown to a scale of at least 1.
        Run(13);
        Assert.True(slime.transform.localScale.x >= 1);
        // The point positions are read before the kill, because the copies are expected to appear
        // exactly there.
        var points = slime.GetComponent<Slime>().PointsSpans.Select(p => p.transform.position).ToList();
        while (slime.HpInfected > 0) slime.InfectedHp(1, 2, false);
        Engine.Step();
        // Killed at full size, the slime leaves one copy per point, each Red with scale 0.5 and
        // HpInfected 5.
        var copies = Object.FindObjectsOfType<Hp_System>();
        Assert.Equal(points, copies.Select(c => c.transform.position));
        Assert.All(copies, c => Assert.Equal(("Red", 0.5f, 5f), (c.tag, MathF.Round(c.transform.localScale.x, 2), c.HpInfected)));
    }

    [Fact]
    public void SpawnerPlacesNeutralNumberAndMoreLater()
    {
        Load(1);
        // Without Game the spawner stays on. One more frame runs the scripts, after which the
        // Neutral count equals NeutralNumber (10 in GameScene); 5.1 s later there are more.
        Engine.Step();
        int start = Object.FindObjectsOfType<Spawn>().Single().NeutralNumber;
        Assert.Equal(start, GameObject.FindGameObjectsWithTag("Neutral").Length);
        Run(5.1f);
        Assert.True(GameObject.FindGameObjectsWithTag("Neutral").Length > start);
    }

    [Fact]
    public void HudCountsCreaturesAndDrainsAPlayerWhoOwnsNoneEveryThreeSeconds()
    {
        Game(drain: true);
        var creature = Creature(0, new Vector3(12, 0.5f, 0));
        creature.InfectedHp(1, 1, true);
        // Player2 owns no creature: after 2.9 s both players still have 10, and by 3.1 s Player2
        // has dropped to 9 while Player1, who owns the turned creature, is spared.
        Run(2.9f);
        var count = Object.FindObjectsOfType<InfectedCount>().Single();
        Assert.Equal(("P1 infected: 1", "P2 infected: 0"), (count.P1.text, count.P2.text));
        Assert.Equal((10, 10), (Player(1).Life, Player(2).Life));
        Run(0.2f);
        Assert.Equal((10, 9), (Player(1).Life, Player(2).Life));
        // The timer kept running while player 1 owned a creature, so losing it drains at once.
        creature.InfectedHp(1, 2, true);
        Engine.Step();
        Assert.Equal(9, Player(1).Life);
    }

    [Fact]
    public void GameOverShowsTheWinnerStopsTimeAndReplaysOrLeaves()
    {
        Game();
        // One frame first, so the scripts have started before Player2's life is set to 0.
        Engine.Step();
        Player(2).Life = 0;
        Engine.Step();
        var game = Object.FindObjectsOfType<GameController>().Single();
        // Player1 wins, time stops, and both players are switched off behind the panel.
        Assert.Equal("¡Player 1 Wins!", game.FinalText.text);
        Assert.Equal(0, Time.timeScale);
        Assert.True(game.GameOverPanel.activeSelf);
        Assert.False(game.Player1.activeSelf || game.Player2.activeSelf);
        game.ReplayGame();
        // Two frames: the replay's reload happens at the end of the first, after which timeScale
        // is 1 again and a Player1 exists.
        Run(0.04f);
        Assert.Equal(1, Time.timeScale);
        Assert.NotNull(GameObject.Find("Player1"));
        Object.FindObjectsOfType<GameController>().Single().MainMenu();
        Engine.Step();
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void CameraZoomsOnClosePlayersAndWidensWhenApart()
    {
        Game();
        var camera = Camera.main;
        var player2 = GameObject.Find("Player2").transform;
        // With the players 21.5 apart on x, one frame sets fieldOfView to 30. In half a second the
        // camera must cover more than half the way to x 10.75 (the midpoint), its own height and z
        // -1.
        player2.position = new Vector3(21.5f, 1, 9);
        Engine.Step();
        Assert.Equal(30, camera.fieldOfView, 1);
        var from = camera.transform.position;
        var target = new Vector3(10.75f, from.y, -1);
        Run(0.5f);
        Assert.True(Vector3.Distance(camera.transform.position, target) < Vector3.Distance(from, target) / 2);
        // At 60 apart the view widens to 60, and the camera comes back within 0.5 of its start
        // position from Scenes.
        player2.position = new Vector3(60, 1, 9);
        Run(2);
        Assert.Equal(60, camera.fieldOfView);
        Assert.True(Vector3.Distance(camera.transform.position, new Vector3(12.82f, 25.2f, -8.6f)) < 0.5f);
    }

    [Fact]
    public void InfectionTextFacesTheCamera()
    {
        Game();
        var label = Creature(0, new Vector3(12, 0.5f, 0)).PorcentInfection.transform;
        Engine.Step();
        // The label's forward must match the unit vector toward the camera to within 1e-3.
        var toCamera = Camera.main.transform.position - label.position;
        Assert.True(Vector3.Distance(toCamera * (1 / toCamera.magnitude), label.forward) < 1e-3f);
    }

    [Fact]
    public void MenuDecorationDriftsToANewPointWithinReachEveryFewSeconds()
    {
        Load(0);
        var mover = GameObject.Find("Background").GetComponent<RanDomMovement>();
        // Speed is raised to 1000 so a drift to a new point can finish quickly. The test counts
        // the frames in which the object moved and expects 2 to 10 of them over 500 frames (10 s),
        // each no longer than 10√3, about 17.3.
        mover.Speed = 1000;
        var hops = new List<float>();
        for (int frame = 0; frame < 500; frame++)
        {
            var from = mover.transform.position;
            Engine.Step();
            if (mover.transform.position != from) hops.Add(Vector3.Distance(from, mover.transform.position));
        }
        Assert.InRange(hops.Count, 2, 10);
        Assert.All(hops, hop => Assert.InRange(hop, 0, 10 * MathF.Sqrt(3)));
    }

    [Fact]
    public void OwnersShotsSpeedTheCountdownAndRivalsTakeItBack()
    {
        Game();
        var creature = Creature(0, new Vector3(12, 0.5f, 0));
        // The owner's kill shot on a Neutral creature raises InfectionCount to 1 without turning
        // it. Two infecting shots then make the count 3 and the creature Red, and Player2's kill
        // shot changes nothing.
        creature.InfectedHp(1, 1, false);
        Assert.Equal(("Neutral", 1), (creature.tag, creature.InfectionCount));
        creature.InfectedHp(1, 1, true);
        creature.InfectedHp(1, 1, true);
        creature.InfectedHp(1, 2, false);
        Assert.Equal(("Red", 3), (creature.tag, creature.InfectionCount));
        float hp = creature.Hp;
        Run(1);
        // With a count of 3, Hp falls by about 3 in one second.
        Assert.Equal(hp - 3, creature.Hp, 1);
        // Three infecting shots from the rival bring the creature back to Neutral, with Hp reset
        // to HpInfected and the text cleared.
        for (int shot = 0; shot < 3; shot++) creature.InfectedHp(1, 2, true);
        Assert.Equal(("Neutral", creature.HpInfected, ""), (creature.tag, creature.Hp, creature.PorcentInfection.text));
    }

    [Fact]
    public void PlayerTwosCreatureIsBlueChasesPlayerOneAndFallsToItsKillShots()
    {
        Game();
        var creature = Creature(0, new Vector3(12, 0.5f, 0));
        // Two shots from Player2 and one from Player1 leave a count of 1, the Blue tag and a blue
        // label.
        creature.InfectedHp(1, 2, true);
        creature.InfectedHp(1, 2, true);
        creature.InfectedHp(1, 1, true);
        Assert.Equal(("Blue", 1, Color.blue), (creature.tag, creature.InfectionCount, creature.PorcentInfection.color));
        Run(creature.Hp + 0.1f);
        // Once turned, the creature standing on Player1 hurts Player1 (down to 9) and spares
        // Player2. Player2's kill shot is ignored (HpInfected stays 3), and three kill shots from
        // Player1 remove it.
        creature.transform.position = GameObject.Find("Player1").transform.position;
        Engine.Step();
        Assert.Equal((9, 10), (Player(1).Life, Player(2).Life));
        creature.InfectedHp(1, 2, false);
        Assert.Equal(3, creature.HpInfected);
        for (int shot = 0; shot < 3; shot++) creature.InfectedHp(1, 1, false);
        Engine.Step();
        Assert.Empty(Object.FindObjectsOfType<Hp_System>());
    }
}
