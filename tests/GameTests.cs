/*
 * Plays scenes 0 and 1 through Play's Load and Do, then checks what the game left behind: pool
 * counts, clips the AudioSource stub recorded, UI text and colours, positions, and Time.timeScale.
 * The tests share static singletons such as GameManager.instance and ObjectPool.instance, and the
 * assembly runs them one after another, so each test starts by loading its scene again.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One test for each thing the game does, played in the scenes that example/ builds.
public class GameTests : Play
{
    /// <summary>
    /// Heard counts the clips sfxSource has played under one name, using the played list kept by
    /// the AudioSource stub. EnemyAt throws unless exactly one shown enemy sits under the named
    /// spawn point.
    /// </summary>
    static Transform Player => GameManager.instance.Player;
    static int Heard(string clip) => AudioManager.instance.sfxSource.played.Count(c => c.name == clip);
    static EnemyController EnemyAt(string point) => Scenes.Shown<EnemyController>().Single(e => e.transform.parent?.name == point);

    [Fact]
    public void MenuSetsTheVolumeQuitsAndPlays()
    {
        Load(0);
        bool quit = false;
        Application.quitting += () => quit = true;
        // The mixer must hold exactly -20 under "volume", and Quit must raise
        // Application.quitting.
        Do("click Volume -20", "click Quit");
        Find<MenuManager>().audioMixer.GetFloat("volume", out var volume);
        Assert.Equal(-20, volume);
        Assert.True(quit);
        Do("click Play");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void WalkingMovesThePlayerAndReplaysWalkOnlyAfterItsLength()
    {
        Load(1);
        Do("- 25", "D 20");
        Assert.True(Player.position.x > 1.5f);
        // After 20 frames of walking the Walk clip has started once; five more frames start it
        // again, so a replay waits for the clip's length.
        Assert.Equal(1, Heard("Walk"));
        Do("D 5");
        Assert.Equal(2, Heard("Walk"));
    }

    [Fact]
    public void SpaceFiresAPooledArrowTheWayThePlayerFacedOncePerSecond()
    {
        Load(1);
        var pool = ObjectPool.instance.GetPoolByType(ObjType.Arrow).pool;
        Do("- 50", "A 1", "Space 1");
        // The pool starts with ten arrows, so one shot leaves nine; the arrow fired after facing
        // left moves faster than 19 units leftward.
        Assert.Equal(9, pool.Count);
        Assert.True(Find<Arrow>().GetComponent<Rigidbody2D>().velocity.x < -19);
        Do("- 10", "Space 1");
        // A second press ten frames later adds no arrow, so only the first is shown.
        Assert.Single(Scenes.Shown<Arrow>());
    }

    [Fact]
    public void ArrowsHitEnemiesAndWallsAndComeBackFromAfar()
    {
        Load(1);
        var pool = ObjectPool.instance.GetPoolByType(ObjType.Arrow).pool;
        var enemy = EnemyAt("Point0");
        Assert.False(enemy.enemyHealth.slider.gameObject.activeSelf);
        Do("- 50", "D 1", "Space 1", "- 30");
        // One arrow at damage 5 takes the enemy from 20 to 15, shows its hidden slider and floats
        // the text "5".
        Assert.Equal(15, enemy.enemyHealth.slider.value);
        Assert.True(enemy.enemyHealth.slider.gameObject.activeInHierarchy);
        Assert.Equal("5", Find<FloatingText>().GetComponent<TMPro.TextMeshPro>().text);
        Assert.Equal(1, Heard("Impact"));
        // The arrow that hit is back in the pool, and the next one, fired upward at a wall, also
        // returns within 12 frames.
        Assert.Equal(10, pool.Count);
        Do("- 20", "W 1", "Space 1", "- 12");
        Assert.Equal(10, pool.Count);
        Do("- 40", "S 1", "Space 1", "- 20");
        // An arrow fired downward is still out after 20 frames and back after 10 more.
        Assert.Equal(9, pool.Count);
        Do("- 10");
        Assert.Equal(10, pool.Count);
    }

    [Fact]
    public void EnemiesChaseOnlyWithinTenUnits()
    {
        Load(1);
        Do("- 1");
        var (near, far) = (EnemyAt("Point0"), EnemyAt("Point2"));
        var (nearX, farAt) = (near.transform.position.x, far.transform.position);
        Do("- 20");
        Assert.True(near.transform.position.x < nearX - 0.5f);
        // Only the enemy at Point0 moves toward the player; the one at Point2 keeps its exact
        // position.
        Assert.Equal(farAt, far.transform.position);
    }

    [Fact]
    public void ADeadEnemyLeavesPlayCountsAsAKillAndDropsCoins()
    {
        Load(1);
        var enemy = EnemyAt("Point0");
        Do("- 50", "D 1");
        // Four hits at 5 damage use up the 20 health seen above.
        for (int i = 0; i < 4; i++) Do("Space 1", "- 50");
        Assert.False(enemy.gameObject.activeInHierarchy);
        Assert.Equal("Kill 1/6 Enemy", Find<Quest>().mission1.text);
        var coins = Scenes.Shown<Coin>().ToList();
        Assert.InRange(coins.Count, 1, 4);
        // One to four coins appear, each within 1.07 units of where the enemy died.
        Assert.All(coins, c => Assert.InRange(Vector2.Distance(c.transform.position, enemy.transform.position), 0, 1.07f));
    }

    [Fact]
    public void WalkingOverACoinPicksItUp()
    {
        Load(1);
        var coin = ObjectPool.instance.GetPoolObj(ObjType.Coin);
        coin.transform.position = new Vector3(1.5f, 0);
        coin.SetActive(true);
        Do("D 10");
        Assert.InRange(GameManager.instance.Money, 1, 19);
        Assert.Equal(":" + GameManager.instance.Money, Find<UIManager>().Cointext.text);
        Assert.Equal(1, Heard("PickupCoin"));
        // The picked-up coin must be inactive and back in the Coin pool, and the coin counter
        // reads ":" followed by Money.
        Assert.False(coin.activeSelf);
        Assert.Contains(coin, ObjectPool.instance.GetPoolByType(ObjType.Coin).pool);
    }

    [Fact]
    public void EnemyTouchesCostHeartsAndKnockBackUntilTheGameIsOver()
    {
        Load(1);
        Do("D 60");
        float x = Player.position.x;
        Do("- 25");
        // One enemy touch leaves two hearts and knocks the player more than 1.5 units back; 400
        // more frames of touches end the game.
        Assert.Equal(2, GameManager.instance.playerHealth);
        Assert.True(Player.position.x < x - 1.5f);
        Do("- 400");
        Assert.True(Find<UIManager>().GameOverUi.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void HeartsFollowHealthAndTheMaximum()
    {
        Load(1);
        var (game, health) = (GameManager.instance, Find<Health>());
        (game.playerHealth, game.maxHealth) = (2, 4);
        Do("- 1");
        // With health 2 of 4, the first two of four enabled hearts show fullHeart.
        Assert.Equal(new[] { true, true, false, false }, health.hearts.Take(4).Select(h => h.sprite == health.fullHeart));
        Assert.Equal(4, health.hearts.Count(h => h.enabled));
        game.playerHealth = 9;
        Do("- 1");
        // A health of 9 is cut back to the maximum of 4 within one frame.
        Assert.Equal(4, game.playerHealth);
    }

    [Fact]
    public void TheShopPausesAndSellsHealthHeartsAndDamage()
    {
        Load(1);
        var (game, shop) = (GameManager.instance, Find<UIManager>().shopManager);
        Do("I 1");
        Assert.True(shop.gameObject.activeSelf);
        Assert.Equal(0, Time.timeScale);
        // With no money the first BuyDamage changes nothing and still shows the cost 10.
        Do("click BuyDamage");
        Assert.Equal((5, "10"), (game.arrowDamage, shop.damageCostText.text));
        game.Money = 100;
        Do("click BuyDamage");
        // With 100, one purchase costs 10, raises damage to 6 and shows 20.
        Assert.Equal((6, "20", 90), (game.arrowDamage, shop.damageCostText.text, game.Money));
        Do("click BuyDamage", "click BuyDamage", "click BuyDamage");
        // The next three purchases take 80 from 90 in all, leaving 10, damage 9 and the shown cost
        // 30.
        Assert.Equal((9, "30", 10), (game.arrowDamage, shop.damageCostText.text, game.Money));
        for (int i = 0; i < 11; i++) ObjectPool.instance.GetPoolObj(ObjType.Arrow);
        // Drawing eleven arrows, one more than the pool holds, must leave arrowDamage at 9.
        Assert.Equal(9, game.arrowDamage);
        game.Money = 50;
        Do("click BuyHealth");
        // Money stays at 50 here, so no health is sold to a player at full health.
        Assert.Equal(50, game.Money);
        game.playerHealth = 2;
        game.Money = 49;
        Do("click BuyHealth");
        Assert.Equal(2, game.playerHealth);
        game.Money = 50;
        Do("click BuyHealth");
        // One heart of health costs 50: 49 buys nothing, 50 raises health from 2 to 3 and leaves
        // 0.
        Assert.Equal((3, 0), (game.playerHealth, game.Money));
        game.Gem = 1000;
        for (int i = 0; i < 9; i++) Do("click BuyHeart");
        // Nine clicks spend 800 Gem and leave maxHealth at 11.
        Assert.Equal((11, 200), (game.maxHealth, game.Gem));
        Do("I 1");
        Assert.False(shop.gameObject.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void QuestsLeadThroughTheRockAndTheKillsToTheBossAndTheWin()
    {
        Load(1);
        var (quest, ui, game) = (Find<Quest>(), Find<UIManager>(), GameManager.instance);
        var message = Find<RockTrigger>().showMessage;
        Do("S 40");
        // Walking down to the rock completes mission2, shows its message and pays 100 Gem.
        Assert.True(quest.mission2.color == quest.complteMiss && message.activeSelf);
        Assert.Equal(100, game.Gem);
        Do("E 1", "- 251");
        Assert.False(message.activeSelf);
        Assert.Equal("Kill 3/6 Enemy", quest.mission1.text);
        foreach (var point in new[] { "Point0", "Point1", "Point2" }) ((Idamageable)EnemyAt(point)).Damage(20);
        Do("- 2");
        // Killing the three enemies completes mission1 and shows the loading screen without more
        // Gem.
        Assert.True(quest.mission1.color == quest.complteMiss && ui.LoadingScreen.activeSelf);
        Assert.Equal(100, game.Gem);
        Do("- 250");
        // After 250 frames the player stands at (80, 0); one hit of 20 on the boss then wins,
        // stops the music and pauses.
        Assert.Equal(new Vector3(80, 0), Player.position);
        ((Idamageable)Find<Boss>()).Damage(20);
        Do("- 1");
        Assert.True(quest.mission3.color == quest.complteMiss && ui.winPanel.activeSelf);
        Assert.False(AudioManager.instance.musicSource.isPlaying);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void EAtTheRockLoadsTheLevelTwoAreaAfterFiveSeconds()
    {
        Load(1);
        var (ui, game, music) = (Find<UIManager>(), GameManager.instance, AudioManager.instance.musicSource);
        // E far from the rock, or with the shop open, leaves the loading screen hidden.
        Do("E 1", "S 40", "I 1", "E 1", "I 1");
        Assert.False(ui.LoadingScreen.activeSelf);
        Do("E 1");
        Assert.True(ui.LoadingScreen.activeSelf && !music.isPlaying);
        Assert.Equal(0, Time.timeScale);
        Do("- 245");
        Assert.True(ui.LoadingScreen.activeSelf);
        Do("- 5");
        // After 250 frames in all the player is at (40, 0), spawns switch from level one to level
        // two, and music and time resume.
        Assert.Equal(new Vector3(40, 0), Player.position);
        Assert.False(game.eneymySpawnlv1.activeSelf);
        Assert.True(game.eneymySpawnlv2.activeSelf && music.isPlaying && !ui.LoadingScreen.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Do("- 1");
        // Each of three enemies belongs to a point under the level-two spawn object.
        Assert.Equal(3, Scenes.Shown<EnemyController>().Count(e => e.transform.parent?.parent == game.eneymySpawnlv2.transform));
    }

    [Fact]
    public void TheCameraClosesInOnThePlayerWithinItsBounds()
    {
        Load(1);
        var eye = Camera.main.transform;
        Do("D 20");
        // The camera moves toward the walking player but trails behind.
        Assert.InRange(eye.position.x, 0.5f, 1.9f);
        Do("- 50");
        Assert.Equal(2, eye.position.x, 1);
        Do("S 80", "- 50");
        Assert.True(Player.position.y < -7);
        // With the player below -7 the camera stops at -6, its lower bound.
        Assert.Equal(-6, eye.position.y, 2);
    }

    [Fact]
    public void AfterTheGameIsOverMainMenuAndRestartGiveARunningGame()
    {
        Load(1);
        Do("D 60", "- 400");
        Assert.Equal(0, Time.timeScale);
        Do("click MainMenu");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Do("click Play", "D 10");
        // The player can move after returning from the menu, so the stopped time is undone.
        Assert.True(Player.position.x > 0.5f);
        GameManager.instance.Money = 30;
        Do("I 1", "click Restart", "D 10");
        // Restart resets Money to 0 and gives a game the player can move in.
        Assert.Equal(0, GameManager.instance.Money);
        Assert.True(Player.position.x > 0.5f);
    }
}
