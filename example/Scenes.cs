/*
 * Register gives Engine the two builder methods in build-index order. A later scene load clears
 * the scene list and runs one of them, and each GameObject constructor puts its object straight
 * into the loaded scene. GameScene first builds the bullet and creature templates and takes them
 * out of the scene with MakePrefab, so they remain only as sources for Instantiate. It then wires
 * the players, spawner, camera and HUD to those templates and to each other through public fields.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the menu (0) and game (1) scenes in code, as the scene files would, and registers them
/// by build index. Art is left out.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The order of the AddScene calls is the build index: MainMenu becomes 0 and GameScene 1, the
    /// numbers that Program and the tests pass to LoadScene.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene("MainMenu", MainMenu);
        Engine.AddScene("GameScene", GameScene);
    }

    /// <summary>
    /// The GameObject constructor already adds the object to the loaded scene. Position is in world
    /// space and is set before parenting, and SetParent keeps it, so a child given (0, 2, 0) under
    /// a parent at the origin sits 2 above it.
    /// </summary>
    static GameObject Make(string name, Vector3 position, Transform parent = null)
    {
        var obj = new GameObject(name);
        obj.transform.position = position;
        obj.transform.SetParent(parent);
        return obj;
    }

    /// <summary>
    /// Camera.main finds this camera among the active objects by its MainCamera tag.
    /// </summary>
    static GameObject MainCamera(Vector3 position)
    {
        var camera = Make("Main Camera", position);
        camera.tag = "MainCamera";
        camera.transform.rotation = Quaternion.Euler(61.83f, 0, 0);
        camera.AddComponent<Camera>();
        return camera;
    }

    static void MainMenu()
    {
        MainCamera(new Vector3(0, 10, -10));
        Make("MenuManager", Vector3.zero).AddComponent<MenuManager>();
        Make("Background", Vector3.zero).AddComponent<RanDomMovement>().Speed = 2;
    }

    static void GameScene()
    {
        var hud = Make("Canvas", Vector3.zero).transform;
        // Each label is its own object under the given parent, and its text starts empty, so
        // Program prints it only once a script fills it.
        Text Label(string name, Transform parent) => Make(name, Vector3.zero, parent).AddComponent<Text>();

        var bullet = Make("Bullet", Vector3.zero);
        bullet.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        var shot = bullet.AddComponent<Bullet>();
        shot.BulletSpeed = 20;
        shot.BulletLife = 2;
        shot.BulletDamage = 1;
        bullet.AddComponent<Renderer>();
        bullet.AddComponent<Collider>();
        // MakePrefab takes the bullet out of the scene before any player refers to it, so it never
        // gets Update or trigger messages itself; the players' Bullet field keeps it as the source
        // for copies.
        Engine.MakePrefab(bullet);

        GameObject Player(string name, float x, float facing)
        {
            var player = Make(name, new Vector3(x, 1, 9));
            // The tag equals the name, so each player can be found both by GameObject.Find and by
            // its tag, Player1 or Player2.
            player.tag = name;
            player.transform.rotation = Quaternion.Euler(0, facing, 0);
            player.AddComponent<CharacterController>();
            player.AddComponent<PlayerMovement>().speed = 8;
            var controller = player.AddComponent<PlayerController>();
            controller.Bullet = bullet;
            controller.Life = 10;
            // The life label and bar are children of the canvas, not of the player, so they stay
            // put when the player's position changes.
            controller.Life_UI = Label(name + " Life", hud);
            controller.LifeBar = Make(name + " Bar", Vector3.zero, hud).AddComponent<Slider>();
            return player;
        }
        // Player1 stands at x 0 facing +x (Euler y 90 turns forward (0, 0, 1) into (1, 0, 0)), and
        // Player2 stands at x 25 facing -x, both at z 9, so they face each other.
        var player1 = Player("Player1", 0, 90);
        var player2 = Player("Player2", 25, -90);

        GameObject Creature(string name, float hp, float hpInfected, int damage, float speed)
        {
            var creature = Make(name, Vector3.zero);
            creature.tag = "Neutral";
            var body = Make("Body", Vector3.zero, creature.transform);
            body.AddComponent<Renderer>();
            var label = Make("Infection", new Vector3(0, 2, 0), creature.transform);
            label.AddComponent<LookToCamera>();
            var hpSystem = creature.AddComponent<Hp_System>();
            hpSystem.Hp = hp;
            hpSystem.HpInfected = hpInfected;
            hpSystem.Damage = damage;
            hpSystem.Speed = speed;
            hpSystem.AttackSpeed = 1;
            // All three Enemy fields point at the one Body child.
            hpSystem.Enemy1 = hpSystem.Enemy2 = hpSystem.Enemy3 = body;
            hpSystem.PorcentInfection = label.AddComponent<Text>();
            creature.AddComponent<Rigidbody>();
            creature.AddComponent<Collider>();
            return creature;
        }
        // The arguments are hp, hpInfected, damage and speed: Enemy gets 5, 3, 1, 3 and Enemy 1
        // gets 7, 5, 2, 2.
        var enemy = Creature("Enemy", 5, 3, 1, 3);
        var enemy1 = Creature("Enemy 1", 7, 5, 2, 2);
        var slime = Creature("Enemy 2", 5, 2, 1, 2);
        slime.GetComponent<Hp_System>().IsSlime = true;
        // The slime is still at the origin, so the two points sit 1.5 to either side of it on x;
        // as children they are copied with each instance and follow its position.
        slime.AddComponent<Slime>().PointsSpans = new List<GameObject>
        {
            Make("Point", new Vector3(-1.5f, 0, 0), slime.transform),
            Make("Point", new Vector3(1.5f, 0, 0), slime.transform),
        };
        // MakePrefab removes each creature together with its children, so from here on the three
        // templates exist only as Instantiate sources.
        foreach (var prefab in new[] { enemy, enemy1, slime }) Engine.MakePrefab(prefab);

        var spawn = Make("Spawner", Vector3.zero).AddComponent<Spawn>();
        spawn.NeutralNumber = 10;
        // Index order matters: the tests instantiate Enemies[0] as a plain creature and Enemies[2]
        // as the slime.
        spawn.Enemies = new[] { enemy, enemy1, slime };

        // The camera test expects the camera to settle back at this start position once the
        // players are far apart.
        var zoom = MainCamera(new Vector3(12.82f, 25.2f, -8.6f)).AddComponent<CameraZoom>();
        zoom.Player1 = player1;
        zoom.Player2 = player2;

        var count = Make("InfectedCount", Vector3.zero, hud).AddComponent<InfectedCount>();
        count.P1 = Label("P1 Infected", hud);
        count.P2 = Label("P2 Infected", hud);

        var panel = Make("GameOverPanel", Vector3.zero, hud);
        panel.AddComponent<Image>();
        var game = Make("GameController", Vector3.zero).AddComponent<GameController>();
        game.GameOverPanel = panel;
        game.FinalText = Label("FinalText", panel.transform);
        // The panel is hidden only after FinalText is made under it, so that label stays out of
        // FindObjectsOfType, and so out of Program's printout, until the panel shows again.
        panel.SetActive(false);
        game.Player1 = player1;
        game.Player2 = player2;
        // The GameController gets the same Text and Slider objects that the PlayerControllers
        // hold.
        game.Life_UI1 = player1.GetComponent<PlayerController>().Life_UI;
        game.Life_UI2 = player2.GetComponent<PlayerController>().Life_UI;
        game.Bar1 = player1.GetComponent<PlayerController>().LifeBar;
        game.Bar2 = player2.GetComponent<PlayerController>().LifeBar;
        // Unlike the menu scene's MenuManager, this second one is given the game over panel.
        Make("MenuManager", Vector3.zero).AddComponent<MenuManager>().GameOverPanel = panel;
    }
}
