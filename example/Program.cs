// The start: it does the host's part, reading input lines, stepping frames and printing after each
// line what the screen shows, read from the objects themselves.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
bool quit = false;
Application.quitting += () => quit = true;
Scenes.Register();
SceneManager.LoadScene(0);
Engine.Frame();
for (string line; !quit && (line = Console.ReadLine()) != null;)
{
    line = line.Split('#')[0].Trim();
    if (line == "") continue;
    if (AudioManager.instance != null) AudioManager.instance.sfxSource.played.Clear();
    Scenes.Do(line);
    Console.WriteLine($"{line,-14} | {Screen()}");
}

static string Screen()
{
    if (SceneManager.GetActiveScene().buildIndex == 0)
        return $"Menu | volume {(Find<MenuManager>().audioMixer.GetFloat("volume", out var volume) ? volume : 0)}";
    var ui = Find<UIManager>();
    var quest = Find<Quest>();
    var health = ui.Health.GetComponent<Health>();
    var hearts = health.hearts.Where(h => h.enabled && ui.Health.activeInHierarchy).ToList();
    var parts = new List<string>
    {
        "Game",
        $"player {GameManager.instance.Player.position}",
        $"camera {Camera.main.transform.position}",
        $"hearts {hearts.Count(h => h.sprite == health.fullHeart)}/{hearts.Count}",
        $"coins {ui.Cointext.text} gems {ui.gemText.text}",
        string.Join(", ", new[] { quest.mission1, quest.mission2, quest.mission3 }.Select(m => (m.color == quest.complteMiss ? "[x] " : "[ ] ") + m.text)),
    };
    var shop = ui.shopManager;
    if (shop.gameObject.activeInHierarchy)
        parts.Add($"shop: health {shop.healthText.text} damage {shop.damageText.text} max hearts {shop.heartText.text}, prices {shop.healthCost.text}/{shop.damageCostText.text}/{shop.heartCostText.text}");
    if (ui.LoadingScreen.activeInHierarchy) parts.Add("loading");
    if (ui.GameOverUi.activeInHierarchy) parts.Add("game over");
    if (ui.winPanel.activeInHierarchy) parts.Add("win");
    var message = Find<RockTrigger>().showMessage;
    if (message.activeInHierarchy) parts.Add(message.GetComponent<TextMeshProUGUI>().text);
    parts.Add("enemies: " + string.Join(", ", Scenes.Shown<EnemyController>().Select(e => $"{e.gameObject.name} {e.transform.position}"
        + (e.enemyHealth.slider.gameObject.activeInHierarchy ? $" bar {e.enemyHealth.slider.value}/{e.enemyHealth.slider.maxValue}" : ""))));
    parts.Add("damage: " + string.Join(" ", Scenes.Shown<FloatingText>().Select(f => f.GetComponent<TextMeshPro>().text)));
    parts.Add($"coins in play {Scenes.Shown<Coin>().Count()}");
    parts.Add($"time x{Time.timeScale}");
    var sound = AudioManager.instance;
    parts.Add("heard: " + string.Join(" ", sound.sfxSource.played.Select(c => c.name)));
    parts.Add("music: " + (sound.musicSource.isPlaying ? sound.musicSource.clip.name : "-"));
    return string.Join(" | ", parts);
}

static T Find<T>() where T : class => Scenes.Shown<T>().FirstOrDefault();
