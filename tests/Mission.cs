// Test helper: a mission scene as the game holds it: gg (gg_s with a trigger collider, its mesh,
// barrier and laser), the camera, the engines, the HUD objects and the prefabs gg_s names.
using System;
using System.Linq;
using UnityEngine;

public abstract class MissionTest : EngineTest
{
    /// <summary>
    /// Assigned only inside the load callback in Mission, so it is null until Mission (or Quiet)
    /// has loaded the scene, and it is replaced on each load.
    /// </summary>
    protected gg_s gg;

    /// <summary>
    /// SetParent with worldPositionStays false keeps the new child's local position at zero, so the
    /// child sits at the parent's origin and moves with it.
    /// </summary>
    protected static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    /// <summary>
    /// Each HUD object gets a pgs component before the requested script is added, and the returned
    /// value is that script rather than the pgs.
    /// </summary>
    protected static T Hud<T>(string name) where T : MonoBehaviour
    {
        var hud = new GameObject(name);
        // In a corner, away from the mouse in the middle of the screen.
        hud.AddComponent<pgs>().ImageSettings.screen_side = TextAnchor.UpperLeft;
        return hud.AddComponent<T>();
    }

    /// <summary>
    /// Returns count blank 1x1 textures named frame0 upward; for example, Frames(12) yields frame0
    /// to frame11.
    /// </summary>
    protected static Texture2D[] Frames(int count) => Enumerable.Range(0, count).Select(i => new Texture2D(1, 1) { name = "frame" + i }).ToArray();

    /// <summary>
    /// Gives the bullet prefab a bullet1_s whose exp field points at a prefab named bullet_exp.
    /// </summary>
    protected static GameObject Bullet(string name)
    {
        var bullet = Prefab(name);
        bullet.AddComponent<bullet1_s>().exp = Prefab("bullet_exp");
        return bullet;
    }

    // Loads scene (scene1 unless told) holding gg and what gg_s looks up; more adds the rest.
    protected void Mission(string scene = "scene1", System.Action more = null)
    {
        // The prefabs are built before Load, and only the scene objects are created inside its
        // callback.
        var rocket = Prefab("rocket");
        var rocketScript = rocket.AddComponent<rocket_s>();
        rocketScript.mesh = Child(rocket, "rocket_mesh");
        rocketScript.exp = Prefab("rocket_exp");
        var electro = Prefab("electro");
        var electroScript = electro.AddComponent<electro_s>();
        electroScript.exp = Prefab("electro_exp");
        electroScript.sound_electro_exp = Prefab("sound_electro_exp");
        var lighting = Prefab("lighting");
        var lightingScript = lighting.AddComponent<lighting_s>();
        lightingScript.mesh = Child(lighting, "bolt");
        lightingScript.mesh.AddComponent<Renderer>();
        lightingScript.eff = Child(lighting, "spark");
        electroScript.lighting = lighting;
        var bomb = Prefab("bomb");
        var bombScript = bomb.AddComponent<bomb_s>();
        bombScript.mesh = Child(bomb, "bomb_mesh");
        bombScript.mesh.AddComponent<Renderer>();
        var message = Prefab("bonus_message");
        message.AddComponent<pgs>();
        message.AddComponent<bonus_message_s>();
        // The order here must match the tuple assignment in the callback: bullets[3] becomes
        // gg.bullet5, because there is no bullet4.
        var bullets = new[] { "bullet1", "bullet2", "bullet3", "bullet5", "bullet6", "bullet7", "bullet8" }.Select(Bullet).ToArray();
        var black = Prefab("black_screen");
        black.AddComponent<pgs>();
        black.AddComponent<black_screen_s>();
        var failed = Prefab("mission_failed");
        failed.AddComponent<pgs>();

        Load(scene, () =>
        {
            // A camera 40 up and 40 back, pitched down 45 degrees, looks straight at the world
            // origin.
            var camera = new GameObject("camera").AddComponent<Camera>();
            camera.transform.position = new Vector3(0, 40, -40);
            camera.transform.rotation = Quaternion.Euler(45, 0, 0);
            // Empty objects whose names gg_s looks up when the scene starts.
            new GameObject("engine1");
            new GameObject("engine2");
            Hud<gui_barrier_s>("gui_barrier");
            Hud<gui_bomb_s>("gui_bomb");
            Hud<gui_repair_s>("gui_repair");
            var hp = Hud<hp_bar_s>("hp_bar");
            hp.frames = Frames(12);
            hp.life = 3;

            var body = new GameObject("gg");
            // A trigger collider on the ship body.
            body.AddComponent<SphereCollider>().isTrigger = true;
            gg = body.AddComponent<gg_s>();
            gg.mesh = Child(body, "gg_mesh");
            gg.laser_obj = Child(body, "laser");
            // The beam child sits 10 ahead of gg, and its 20-long box spans local z from -10 to 10
            // around that point, so it covers z 0 to 20 in front of the ship.
            gg.laser_obj.transform.localPosition = new Vector3(0, 0, 10);
            var beam = gg.laser_obj.AddComponent<BoxCollider>();
            beam.isTrigger = true;
            beam.size = new Vector3(1, 1, 20);
            gg.laser_obj.AddComponent<Renderer>();
            gg.laser_obj.AddComponent<laser_trigger_s>();
            gg.laser_obj.AddComponent<laser_beem_s>().sound_laser = Prefab("sound_laser");
            // The laser and the barrier below both start inactive.
            gg.laser_obj.SetActive(false);
            var barrier = new GameObject("barrier");
            var barrierScript = barrier.AddComponent<barrier_s>();
            barrierScript.mesh1 = Child(barrier, "barrier_mesh1");
            barrierScript.mesh2 = Child(barrier, "barrier_mesh2");
            barrierScript.my_light = Child(barrier, "barrier_light");
            barrier.SetActive(false);
            gg.barrier = barrier;
            (gg.bullet1, gg.bullet2, gg.bullet3, gg.bullet5, gg.bullet6, gg.bullet7, gg.bullet8) =
                (bullets[0], bullets[1], bullets[2], bullets[3], bullets[4], bullets[5], bullets[6]);
            gg.rocket = rocket;
            gg.electro = electro;
            gg.bomb = bomb;
            gg.repair_eff = Prefab("repair_eff");
            gg.bonus_message = message;
            gg.exp = Prefab("gg_exp");
            gg.black_screen = black;
            gg.mission_failed = failed;
            gg.sound_shot = Prefab("sound_shot");
            gg.sound_rocket = Prefab("sound_rocket");
            gg.sound_bonus = Prefab("sound_bonus");
            gg.sound_electro = Prefab("sound_electro");
            gg.sound_damage = Prefab("sound_damage");
            // Runs last, after every gg field is set, so additions can read or change the finished
            // ship.
            more?.Invoke();
        });
    }

    // A still enemy1_s target with a wide collider.
    protected static enemy1_s Target(Vector3 at, int hp = 100000, string name = "target")
    {
        // The prefab is tagged tag_enemy and gets a radius-2 sphere. The returned script belongs
        // to the instance placed at the given position, not to the prefab.
        var prefab = Prefab(name, "tag_enemy");
        prefab.AddComponent<SphereCollider>().radius = 2;
        var enemy = prefab.AddComponent<enemy1_s>();
        enemy.hp = hp;
        enemy.mesh_textured = Child(prefab, "textured");
        enemy.mesh_textured.AddComponent<Renderer>();
        enemy.exp = Prefab(name + "_exp");
        enemy.bullet = Prefab("enemy_bullet");
        return UnityEngine.Object.Instantiate(prefab, at, Quaternion.identity).GetComponent<enemy1_s>();
    }

    /// <summary>
    /// One texture shared by every generated mesh child, so tests can compare a drawn or read
    /// texture against it.
    /// </summary>
    protected static readonly Texture2D Skin = new Texture2D(1, 1);

    // A prefab of the kind, with what its script's fields name: a mesh with an Animation, a
    // textured mesh, effects, clips (1 s each), and prefabs tagged with their field's name.
    protected static GameObject Kind(Type type, string name = null, string tag = "tag_enemy")
    {
        // Fields are filled by reflection, and only public fields declared on the given type
        // itself are set, not inherited ones. The first matching rule wins for each field. For
        // example, a GameObject field named sound_exp starts with sound, so it becomes a separate
        // prefab named Type.sound_exp. A field named mesh_textured contains mesh, so it becomes a
        // child.
        var prefab = Prefab(name ?? type.Name, tag);
        prefab.AddComponent<SphereCollider>().radius = 1;
        var script = prefab.AddComponent(type);
        foreach (var f in type.GetFields().Where(f => f.DeclaringType == type))
        {
            // Every clip is one second long and named after its field.
            if (f.FieldType == typeof(AnimationClip)) f.SetValue(script, new AnimationClip { name = f.Name, length = 1 });
            else if (f.FieldType == typeof(ParticleEmitter)) f.SetValue(script, Child(prefab, f.Name).AddComponent<ParticleEmitter>());
            else if (f.FieldType == typeof(GameObject) && !f.Name.StartsWith("sound") && new[] { "mesh", "eff", "laser", "point" }.Any(f.Name.Contains))
            {
                // A mesh, effect, laser or point child carries a Renderer textured with Skin, a
                // ParticleEmitter that does not emit, and an Animation holding an "Idle 01" clip.
                var child = Child(prefab, f.Name);
                child.AddComponent<Renderer>().material.mainTexture = Skin;
                child.AddComponent<ParticleEmitter>().emit = false;
                child.AddComponent<Animation>().AddClip(new AnimationClip { length = 1 }, "Idle 01");
                f.SetValue(script, child);
            }
            else if (f.FieldType == typeof(GameObject) && f.Name != "part") f.SetValue(script, Prefab(prefab.name + "." + f.Name));
            else if (f.Name == "hp") f.SetValue(script, Convert.ChangeType(100, f.FieldType));
        }
        // Any other GameObject field except part becomes its own prefab named after the kind and
        // the field, which is the name that Made counts. A field named hp gets 100, converted to
        // whatever numeric type the field has.
        return prefab;
    }

    protected static T Spawn<T>(GameObject prefab, Vector3 at, float speed = 0) where T : MonoBehaviour
    {
        // Instantiates the prefab and returns the instance's script, not the prefab's.
        var script = UnityEngine.Object.Instantiate(prefab, at, Quaternion.identity).GetComponent<T>();
        // The is-var pattern always matches, so the null check alone decides whether the type has
        // a public speed field to set.
        if (typeof(T).GetField("speed") is var f && f != null) f.SetValue(script, speed);
        return script;
    }

    // gg stays still, and with weapon level 0 its gun fires nothing.
    protected void Quiet(string scene = "scene1", System.Action more = null)
    {
        // Puts the mouse at the centre of the screen before the mission loads.
        MouseAt(640, 360);
        PlayerPrefs.SetInt("svi_weapon", -1);
        Mission(scene, more);
    }

    protected T Spawn<T>(Vector3 at, float speed = 0, string tag = "tag_enemy") where T : MonoBehaviour
    {
        // Loads a quiet mission first, so the kind prefab and its spawned copy are created in the
        // freshly loaded scene.
        Quiet();
        return Spawn<T>(Kind(typeof(T), null, tag), at, speed);
    }

    // Copies of the prefab in field of kind T.
    protected static int Made<T>(string field) => Count(typeof(T).Name + "." + field);

    /// <summary>
    /// Reads the mesh_textured field by reflection and returns its renderer's main texture. For a
    /// kind built by Kind, this starts out as Skin.
    /// </summary>
    protected static Texture Texture(MonoBehaviour enemy) =>
        ((GameObject)enemy.GetType().GetField("mesh_textured").GetValue(enemy)).GetComponent<Renderer>().material.mainTexture;
}
