// Each job of the game, played through the example's scenes and the frame loop as a player would,
// then the rules that the jobs rest on.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    /// <summary>
    /// A static constructor runs once, before the first test touches any member of the class, so
    /// scene registration is done before any Engine.start call.
    /// </summary>
    static GameTests()
    {
        Scenes.register();
    }

    /// <summary>
    /// Commands run in the given order, so an axis or press entry applies to the frames entries
    /// that follow it in the same call.
    /// </summary>
    static void play(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.command(command);
        }
    }

    /// <summary>
    /// Finds the object by name in the loaded scene and then reads the component from it, so the
    /// name must exist in the scene that is currently running.
    /// </summary>
    static T get<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    /// <summary>
    /// The spawner's result is cast to GameObject. Indexes 0 to 2 match the three spawn points that
    /// the battle tests use.
    /// </summary>
    static GameObject enemy(int index)
    {
        return (GameObject)get<EnemySpawner>("GameController").getEnemyFromIndex(index);
    }

    static EnemyStats enemyStats(int index)
    {
        return enemy(index).GetComponent<EnemyStats>();
    }

    // Roams a frame, hands these on as a battle finds them, and starts a battle begun at (3, 0, 4).
    static void battle(int flowers, int lights, int health)
    {
        // The values are written after one world frame and before switchToBattle, so the battle
        // that follows reads them. In the tests, zero flowers and zero lights give enemies a base
        // health of 500.
        Engine.start("World");
        play("frames 1");
        DataContainer.Instance.playerFlowers = flowers;
        DataContainer.Instance.playerLight = lights;
        DataContainer.Instance.playerHealth = health;
        GameObject.Find("Player").transform.position = new Vector3(3, 0, 4);
        get<Player>("Player").switchToBattle();
        // Two frames pass before anything reads the battle scene, so its objects exist when
        // enemy(i) or get<T> looks them up.
        play("frames 2");
    }

    // The highlighted attack on the first living enemy, and a frame to let go of Submit.
    static void attack()
    {
        // The first Submit opens the target choice. The second Submit confirms the target. The
        // enemy turns that follow are already done when callers check the player's health right
        // after.
        play("press Submit", "frames 2", "press Submit", "frames 2");
    }

    /// <summary>
    /// With zero base damage, the enemy turns cannot end the battle in a game over. Tests about
    /// heals and victories can then reach their end state.
    /// </summary>
    static void harmlessEnemies()
    {
        for (int i = 0; i < 3; i++)
        {
            enemyStats(i).baseDamage = 0;
        }
    }

    [Fact]
    public void TitleScreenStartsTheJourneyOrQuits()
    {
        Engine.start("GameStart");
        play("frames 1");
        Assert.Equal(new[] { "Start Your Journey", "Exit Game" }, GUI.buttons);
        play("click Start Your Journey", "frames 1");
        Assert.Equal("World", Application.loadedLevelName);
        // The title scene is started again, because the first click left it for World.
        Engine.start("GameStart");
        play("click Exit Game", "frames 1");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void RoamingMovesAlongTheCameraWithStepsAndTheCameraOrbits()
    {
        Engine.start("World");
        // Forty frames with Horizontal at 1 must carry the player more than 5 units along +x. The
        // player must stay within 0.001 of z = 0 and at y = 0, face +x and play the step sound
        // twice.
        play("frames 1", "axis Horizontal 1", "frames 40");
        Transform player = GameObject.Find("Player").transform;
        Animator animator = get<Animator>("Model");
        Assert.True(player.position.x > 5 && Math.Abs(player.position.z) < 0.001f && player.position.y == 0);
        Assert.True(player.forward.x > 0.5f);
        Assert.True((bool)animator.parameters["move"]);
        Assert.Equal(2, get<AudioSource>("Player").timesPlayed);
        play("axis Horizontal 0", "frames 1");
        Assert.False((bool)animator.parameters["move"]);

        Camera camera = Camera.main;
        // RightV 100 should bring the field of view to 65, and RightV -100 should bring it to 55.
        // RightH 90 orbits the camera to the player's -x side and keeps its distance equal to the
        // cameraOffset length.
        play("axis RightV 100", "axis RightH 90", "frames 1");
        Assert.Equal(65, camera.fieldOfView, 3);
        Assert.Equal(DataContainer.Instance.cameraOffset.magnitude, Vector3.Distance(camera.transform.position, player.position), 3);
        Assert.True(camera.transform.position.x < player.position.x - 1);
        play("axis RightV -100", "frames 1");
        Assert.Equal(55, camera.fieldOfView, 3);
    }

    [Fact]
    public void WorldSpawnsOnDistinctPointsAndRecreatesWhatWasSaved()
    {
        // Spawn points are chosen at random, so the world is started 30 times. Each run must place
        // three distinct enemies at y = 0.1, and (0, 0.1, 12) must turn up in at least one run.
        bool firstPointUsed = false;
        for (int run = 0; run < 30; run++)
        {
            Engine.start("World");
            play("frames 1");
            List<Vector3> spots = DataContainer.Instance.enemies.Values.ToList();
            Assert.Equal(3, spots.Distinct().Count());
            Assert.All(spots, spot => Assert.Equal(0.1f, spot.y));
            firstPointUsed |= spots.Contains(new Vector3(0, 0.1f, 12));
        }
        Assert.True(firstPointUsed);
        // With no flowers and no lights, the fog density is expected to be 0.05.
        Assert.Equal(0.05f, RenderSettings.fogDensity, 5);

        // The saved flower key is the clone name with an index appended. After the battle, the
        // world must recreate the flower at the saved position.
        DataContainer.Instance.flowers.Add("Flower(Clone)0", new Vector3(1, 0, 2));
        DataContainer.Instance.playerFlowers = 2;
        DataContainer.Instance.playerLight = 1;
        get<Player>("Player").switchToBattle();
        play("frames 2");
        // The test calls BattleWon directly instead of fighting, then waits two frames for World
        // to load again.
        get<BattleEndBehaviour>("GameController").BattleWon();
        play("frames 2");
        Assert.Equal(new Vector3(1, 0, 2), GameObject.Find("Flower(Clone)").transform.position);
        foreach (KeyValuePair<string, Vector3> saved in DataContainer.Instance.enemies)
        {
            Assert.Equal(saved.Value, GameObject.Find(saved.Key).transform.position);
        }
        Assert.Equal(0.044f, RenderSettings.fogDensity, 5);

        DataContainer.Instance.playerFlowers = 30;
        Application.LoadLevel("World");
        play("frames 2");
        Assert.Equal(0, RenderSettings.fogDensity);
    }

    [Fact]
    public void WalkingIntoAnEnemyDropsItsEntryAndStartsTheBattle()
    {
        Engine.start("World");
        play("frames 1");
        KeyValuePair<string, Vector3> target = DataContainer.Instance.enemies.First();
        // The test walks along x toward the target when |x| > 1, otherwise along z. For a target
        // at (0, 0.1, 12), x is 0, so the command is "axis Vertical 1".
        play(Math.Abs(target.Value.x) > 1 ? "axis Horizontal " + Math.Sign(target.Value.x) : "axis Vertical " + Math.Sign(target.Value.z));
        // Frames are stepped for up to 150 frames and stop as soon as the scene is no longer
        // World.
        for (int i = 0; i < 150 && Application.loadedLevelName == "World"; i++)
        {
            play("frames 1");
        }
        Assert.Equal("Battle", Application.loadedLevelName);
        Assert.False(DataContainer.Instance.enemies.ContainsKey(target.Key));
        Assert.Equal(2, DataContainer.Instance.enemies.Count);
        // The roaming position saved for the return trip must lie within 1 unit of the enemy's
        // spot.
        Assert.True(Vector3.Distance(DataContainer.Instance.playerRoamingPosition, target.Value) < 1);
    }

    [Fact]
    public void BattleStartsWithEnemiesAndHealthScaledByFlowersAndLights()
    {
        battle(2, 1, 300);
        EnemySpawner spawner = get<EnemySpawner>("GameController");
        GameObject[] spawns = { spawner.enemySpawn1, spawner.enemySpawn2, spawner.enemySpawn3 };
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal(spawns[i].transform.position, enemy(i).transform.position);
            Assert.Contains(enemy(i).name, new[] { "prefab_tank(Clone)", "prefab_fighter(Clone)", "prefab_mage(Clone)" });
            // With 2 flowers and 1 light, each enemy has 530 health, 30 more than the 500 seen in
            // the zero-flower battles.
            Assert.Equal(530, enemyStats(i).getCurrentHealth());
        }
        PlayerStats player = get<PlayerStats>("Player");
        Assert.Equal(300, player.getCurrentHealth());
        player.setCurrentHealth(5000);
        // A request for 5000 health is capped at 717 for these counts.
        Assert.Equal(717, player.getCurrentHealth());

        Engine.start("Battle");
        // spawnBoss is set before the first battle frame, so the spawner places a single enemy.
        get<EnemySpawner>("GameController").spawnBoss = true;
        play("frames 1");
        Assert.Equal(1, get<BattleStats>("GameController").getEnemiesSpawned());
    }

    [Fact]
    public void AttackIsChosenWithVerticalAndAimedWithHorizontal()
    {
        battle(0, 0, 0);
        FightInterface menu = get<FightInterface>("GameController");
        // Each move is an axis press followed by a release. Moving up from index 0 wraps to index
        // 2 and highlights attack3.
        play("axis Vertical 1", "frames 1", "axis Vertical 0", "frames 1");
        Assert.Equal(2, menu.attackIndex);
        Assert.Equal(1f, menu.attack3focus.color.a);
        play("axis Vertical -1", "frames 1", "axis Vertical 0", "frames 1");
        Assert.Equal(0, menu.attackIndex);
        AttackStats special = get<AttackStats>("SpecialAttack");
        // With no random damage and a critical-hit chance of -1, the hit becomes deterministic.
        special.RandomizedDamage = 0;
        special.criticalHitChance = -1;
        play("press Submit", "frames 2", "axis Horizontal 1", "frames 1", "axis Horizontal 0");
        Assert.Equal(enemy(1).transform.position, GameObject.Find("SelectionMarker").transform.position);
        play("press Submit", "frames 1");
        // The special attack deals 100 to a Special enemy and double that, 200, to any other type.
        // The starting health is 500.
        int damage = enemyStats(1).Type == "Special" ? 100 : 200;
        Assert.Equal(500 - damage, enemyStats(1).getCurrentHealth());
        Assert.Equal(enemy(1).transform.position, GameObject.Find("HurtEffect(Clone)").transform.position);
    }

    [Fact]
    public void HealRestoresThePlayerWithoutATarget()
    {
        battle(0, 0, 100);
        harmlessEnemies();
        // Moving up once highlights the heal. A single Submit then uses it with no target step,
        // raising health from 100 to 500.
        play("axis Vertical 1", "frames 1", "axis Vertical 0", "press Submit", "frames 1");
        Assert.Equal(500, get<PlayerStats>("Player").getCurrentHealth());
        Assert.NotNull(GameObject.Find("HealEffect(Clone)"));
        Assert.True(get<HandlePlayerTurn>("GameController").chooseAttack);
    }

    [Fact]
    public void EnemiesDefendOrHitAndAKilledPlayerSeesGameOver()
    {
        battle(0, 0, 0);
        string[] types = { "Defensive", "Melee", "Special" };
        for (int i = 0; i < 3; i++)
        {
            // Fixed enemy types and no critical hits make the enemy turn predictable.
            enemyStats(i).Type = types[i];
            enemyStats(i).criticalHitChance = -1;
        }
        attack();
        Assert.Equal(22, get<BattleStats>("GameController").enemyDefense);
        // Enemy 0, the Defensive one, raises enemyDefense to 22. The Melee and Special enemies hit
        // for 110 each: 500 − 220 = 280.
        Assert.Equal(500 - 2 * 110, get<PlayerStats>("Player").getCurrentHealth());
        Assert.NotNull(enemy(2).GetComponent<Animator>().state);
        // At 100 health, the next round of enemy hits is expected to end in the GameOver scene.
        get<PlayerStats>("Player").setCurrentHealth(100);
        attack();
        Assert.Equal("GameOver", Application.loadedLevelName);
    }

    [Fact]
    public void VictoryReturnsToTheWorldWhereAFlowerIsPlantedAndCounted()
    {
        battle(0, 0, 250);
        harmlessEnemies();
        // A base damage of 5000 kills the first living enemy with each attack, so three attacks
        // clear the battle.
        get<AttackStats>("SpecialAttack").BaseDamage = 5000;
        attack();
        attack();
        attack();
        Assert.Equal("World", Application.loadedLevelName);
        Assert.Equal(250, DataContainer.Instance.playerHealth);
        // While the overlay shows at alpha 1, five frames of Vertical input must leave the player
        // at (3, 0, 4).
        play("frames 1", "axis Vertical 1", "frames 5");
        Transform player = GameObject.Find("Player").transform;
        Assert.Equal(new Vector3(3, 0, 4), player.position);
        Assert.Equal(1f, get<Image>("Overlay").color.a);
        // ActionSelect -1 plants a flower at the player's spot, counts it and hides the overlay.
        // Movement along +z then works again.
        play("axis Vertical 0", "axis ActionSelect -1", "frames 1", "axis ActionSelect 0");
        Assert.Equal(new Vector3(3, 0, 4), DataContainer.Instance.flowers["Flower(Clone)0"]);
        Assert.Equal(1, DataContainer.Instance.playerFlowers);
        Assert.Equal(0f, get<Image>("Overlay").color.a);
        play("axis Vertical 1", "frames 5");
        Assert.True(player.position.z > 4);
    }

    [Fact]
    public void LightIsCastAfterAVictoryAndItsEffectFadesInAndOut()
    {
        battle(0, 0, 0);
        get<BattleEndBehaviour>("GameController").BattleWon();
        // ActionSelect 1 casts a light instead of planting a flower and starts the cast animation.
        play("frames 2", "axis ActionSelect 1", "frames 1", "axis ActionSelect 0");
        Assert.Equal(1, DataContainer.Instance.playerLight);
        Assert.True(get<Animator>("Model").GetCurrentAnimatorStateInfo(0).IsName("standing_1H_cast_spell_01 0"));
        SpriteRenderer light = get<SpriteRenderer>("LightEffect");
        // The light's alpha rises to between 0.5 and 0.85 by frame 20, falls to between 0.01 and
        // 0.5 by frame 60, and reaches 0 at the end. By then the player can walk again.
        play("frames 20");
        Assert.InRange(light.color.a, 0.5f, 0.85f);
        play("frames 40");
        Assert.InRange(light.color.a, 0.01f, 0.5f);
        Assert.True(light.transform.position.y > 1.5f);
        play("frames 50", "axis Vertical 1", "frames 5");
        Assert.Equal(0f, light.color.a);
        Assert.True(GameObject.Find("Player").transform.position.z > 4);
    }

    [Fact]
    public void EachPlantedFlowerIsKeptUnderItsOwnName()
    {
        battle(0, 0, 0);
        // Two wins in a row, each followed by planting. Both flowers must be stored under
        // different keys.
        for (int i = 0; i < 2; i++)
        {
            get<BattleEndBehaviour>("GameController").BattleWon();
            play("frames 2", "axis ActionSelect -1", "frames 1", "axis ActionSelect 0");
            get<Player>("Player").switchToBattle();
            play("frames 2");
        }
        Assert.Equal(2, DataContainer.Instance.flowers.Count);
        Assert.Equal(2, DataContainer.Instance.playerFlowers);
    }

    [Theory]
    [InlineData("GameOver")]
    [InlineData("GameWon")]
    public void EndScreenRestartsWithAFreshStateOrQuits(string screen)
    {
        Engine.start("World");
        play("frames 1");
        DataContainer before = DataContainer.Instance;
        before.playerFlowers = 4;
        Application.LoadLevel(screen);
        play("frames 1", "click Restart Your Journey", "frames 2");
        Assert.Equal("World", Application.loadedLevelName);
        // Restarting must build a new DataContainer, so the 4 flowers set before are gone.
        Assert.NotSame(before, DataContainer.Instance);
        Assert.Equal(0, DataContainer.Instance.playerFlowers);
        Engine.start(screen);
        play("click Exit Game", "frames 1");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void BattleCamerasFollowTheTurnsAndEffectsFaceTheActiveOne()
    {
        battle(0, 0, 0);
        CameraBehaviour cameras = get<CameraBehaviour>("GameController");
        // The battle opens on the player camera, with the overlook camera switched off.
        Assert.Same(cameras.PlayerCamera, Camera.main);
        Assert.False(cameras.OverLookCamera.enabled);
        Transform overlook = cameras.OverLookCamera.transform;
        // The overlook camera is checked as it orbits the point (0, 0, 5). After 50 frames, it
        // must have moved more than 0.5, stayed the same distance from that point, and still be
        // looking at it within 0.01.
        Vector3 middle = new Vector3(0, 0, 5), before = overlook.position;
        play("frames 50");
        Assert.True(Vector3.Distance(before, overlook.position) > 0.5f);
        Assert.Equal(Vector3.Distance(before, middle), Vector3.Distance(overlook.position, middle), 1);
        Assert.True(Vector3.Distance(overlook.position + overlook.forward * Vector3.Distance(overlook.position, middle), middle) < 0.01f);
        attack();
        play("frames 1");
        // The hurt effect must face the same way as the active camera.
        Assert.True(Vector3.Distance(Camera.main.transform.forward, GameObject.Find("HurtEffect(Clone)").transform.forward) < 0.001f);
        // The camera index is zero-based, so index 2 selects Enemy3Camera.
        cameras.activateEnemyCamera(2, cameras.getActiveCamera());
        Assert.Same(cameras.Enemy3Camera, Camera.main);
    }

    [Fact]
    public void DamageDoublesOnOtherTypesLessDefenceAndNeverHeals()
    {
        battle(0, 0, 0);
        AttackStats special = get<AttackStats>("SpecialAttack");
        special.RandomizedDamage = 0;
        special.criticalHitChance = -1;
        enemyStats(0).Type = "Special";
        enemyStats(1).Type = "Melee";
        GameObject controller = GameObject.Find("GameController");
        // With enemyDefense at 40, the Special enemy takes 100 − 40 = 60 (500 → 440) and the Melee
        // enemy takes 200 − 40 = 160 (500 → 340).
        controller.GetComponent<BattleStats>().enemyDefense = 40;
        HandlePlayerTurn turn = controller.GetComponent<HandlePlayerTurn>();
        for (int i = 0; i < 2; i++)
        {
            turn.enemyIndex = i;
            // SendMessage calls applyDamageToEnemy by name on the controller's components, hitting
            // whichever enemy enemyIndex selects.
            controller.SendMessage("applyDamageToEnemy");
        }
        Assert.Equal(440, enemyStats(0).getCurrentHealth());
        Assert.Equal(340, enemyStats(1).getCurrentHealth());
        // A defense of 300 is larger than any hit here, and the health must stay at 440 instead of
        // rising.
        controller.GetComponent<BattleStats>().enemyDefense = 300;
        turn.enemyIndex = 0;
        controller.SendMessage("applyDamageToEnemy");
        Assert.Equal(440, enemyStats(0).getCurrentHealth());
    }

    [Fact]
    public void AnEnemyDiesAtZeroHealthAndTheKillCounts()
    {
        battle(0, 0, 0);
        EnemyDamageHandler handler = enemy(0).GetComponent<EnemyDamageHandler>();
        // Out of 500 health, 499 damage leaves 1 and the enemy stays alive. One more point reaches
        // 0, which sets the die trigger and counts one kill.
        handler.applyDamage(499);
        Assert.True(enemyStats(0).isAlive());
        handler.applyDamage(1);
        Assert.False(enemyStats(0).isAlive());
        Assert.True((bool)enemy(0).GetComponent<Animator>().parameters["die"]);
        Assert.Equal(1, get<BattleStats>("GameController").getEnemiesKilled());
    }

    [Fact]
    public void TargetChoiceSkipsDeadEnemies()
    {
        battle(0, 0, 0);
        // die() is called directly, so enemy 0 is dead before the target choice opens.
        enemy(0).GetComponent<EnemyDamageHandler>().die();
        play("press Submit", "frames 2");
        Assert.Equal(enemy(1).transform.position, GameObject.Find("SelectionMarker").transform.position);
        // From index 1, moving right reaches 2. Moving right again skips the dead enemy 0 and
        // wraps back to 1.
        play("axis Horizontal 1", "frames 1", "axis Horizontal 0", "frames 1", "axis Horizontal 1", "frames 1");
        Assert.Equal(1, get<HandlePlayerTurn>("GameController").enemyIndex);
        // Moving left from 1 skips index 0 and wraps to 2.
        play("axis Horizontal 0", "frames 1", "axis Horizontal -1", "frames 1");
        Assert.Equal(2, get<HandlePlayerTurn>("GameController").enemyIndex);
    }

    [Fact]
    public void TheFirstDataContainerIsKeptAndLaterCopiesRemoveThemselves()
    {
        Engine.start("World");
        play("frames 1");
        DataContainer first = DataContainer.Instance;
        // After loading Battle, the first container is still the instance, and exactly one object
        // named DataContainer remains in the scene.
        Application.LoadLevel("Battle");
        play("frames 2");
        Assert.Same(first, DataContainer.Instance);
        Assert.Single(Engine.sceneObjects(), o => o.name == "DataContainer");
    }
}
