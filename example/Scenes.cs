// The game's five scenes, built from the real classes with their fields set as the inspector
// would set them. Art is a blank placeholder.
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// register stores one builder per scene name in Engine.scenes; a builder runs only when
/// Engine.start or a level load calls it, creating that scene's objects in the order below.
/// </summary>
public static class Scenes
{
    public static void register()
    {
        scene("GameStart", () => add<GameStartTextOverlay>("TextOverlay").gameWonTexture = new Texture());
        scene("GameOver", () => add<GameOverTextOverlay>("TextOverlay").gameOverTexture = new Texture());
        scene("GameWon", () => add<GameWonTextOverlay>("TextOverlay").gameWonTexture = new Texture());
        scene("World", world);
        scene("Battle", battle);
    }

    /// <summary>
    /// Registering a name again replaces its builder; the wrapper prints "Scene NAME" before any
    /// object is built.
    /// </summary>
    static void scene(string name, Action build)
    {
        Engine.scenes[name] = () =>
        {
            Console.WriteLine("Scene " + name);
            build();
        };
    }

    static void world()
    {
        // fogDensity is set statically and Engine.load does not reset it, so each builder sets its
        // own rather than keep the previous scene's.
        RenderSettings.fogDensity = 0.05f;
        add<DataContainer>("DataContainer");
        add<Terrain>("Terrain");

        // The SphereCollider lets Engine.physics detect an enemy overlapping the player, and the
        // Player tag is how the Encounter state below finds this object.
        GameObject player = make("Player", 0, 0, 0, null);
        player.tag = "Player";
        player.AddComponent<SphereCollider>();
        player.AddComponent<AudioSource>();
        make("Model", 0, 0, 0, player).AddComponent<Animator>().stateLength = 2;
        GameObject mainCamera = make("Main Camera", 0, 2, -8, null);
        mainCamera.tag = "MainCamera";
        PlayerCamera playerCamera = mainCamera.AddComponent<PlayerCamera>();
        playerCamera.target = player;
        playerCamera.container = new GameObject("CameraRig");
        Player roaming = player.AddComponent<Player>();
        roaming.theCamera = mainCamera.AddComponent<Camera>();
        roaming.overlay = add<Image>("Overlay");
        // Engine.prefab takes the flower out of the scene, so only copies made by Instantiate run;
        // the spawner below gets the same prefab.
        roaming.flowerPrefab = Engine.prefab(new GameObject("Flower"));
        roaming.lightEffect = make("LightEffect", 0, 1, 0, player).AddComponent<SpriteRenderer>();

        // The enemy's FSM starts the battle when the player walks into it.
        GameObject enemy = new GameObject("Enemy");
        // This enemy stays in the scene only until it becomes a prefab at the end of the builder;
        // no frame runs in between, so only its copies get Awake or Start.
        enemy.AddComponent<SphereCollider>();
        enemy.AddComponent<spawnPrefab>().prefab = Engine.prefab(new GameObject("EncounterEffect"));
        // Roaming, added first, is the start state; with no actions and no FINISHED transition it
        // waits for TRIGGER ENTER.
        PlayMakerFSM fsm = enemy.AddComponent<PlayMakerFSM>();
        state(fsm, "Roaming", null, "TRIGGER ENTER", "Encounter");
        // Encounter has no transitions, so the FSM stays in it; it calls spawnAtMyPosition, then
        // deleteMe, then switchToBattle on the tagged player.
        state(fsm, "Encounter", f =>
        {
            f.GetComponent<spawnPrefab>().spawnAtMyPosition();
            f.GetComponent<spawnPrefab>().deleteMe();
            GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().switchToBattle();
        });

        GameObject spawner = new GameObject("EnemySpawner");
        make("SpawnPoint1", 0, 0, 12, spawner);
        make("SpawnPoint2", 12, 0, 0, spawner);
        make("SpawnPoint3", -12, 0, 0, spawner);
        make("SpawnPoint4", 0, 0, -12, spawner);
        spawnEnemies spawn = spawner.AddComponent<spawnEnemies>();
        spawn.amountEnemies = 3;
        spawn.EnemyPrefab = Engine.prefab(enemy);
        spawn.FlowerPrefab = roaming.flowerPrefab;
    }

    static void battle()
    {
        RenderSettings.fogDensity = 0.01f;
        add<DataContainer>("DataContainer");
        // A point between the player at the origin and the enemy spawns at z 8 to 10, used as the
        // overview camera's look target.
        Vector3 middle = new Vector3(0, 0, 5);

        // All battle scripts sit on this object, so each SendMessage from the FSM reaches every
        // one that defines the named method.
        GameObject controller = new GameObject("GameController");
        controller.tag = "GameController";
        controller.AddComponent<BattleStats>();
        EnemySpawner spawner = controller.AddComponent<EnemySpawner>();
        spawner.enemySpawn1 = make("EnemySpawn1", -4, 0, 8, null);
        spawner.enemySpawn2 = make("EnemySpawn2", 0, 0, 10, null);
        spawner.enemySpawn3 = make("EnemySpawn3", 4, 0, 8, null);
        spawner.enemyType0 = enemyPrefab("prefab_tank", "Defensive");
        spawner.enemyType1 = enemyPrefab("prefab_fighter", "Melee");
        spawner.enemyType2 = enemyPrefab("prefab_mage", "Special");
        controller.AddComponent<HandlePlayerTurn>();
        FightInterface fightInterface = controller.AddComponent<FightInterface>();
        fightInterface.attack1focus = add<Image>("Attack1Focus");
        fightInterface.attack2focus = add<Image>("Attack2Focus");
        fightInterface.attack3focus = add<Image>("Attack3Focus");
        controller.AddComponent<HandleAttackSelectionInput>();
        controller.AddComponent<HandleEnemySelectionInput>();
        DamageHandler damage = controller.AddComponent<DamageHandler>();
        damage.hurtEffect = Engine.prefab(new GameObject("HurtEffect"));
        // Engine.prefab only removes an object from the scene, so a component added afterwards
        // still belongs to the prefab and is copied into each instance.
        damage.hurtEffect.AddComponent<Billboard>();
        damage.healEffect = Engine.prefab(new GameObject("HealEffect"));
        damage.healEffect.AddComponent<Billboard>();
        controller.AddComponent<HandleEnemyTurn>();
        controller.AddComponent<BattleEndBehaviour>();
        CameraBehaviour cameras = controller.AddComponent<CameraBehaviour>();
        cameras.OverLookCamera = camera("OverLookCamera", new Vector3(0, 8, -6), middle);
        cameras.OverLookCamera.gameObject.AddComponent<CameraMovement>();
        // camera() leaves every camera disabled, so this is the only enabled one at the start;
        // enemy cameras face their spawns, e.g. Enemy1Camera from (-3, 2, 4) toward (-4, 0, 8).
        cameras.OverLookCamera.enabled = true;
        cameras.PlayerCamera = camera("PlayerCamera", new Vector3(0, 2, -3), middle);
        cameras.Enemy1Camera = camera("Enemy1Camera", new Vector3(-3, 2, 4), spawner.enemySpawn1.transform.position);
        cameras.Enemy2Camera = camera("Enemy2Camera", new Vector3(0, 2, 6), spawner.enemySpawn2.transform.position);
        cameras.Enemy3Camera = camera("Enemy3Camera", new Vector3(3, 2, 4), spawner.enemySpawn3.transform.position);

        // A turn runs PlayerTurn, ChooseEnemy, Attack or Heal, EnemyTurn, then PlayerTurn; the
        // first two have no FINISHED transition and wait for events, the others pass on at once.
        PlayMakerFSM fsm = controller.AddComponent<PlayMakerFSM>();
        state(fsm, "Start", f =>
        {
            f.GetComponent<CameraBehaviour>().OverLookCamera.GetComponent<CameraMovement>().setTargetLookAt(middle);
            // SendMessage calls every spawnEnemy on the controller, with 3 if it takes a parameter
            // and with none otherwise.
            f.gameObject.SendMessage("spawnEnemy", 3);
        }, "FINISHED", "PlayerTurn");
        state(fsm, "PlayerTurn", f => f.GetComponent<HandlePlayerTurn>().activateChooseAttackState(), "AttackHasBeenChosen", "ChooseEnemy");
        state(fsm, "ChooseEnemy", f => f.GetComponent<HandlePlayerTurn>().activateChooseEnemyState(), "Attack", "Attack", "Heal", "Heal");
        state(fsm, "Attack", f =>
        {
            CameraBehaviour c = f.GetComponent<CameraBehaviour>();
            c.activateEnemyCamera(f.GetComponent<HandlePlayerTurn>().enemyIndex, c.getActiveCamera());
            f.gameObject.SendMessage("applyDamageToEnemy");
        }, "FINISHED", "EnemyTurn");
        state(fsm, "Heal", f => f.gameObject.SendMessage("applyHealToPlayer"), "FINISHED", "EnemyTurn");
        state(fsm, "EnemyTurn", f =>
        {
            CameraBehaviour c = f.GetComponent<CameraBehaviour>();
            c.activateOverLookCamera(c.getActiveCamera());
            f.GetComponent<HandleEnemyTurn>().initializeTurn(f.GetComponent<BattleStats>().getEnemiesSpawned());
        }, "FINISHED", "PlayerTurn");

        GameObject player = make("Player", 0, 0, 0, null);
        player.tag = "Player";
        PlayerStats stats = player.AddComponent<PlayerStats>();
        stats.specialAttack = make("SpecialAttack", 0, 0, 0, player);
        stats.specialAttack.AddComponent<AttackStats>().type = "Special";
        stats.meleeAttack = make("MeleeAttack", 0, 0, 0, player);
        stats.meleeAttack.AddComponent<AttackStats>().type = "Melee";
        stats.defensiveAbility = make("HealAbility", 0, 0, 0, player);
        stats.defensiveAbility.AddComponent<HealAbilityStats>();
        player.AddComponent<PlayerDamageController>();
        player.AddComponent<FightingPlayer>().controller = controller;
        make("Model", 0, 0, 0, player).AddComponent<Animator>();
        new GameObject("SelectionMarker");
    }

    static GameObject enemyPrefab(string name, string type)
    {
        // The prefab is out of the scene before its components are added, so they run only in
        // copies made by Instantiate.
        GameObject enemy = Engine.prefab(new GameObject(name));
        enemy.AddComponent<EnemyStats>().Type = type;
        enemy.AddComponent<EnemyDamageHandler>();
        enemy.AddComponent<Animator>();
        return enemy;
    }

    // Every battle camera is tagged MainCamera; only the enabled one is Camera.main.
    static Camera camera(string name, Vector3 position, Vector3 lookAt)
    {
        GameObject o = make(name, position.x, position.y, position.z, null);
        o.tag = "MainCamera";
        o.transform.LookAt(lookAt);
        Camera c = o.AddComponent<Camera>();
        c.enabled = false;
        return c;
    }

    static void state(PlayMakerFSM fsm, string name, Action<PlayMakerFSM> actions, params string[] transitions)
    {
        PlayMakerFSM.State s = new PlayMakerFSM.State();
        s.name = name;
        s.actions = actions;
        // Arguments come as event and target pairs: ("FINISHED", "PlayerTurn") maps FINISHED to
        // PlayerTurn; a repeated event keeps the last pair, and an odd count throws.
        for (int i = 0; i < transitions.Length; i += 2)
        {
            s.transitions[transitions[i]] = transitions[i + 1];
        }
        fsm.states.Add(s);
    }

    static GameObject make(string name, float x, float y, float z, GameObject parent)
    {
        GameObject o = new GameObject(name);
        o.transform.position = new Vector3(x, y, z);
        // The test uses Object's bool conversion, so a null or destroyed parent leaves the object
        // at the root.
        o.transform.parent = parent ? parent.transform : null;
        return o;
    }

    static T add<T>(string name) where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }
}
