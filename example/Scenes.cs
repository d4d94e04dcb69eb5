// The start's part of the host: it builds the scenes of the build settings (0 Menu, 1 Game) out of
// the real scripts, as the editor's scene and prefab files would, and plays a line of input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public static class Scenes
{
    // The buttons and slider of the current scene, wired as its UI wires them.
    public static Dictionary<string, Action<float>> Buttons = new();

    public static void Register() => Engine.Scenes = new Action[] { Menu, Game };

    // "KEYS FRAMES" holds the keys (joined by +, or - for none) for that many frames, then lets go;
    // "click NAME [VALUE]" presses a button or sets a slider, and one frame passes.
    public static void Do(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words[0] == "click")
        {
            Buttons[words[1]](words.Length > 2 ? float.Parse(words[2], CultureInfo.InvariantCulture) : 0);
            Engine.Frame();
            return;
        }
        Engine.Held.Clear();
        foreach (var key in words[0].Split('+').Where(k => k != "-")) Engine.Held.Add(Enum.Parse<KeyCode>(key));
        for (int i = int.Parse(words[1]); i > 0; i--) Engine.Frame();
        Engine.Held.Clear();
    }

    // The components of a kind on the objects that are active in the scene.
    public static IEnumerable<T> Shown<T>() where T : class =>
        Engine.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).Where(c => c != null);

    static void Menu()
    {
        var menu = Make("MenuManager").AddComponent<MenuManager>();
        menu.audioMixer = new AudioMixer { name = "Master" };
        Buttons = new() { ["Play"] = _ => menu.PlayGame(), ["Quit"] = _ => menu.QuitGame(), ["Volume"] = v => menu.SetVolume(v) };
    }

    static void Game()
    {
        var prefabs = Make("Prefabs");
        prefabs.SetActive(false);
        var floatingText = Make("FloatingText", prefabs.transform);
        floatingText.AddComponent<FloatingText>().DestroyTime = 1;
        floatingText.AddComponent<TextMeshPro>();
        var arrow = Make("Arrow", prefabs.transform);
        arrow.AddComponent<Rigidbody2D>();
        Circle(arrow, 0.15f);
        arrow.AddComponent<Arrow>();
        var coin = Make("Coin", prefabs.transform, tag: "Coin");
        Circle(coin, 0.5f, true);
        coin.AddComponent<Coin>();
        var enemy = Enemy<EnemyController>("Enemy", prefabs.transform, floatingText);
        var boss = Enemy<Boss>("Boss", prefabs.transform, floatingText);

        var player = Make("Player", tag: "Player");
        player.AddComponent<Rigidbody2D>();
        Circle(player, 0.4f);
        player.AddComponent<Animator>();
        var controller = player.AddComponent<PlayerController>();
        controller.firepoint = Make("Firepoint", player.transform).transform;
        controller.arrows = Make("Arrows", controller.firepoint, 0, 0.8f).transform;
        controller.arrowPref = arrow;

        var spawn1 = Spawner("Spawn1", 0, enemy, (9, 0), (-9, 6), (12, -4));
        var spawn2 = Spawner("Spawn2", 40, enemy, (6, 0), (0, 6), (-6, -3));
        spawn2.SetActive(false);
        var manager = Make("GameManager").AddComponent<GameManager>();
        Inspect(manager, "player", player.transform);
        manager.playerHealth = manager.maxHealth = 3;
        manager.eneymySpawnlv1 = spawn1;
        manager.eneymySpawnlv2 = spawn2;

        var audio = Make("AudioManager").AddComponent<AudioManager>();
        audio.musicSource = audio.gameObject.AddComponent<AudioSource>();
        audio.sfxSource = audio.gameObject.AddComponent<AudioSource>();
        audio.musicSounds = new[] { Clip("BackGround", 60) };
        audio.sfxSounds = new[] { Clip("Impact", 0.3f), Clip("PickupCoin", 0.5f), Clip("Walk", 0.4f, true) };

        var pool = Make("ObjectPool").AddComponent<ObjectPool>();
        PoolInfo Pool(GameObject prefab, ObjType type, int amount) =>
            new() { objPref = prefab, type = type, amount = amount, container = Make(type + "s", pool.transform) };
        Inspect(pool, "ListOfPool", new List<PoolInfo> { Pool(arrow, ObjType.Arrow, 10), Pool(coin, ObjType.Coin, 20) });

        var eye = Make("Main Camera", tag: "MainCamera");
        eye.transform.localPosition = new Vector3(0, 0, -10);
        eye.AddComponent<Camera>();
        var follow = eye.AddComponent<CameraFollow>();
        follow.minPos = new Vector2(-4, -6);
        follow.maxPos = new Vector2(84, 6);

        var level2 = Make("Level2Area", null, 40);
        var bossArea = Make("BossArea", null, 80);
        UnityEngine.Object.Instantiate(boss, new Vector3(86, 0), Quaternion.identity, null);
        Circle(Make("Wall", null, 0, 5), 1);

        var canvas = Make("Canvas");
        var ui = canvas.AddComponent<UIManager>();
        ui.Cointext = Tmp("Coins", canvas);
        ui.gemText = Tmp("Gems", canvas);
        ui.GameOverUi = Panel("GameOver", canvas);
        ui.LoadingScreen = Panel("Loading", canvas);
        ui.loadingScreen = ui.LoadingScreen.AddComponent<Animator>();
        ui.winPanel = Panel("Win", canvas);
        ui.Lv = new[] { level2.transform, bossArea.transform };
        ui.Level = new[] { 0, 1 };

        var missions = Make("Missions", canvas.transform);
        var quest = missions.AddComponent<Quest>();
        quest.mission1 = Tmp("Mission1", missions);
        quest.mission2 = Tmp("Mission2", missions, "Reach the rock");
        quest.mission3 = Tmp("Mission3", missions, "Defeat the boss");
        quest.unCompleteMiss = new Color(1, 1, 1);
        quest.complteMiss = new Color(0, 1, 0);
        quest.killMiss = 6;

        var shop = ui.shopManager = Make("Shop", canvas.transform).AddComponent<ShopManager>();
        shop.healthText = Tmp("Health", shop.gameObject);
        shop.damageText = Tmp("Damage", shop.gameObject);
        shop.heartText = Tmp("Hearts", shop.gameObject);
        shop.healthCost = Label("HealthCost", shop.gameObject);
        shop.damageCostText = Label("DamageCost", shop.gameObject);
        shop.heartCostText = Label("HeartCost", shop.gameObject);
        shop.Cost = new[] { 10, 20, 30 };

        var health = Make("Hearts", canvas.transform).AddComponent<Health>();
        ui.Health = health.gameObject;
        health.fullHeart = new Sprite { name = "FullHeart" };
        health.emtyHearts = new Sprite { name = "EmptyHeart" };
        health.hearts = Enumerable.Range(1, 11).Select(i => Make("Heart" + i, health.transform).AddComponent<Image>()).ToArray();

        var rock = Make("Rock", null, 0, -5);
        Circle(rock, 1, true);
        var message = Panel("RockMessage", canvas);
        message.AddComponent<TextMeshProUGUI>().text = "Press E to go on";
        rock.AddComponent<RockTrigger>().showMessage = message;

        Buttons = new()
        {
            ["Shop"] = _ => shop.SetActiveSelf(),
            ["BuyHealth"] = _ => shop.OnBuyHealth(50),
            ["BuyHeart"] = _ => shop.OnBuyHearts(100),
            ["BuyDamage"] = _ => shop.OnBuyDamage(),
            ["MainMenu"] = _ => ui.BackToMainMenu(),
            ["Restart"] = _ => ui.Restart(),
            ["Quit"] = _ => ui.Quit(),
        };
    }

    // An enemy with its damage numbers, its loot, and a health bar that Dead() ends through the animator.
    static GameObject Enemy<T>(string name, Transform parent, GameObject floatingText) where T : EnemyController
    {
        var g = Make(name, parent, tag: "Enemy");
        g.AddComponent<Rigidbody2D>();
        Circle(g, 0.4f);
        g.AddComponent<Animator>().events = new[] { "Dead" };
        g.AddComponent<Drop>();
        var bar = Make("HealthBar", g.transform).AddComponent<EnemyHealth>();
        bar.slider = Make("Slider", bar.transform).AddComponent<Slider>();
        bar.slider.maxValue = 20;
        bar.slider.fillRect = Make("Fill", bar.slider.transform).AddComponent<Image>().transform;
        bar.Low = new Color(1, 0, 0);
        bar.High = new Color(0, 1, 0);
        bar.Offset = new Vector3(0, 1);
        var enemy = g.AddComponent<T>();
        enemy.speed = 1.5f;
        enemy.floatingTextPref = floatingText;
        enemy.enemyHealth = bar;
        return g;
    }

    static GameObject Spawner(string name, float x, GameObject enemy, params (float x, float y)[] points)
    {
        var g = Make(name, null, x);
        var spawn = g.AddComponent<EnemySpawn>();
        spawn.enemyPref = enemy;
        spawn.enemySpawnPos = points.Select((p, i) => Make("Point" + i, g.transform, p.x, p.y).transform).ToList();
        return g;
    }

    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y);
        return g;
    }

    static GameObject Panel(string name, GameObject canvas)
    {
        var g = Make(name, canvas.transform);
        g.SetActive(false);
        return g;
    }

    static void Circle(GameObject g, float radius, bool isTrigger = false)
    {
        var c = g.AddComponent<Collider2D>();
        c.radius = radius;
        c.isTrigger = isTrigger;
    }

    static TextMeshProUGUI Tmp(string name, GameObject parent, string text = "")
    {
        var t = Make(name, parent.transform).AddComponent<TextMeshProUGUI>();
        t.text = text;
        return t;
    }

    static Text Label(string name, GameObject parent) => Make(name, parent.transform).AddComponent<Text>();

    static Sound Clip(string name, float length, bool hasCooldown = false) =>
        new() { name = name, clip = new AudioClip { name = name, length = length }, hasCooldown = hasCooldown };

    // What the inspector sets in a private serialized field.
    static void Inspect(object component, string field, object value) =>
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
}
