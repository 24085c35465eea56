using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using XInputDotNetPure;
using Xunit;

// Each test starts the game as example/ does, on the "Start" scene, and plays typed lines.
public class GameTests
{
    readonly StringWriter log = new StringWriter();

    public GameTests()
    {
        // GamePad keeps its motor values in a static dictionary that outlives each test. Zeroing
        // it here, before output is redirected, means a later SetVibration(1, 1) counts as a
        // change and is printed into log.
        GamePad.SetVibration(PlayerIndex.One, 0, 0);
        Host.Begin();
        // Redirected after Begin, so whatever starting the game prints stays out of log.
        Console.SetOut(log);
    }

    /// <summary>
    /// Looked up again on every use. It is null on the Start scene and refers to the current ship
    /// after a scene swap.
    /// </summary>
    static GameObject Ship { get { return GameObject.Find("CircleNanoBot"); } }
    static PlayerControl Player { get { return Ship.GetComponent<PlayerControl>(); } }

    static void Level() { Host.Play("1 SelectPea"); }

    /// <summary>
    /// Checks done before each frame and once more at the end, so false means the frame budget ran
    /// out. For example, frames = 100 plays at most 100 frames.
    /// </summary>
    static bool Until(Func<bool> done, string line = "1", int frames = 1000)
    {
        for (int i = 0; i < frames && !done(); i++) Host.Play(line);
        return done();
    }

    // Plays frame by frame until done, killing through GetHit each enemy once it has started.
    static void KillEnemiesUntil(Func<bool> done)
    {
        // The enemy lists are taken before the frame is played, so an enemy spawned during a frame
        // is only hit on the next pass, after it has run a frame.
        for (int i = 0; i < 1000 && !done(); i++)
        {
            var enemies = Host.All<EnemyController>();
            var homers = Host.All<EnemyHomerController>();
            Host.Play("1");
            enemies.ForEach(e => e.GetHit(1000));
            homers.ForEach(h => h.GetHit(1000));
        }
    }

    /// <summary>
    /// The y axis is negated because a positive vertical axis moves things toward negative y.
    /// Invariant formatting keeps a dot as the decimal separator whatever the machine's culture.
    /// </summary>
    static string Aim(Vector3 at) { return FormattableString.Invariant($"AltHorizontal={at.x} AltVertical={-at.y}"); }

    [Fact]
    public void SelectPeaOnTheStartScreenLoadsTheLevel()
    {
        // Fire alone does nothing on the Start screen; five frames pass with no ship.
        Host.Play("5 Fire=1");
        Assert.Null(Ship);
        Level();
        Assert.Contains("scene Level", log.ToString());
        Assert.NotNull(Ship);
    }

    [Fact]
    public void AxesFlyTheShipWithTheThrusterAndTheCameraFollows()
    {
        Level();
        Host.Play("1 Horizontal=1");
        // One frame at Horizontal=1 gives move.x = 10. After ten diagonal frames the speed is 20,
        // so the test expects a speed cap rather than further growth.
        Assert.Equal(10, Player.move.x);
        Host.Play("10 Horizontal=1 Vertical=1");
        Vector3 ship = Ship.transform.position;
        Assert.True(ship.x > 1 && ship.y < -1);
        Assert.Equal(20, Player.move.magnitude, 3);
        ParticleSystem thruster = Ship.GetComponent<ParticleSystem>();
        Assert.True(thruster.emission.enabled);
        // A diagonal of +x and −y gives a thruster angle of 135.
        Assert.Equal(135, thruster.shape.rotation.z, 1);
        Vector3 camera = GameObject.Find("CameraController").transform.position;
        // The camera lags between the origin and the ship on both axes.
        Assert.True(camera.x > 0 && camera.x < ship.x && camera.y < 0 && camera.y > ship.y);
    }

    [Fact]
    public void ReleasedSticksSlowTheShipByFrictionAndStopTheThruster()
    {
        Level();
        Host.Play("5 Horizontal=1");
        float speed = Player.move.magnitude;
        Host.Play("1");
        // One frame with no input divides the speed by 1.1, for example 20 → 18.18.
        Assert.Equal(speed / 1.1f, Player.move.magnitude, 3);
        Assert.False(Ship.GetComponent<ParticleSystem>().emission.enabled);
    }

    [Fact]
    public void AltAxesPutTheReticuleHalfAwayInTheAimDirection()
    {
        Level();
        Host.Play("1 AltHorizontal=0.3 AltVertical=0.4");
        // The reticule is the ship's first child. Its local offset equals the alt axes with y
        // flipped: (0.3, 0.4) → (0.3, −0.4).
        Vector3 reticule = Ship.transform.GetChild(0).localPosition;
        Assert.Equal(0.3f, reticule.x, 3);
        Assert.Equal(-0.4f, reticule.y, 3);
    }

    [Fact]
    public void FireShootsShakesAndVibratesAndTheShotSparesItsShooter()
    {
        Level();
        // After this the shot has left, and move.x is above 4 even though no movement axis was
        // held.
        Host.Play("12 AltHorizontal=1 Fire=1");
        BulletPea pea = Assert.Single(Host.All<BulletPea>());
        Assert.Equal("Player", pea.Shooter);
        Assert.True(Player.move.x > 4);
        Assert.Contains("pad One vibration 1, 1", log.ToString());
        Transform lens = GameObject.Find("Main Camera").transform;
        Assert.NotEqual(0f, lens.localPosition.x);
        // Within six frames the motors are back at zero, and the shot has not hurt the player. The
        // lens offset returns to 0 within a further 25 frames.
        Host.Play("6");
        Assert.Contains("pad One vibration 0, 0", log.ToString());
        Assert.Single(Host.All<BulletPea>());
        Host.Play("25");
        Assert.Equal(0f, lens.localPosition.x);
        Assert.Equal(100, Player.health);
    }

    [Fact]
    public void FireRateHoldsTheNextShotAndAWeaponSwitchReleasesIt()
    {
        Level();
        Host.Play("12 AltHorizontal=1 Fire=1");
        // Five more frames of Fire produce no second pea, but after six more (eleven in all) a
        // second one appears.
        Host.Play("5 AltHorizontal=1 Fire=1");
        Assert.Single(Host.All<BulletPea>());
        Host.Play("6 AltHorizontal=1 Fire=1");
        Assert.Equal(2, Host.All<BulletPea>().Count);
        // Switching weapons fires on the very next frame, with no wait.
        Host.Play("1 SelectSpread AltHorizontal=1 Fire=1");
        Assert.Single(Host.All<BulletSpread>());
    }

    [Fact]
    public void SelectButtonsPickTheWeaponAndShowItsName()
    {
        Level();
        string[] names = { "Pea shooter", "WaveRadiator", "Shotgun", "HandGrenade" };
        string[] buttons = { "SelectPea", "SelectWave", "SelectSpread", "SelectGrenade" };
        // The names are in the same order as the Select buttons.
        Assert.Equal(names, Ship.GetComponent<BulletController>().getBulletNames());
        // The order is mixed so that each press picks a weapon different from the one before.
        foreach (int i in new[] { 3, 1, 2, 0 })
        {
            Host.Play("1 " + buttons[i]);
            Assert.Equal(names[i], GameObject.Find("WeaponText").GetComponent<Text>().text);
        }
    }

    [Fact]
    public void EachBulletFliesItsOwnWay()
    {
        Level();
        // Aiming down sends the pea straight along −y at 0.24 per frame.
        Host.Play("12 AltVertical=1 Fire=1");
        Transform pea = Assert.Single(Host.All<BulletPea>()).transform;
        float y = pea.position.y;
        Host.Play("1");
        Assert.Equal(0f, pea.position.x);
        Assert.Equal(y - 0.24f, pea.position.y, 3);
        // Once the pea is gone, one hit effect is left below y −4.5, and it removes itself within
        // 26 frames.
        Assert.True(Until(() => !Host.All<BulletPea>().Any()));
        Transform hit = Assert.Single(Host.All<ParticleSelfDestroy>()).transform;
        Assert.True(hit.position.y < -4.5f);
        Host.Play("26");
        Assert.Empty(Host.All<ParticleSelfDestroy>());

        Host.Play("1 SelectWave AltVertical=-1 Fire=1");
        // Aiming up, the wave rises 0.06–0.07 per frame and also drifts in x.
        Host.Play("2");
        Transform wave = Assert.Single(Host.All<BulletWave>()).transform;
        Vector3 from = wave.position;
        Host.Play("1");
        Assert.InRange(wave.position.y - from.y, 0.06f, 0.07f);
        Assert.NotEqual(from.x, wave.position.x);

        Host.Play("1 SelectSpread AltHorizontal=1 Fire=1");
        Host.Play("2");
        // Five shrapnel fan out within about ±7 degrees of the aim.
        Assert.Equal(5, Host.All<BulletShrapnel>().Count);
        Assert.All(Host.All<BulletShrapnel>(), s => Assert.InRange(Vector2.SignedAngle(new Vector2(1, 0), s.Direction), -7.01f, 7.01f));

        Host.Play("1 SelectGrenade");
        Host.Play("50");
        Host.Play("1 AltHorizontal=1 Fire=1");
        // The grenade lasts 50–52 frames. Afterwards ten shrapnel exist, and one frame later five
        // of them have Power 0.4.
        int fired = Engine.frame;
        Assert.True(Until(() => !Host.All<BulletGrenade>().Any()));
        Assert.InRange(Engine.frame - fired, 50, 52);
        Assert.Equal(10, Host.All<BulletShrapnel>().Count);
        Host.Play("1");
        Assert.Equal(5, Host.All<BulletShrapnel>().Count(s => Math.Abs(s.Power - 0.4f) < 0.001f));
    }

    [Fact]
    public void PeasHitTintAndKillAnEnemyForItsScore()
    {
        Level();
        Assert.True(Until(() => Host.All<EnemyHomerCluser>().Any()));
        // No homers exist yet, so the first controller found belongs to the cluster.
        EnemyHomerController cluster = Host.All<EnemyHomerController>()[0];
        string aim = Aim(cluster.transform.position);
        Host.Play("1 Fire=1 " + aim);
        // Each pea takes 1 health, and the cluster is tinted for fewer than 16 frames.
        Assert.True(Until(() => cluster.health < 50));
        Assert.Equal(49, cluster.health);
        SpriteRenderer sprite = cluster.GetComponent<SpriteRenderer>();
        Assert.Equal("Tinted", sprite.material.name);
        Host.Play("16");
        Assert.Equal("Standard", sprite.material.name);
        // With 1 health the next pea kills it before it reaches the ship, and the score text then
        // reads 2.
        cluster.health = 1;
        Assert.True(Until(() => !Host.All<EnemyHomerCluser>().Any(), "1 Fire=1 " + aim));
        Assert.Equal(100, Player.health);
        Host.Play("1");
        Assert.Contains("ScoreText: ATP: 2", log.ToString());
    }

    [Fact]
    public void AnOrbitingEnemyCirclesTheShipAndShootsIt()
    {
        Level();
        KillEnemiesUntil(() => Host.All<EnemyController>().Any());
        EnemyController enemy = Host.All<EnemyController>()[0];
        // Clearing the log means the scream found later can only come from this enemy's shots.
        log.GetStringBuilder().Clear();
        Host.Play("30");
        Assert.Equal(2.5f, Vector2.Distance(enemy.transform.position, Ship.transform.position), 3);
        Assert.True(Until(() => Player.health < 100));
        Assert.Contains("sound event:/WilhelmScreamM", log.ToString());
        // 100 health minus a 1-point hit leaves 99.
        enemy.GetHit(1);
        Assert.Equal(99, enemy.health);
    }

    [Fact]
    public void AHomerClusterRamsTheShipAndBurstsIntoSixHomersThatRamItToo()
    {
        Level();
        // Kept in a local because Ship can no longer be found once the Start scene replaces the
        // level.
        PlayerControl player = Player;
        Assert.True(Until(() => Host.All<EnemyHomerCluser>().Any()));
        Assert.True(Until(() => !Host.All<EnemyHomerCluser>().Any()));
        // The ram costs 25 health. Within 100 more frames the six homers ram the ship to 0 or
        // below.
        Assert.Equal(75, player.health);
        Assert.Contains("sound event:/WilhelmScreamM", log.ToString());
        Assert.Equal(6, Host.All<EnemyHomerController>().Count);
        Assert.True(Until(() => Host.All<StartScreen>().Any(), "1", 100));
        Assert.True(player.health <= 0);
    }

    [Fact]
    public void TheHealthBarShowsTheShipsHealth()
    {
        Level();
        Host.Play("1");
        // The default hit costs 10, leaving 90. The bar is 400 wide, so the red fill is 400 × 90 /
        // 100 = 360, drawn over the gray background and followed by the label.
        Player.GotHit();
        Host.Play("1");
        Assert.Equal(3, GUI.drawn.Count);
        Assert.Equal((new Rect(200, 550, 400, 50), Color.gray, null), GUI.drawn[0]);
        Assert.Equal(Color.red, GUI.drawn[1].color);
        Assert.Equal(360, GUI.drawn[1].rect.width, 3);
        Assert.Equal("Health - 90", GUI.drawn[2].text);
    }

    [Fact]
    public void ABarDrawsOnlyAfterInitAndFillsItsShare()
    {
        Bar bar = new Bar(Color.red, Color.gray, 30, 50, 10);
        // Drawing before Init throws. The log is cleared after Init so that index 0 holds this
        // Draw's background.
        Assert.Throws<InvalidOperationException>(() => bar.Draw(new Rect(0, 0, 10, 10)));
        bar.Init();
        GUI.drawn.Clear();
        bar.Draw(1, 2, 40, 4);
        Assert.Equal(new Rect(1, 2, 40, 4), GUI.drawn[0].rect);
        // These arguments fill half the bar: 20 of 40.
        Assert.Equal(new Rect(1, 2, 20, 4), GUI.drawn[1].rect);
    }

    [Fact]
    public void AWaveComesThreeSecondsAfterTheLastEnemyAtASpawnPoint()
    {
        Level();
        // After 148 frames the wave counter already reads 1 but no homer exists. Three frames
        // later one appears within 1 unit of a spawn point, and the next frame shows wave 2.
        Host.Play("148");
        Assert.Empty(Host.All<EnemyHomerController>());
        Assert.Contains("WaveText: Wave: 1", log.ToString());
        Host.Play("3");
        Vector3 at = Assert.Single(Host.All<EnemyHomerController>()).transform.position;
        GameObject[] points = GameObject.Find("EnemySpawner").GetComponent<EnemySpawnerController>().spawnPoints;
        Assert.Contains(points, p => Vector2.Distance(p.transform.position, at) <= 1);
        Host.Play("1");
        Assert.Contains("WaveText: Wave: 2", log.ToString());
    }

    [Fact]
    public void AfterTheLastWaveTheSpawnerLoadsItsScene()
    {
        Level();
        // Killing every enemy as it starts runs through all the waves until the Start scene loads.
        KillEnemiesUntil(() => Host.All<StartScreen>().Any());
        Assert.Contains("log Completed All Waves, WaveSpawner deactivated", log.ToString());
        Assert.Contains("scene Start", log.ToString());
    }

    [Fact]
    public void TheShipDiesAtNoHealthAndTheGameGoesBackToStart()
    {
        Level();
        PlayerControl player = Player;
        Assert.True(Until(() => Host.All<EnemyHomerCluser>().Any()));
        player.GotHit(100);
        // Two frames are needed to see the Start screen, and the scene swap takes the enemies with
        // it without printing an exception.
        Host.Play("2");
        Assert.Single(Host.All<StartScreen>());
        Assert.Equal(0, player.health);
        Assert.Contains("scene Start", log.ToString());
        Assert.Empty(Host.All<EnemyHomerController>());
        Assert.DoesNotContain("exception", log.ToString());
    }

    [Fact]
    public void MusicIntensityIsTenTimesTheLiveEnemies()
    {
        Level();
        Host.Play("1");
        // Intensity is 10 per live homer: 0, then 10, then 60 once the cluster has burst.
        Assert.Contains("music Intensity Level = 0", log.ToString());
        Assert.True(Until(() => Host.All<EnemyHomerController>().Any()));
        Host.Play("1");
        Assert.Contains("music Intensity Level = 10", log.ToString());
        Assert.True(Until(() => Host.All<EnemyHomerController>().Count == 6));
        Host.Play("1");
        Assert.Contains("music Intensity Level = 60", log.ToString());
    }
}
