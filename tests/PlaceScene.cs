using System;
using UnityEngine;
using UnityEngine.SceneManagement;

// Boots as the game does (overlay, then the menu with DataControl) and loads a place built as its
// scene file would hold it; build adds a test's own objects in the same handler. Any scene other
// than the boot, menu, endgameview and boxview is a place and is built again when loaded again.
public class PlaceScene
{
    public UINoDestroy ui;
    public SwitchScene ground;
    public GameObject playerSpawn, enemySpawn, killCollider, monk, weapon, shield;
    public Player player;
    public PlayerWeapon wpn;
    public PlayerShield shd;

    public static PlaceScene Load(string place = "Longroad", Action<PlaceScene> build = null)
    {
        PlaceScene p = new PlaceScene();
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name == Host.FirstScene) p.ui = Host.BuildOverlay();
            else if (scene.name == "menu") Host.BuildMenu();
            else if (scene.name != "endgameview" && scene.name != "boxview") { p.Build(); build?.Invoke(p); }
        };
        SceneManager.LoadScene(Host.FirstScene);
        EngineLoop.Run(0.1f);
        SceneManager.LoadScene(place);
        EngineLoop.Frame();
        EngineLoop.Frame();
        return p;
    }

    public static GameObject Solid(string name, params Type[] types)
    {
        GameObject go = new GameObject(name, types);
        go.AddComponent<BoxCollider2D>();
        return go;
    }

    void Build()
    {
        ground = Solid("GroundCollider").AddComponent<SwitchScene>();
        playerSpawn = new GameObject("PlayerSpawn");
        playerSpawn.transform.position = new Vector3(-6f, -2f, 0f);
        enemySpawn = new GameObject("EnemySpawn");
        enemySpawn.transform.position = new Vector3(9f, -2f, 0f);
        killCollider = Solid("EnemyKillCollider");

        GameObject prefab = new GameObject("Monk(player)");
        GameObject m = Host.Child(prefab, "Monk", typeof(Rigidbody2D), typeof(Animator), typeof(BoxCollider2D), typeof(Player));
        m.tag = "User";
        GameObject w = Host.Child(prefab, "weapon", typeof(Animation), typeof(SpriteRenderer), typeof(BoxCollider2D));
        PlayerWeapon pw = w.AddComponent<PlayerWeapon>();
        pw.hitParticle = Host.Child(w, "hit", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        pw.stuckParticle = Host.Child(w, "stuck", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        pw.fTO = m;
        w.AddComponent<PlayerWeaponIni>();
        Host.Child(prefab, "shield", typeof(Animation), typeof(BoxCollider2D), typeof(PlayerShield));
        Resources.Add("Monk(player)", prefab);

        GameObject pl = UnityEngine.Object.Instantiate(prefab, playerSpawn.transform.position, playerSpawn.transform.rotation);
        monk = pl.transform.GetChild(0).gameObject;
        weapon = pl.transform.GetChild(1).gameObject;
        shield = pl.transform.GetChild(2).gameObject;
        player = monk.GetComponent<Player>();
        wpn = weapon.GetComponent<PlayerWeapon>();
        shd = shield.GetComponent<PlayerShield>();
    }
}
