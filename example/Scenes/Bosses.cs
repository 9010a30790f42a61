// The boss level (level 7) of each world: Level's builder calls Build after the shared scene is made.
// The arena is x -4..20 on the flat ground (y 0), walled at both ends and closed at y 10 (stray shots end
// there); the hero starts at the BeginPoint (x 0).
// World 1: BossTenshinhan, 2: BossPicollo, 3: BossVegeta, 4: Boss4; any other world (e.g. 5, which the save
// code opens after world 4) gets the generic BossAI, beaten by reaching the CheckPoint behind it.
using System.Globalization;
using System.Linq;
using UnityEngine;
using PathologicalGames;

namespace Scenes
{
	public static class Bosses
	{
		public const float Left = -4, Right = 20;

		/// <summary>
		/// Adds the boss level's objects; its prefabs go into Level.Pool.prefabs.
		/// </summary>
		public static void Build(int world)
		{
			HpBoss();
			Prefabs();
			foreach (float x in new[] { Left, Right })
				Thing("Wall", x, 0, 0.4f, 12, false, Tags.UNTAGGED, Level.GroundLayer);
			Thing("Ceiling", (Left + Right) / 2, 10, Right - Left, 0.4f, false, Tags.UNTAGGED, Level.GroundLayer);
			Level.CameraBox.transform.position = new Vector3((Left + Right) / 2, 0, 0);
			Level.CameraBox.size = new Vector2(Right - Left, 20);

			switch (world)
			{
				case 1: Tenshinhan(); break;
				case 2: Picollo(); break;
				case 3: Vegeta(); break;
				case 4: Boss4(); break;
				default: Generic(); break;
			}
			Kit.Obj("BossView").AddComponent<BossView>();
		}

		/// <summary>
		/// The "HpBoss" resource LevelManager loads under "[UI]": the boss's avatar and its clipped bar.
		/// </summary>
		static void HpBoss()
		{
			GameObject go = new GameObject("HpBoss");
			BossHP hp = go.AddComponent<BossHP>();
			hp.avatar = Kit.Obj("Avatar", go.transform, -1, 0).AddComponent<tk2dSprite>();
			hp.avatar.SetSprite("boss_avatar");
			GameObject bar = Kit.Obj("Bar", go.transform);
			bar.AddComponent<tk2dSprite>().SetSprite("boss_hp_bar");
			hp.barChild = bar.AddComponent<tk2dClippedSprite>();
			Engine.RegisterResource("HpBoss", Engine.Prefab(go));
		}

		/// <summary>The minion of Picollo and BossAI (spawned by reference) and BossAI's two shots.</summary>
		static EnemyAI child;
		static Transform shot, wave;

		/// <summary>
		/// The bosses' shots, the beam pickup, the explosion effects and the child enemy.
		/// </summary>
		static void Prefabs()
		{
			var prefabs = Level.Pool.prefabs;
			shot = Bullet("[Bullet]Boss2", 0);
			wave = Bullet("[Bullet]Boss3", 0.3f); // runs along the ground: its box sits above its pivot
			prefabs.Add(shot);
			prefabs.Add(wave);
			foreach (string name in new[] { "[Bullet]Boss4", "[Bullet]Boss5", "[Bullet]Boss6", "[BulletBoss]Vegeta" })
				prefabs.Add(Bullet(name, 0));
			foreach (string name in new[] { "[Effect]Attack", "[Effect]Fire" })
			{
				GameObject effect = new GameObject(name);
				effect.AddComponent<tk2dSpriteAnimator>();
				effect.AddComponent<Explosion>().timeDestroy = 0.5f;
				prefabs.Add(Engine.Prefab(effect).transform);
			}
			GameObject beam = new GameObject("[Beam]");
			beam.AddComponent<tk2dSprite>().SetSprite("beam");
			Kit.Box(beam, 0.6f, 0.6f, true);
			beam.AddComponent<Beam>();
			prefabs.Add(Engine.Prefab(beam).transform);
			child = ChildEnemy();
		}

		/// <summary>A boss shot (no sprite: BossView counts the shots flying).</summary>
		static Transform Bullet(string name, float lift)
		{
			GameObject go = new GameObject(name) { tag = Tags.BULLET_ENEMY, layer = Level.HurtLayer };
			Rigidbody2D body = go.AddComponent<Rigidbody2D>();
			body.isKinematic = true;
			body.gravityScale = 0;
			Kit.Box(go, 0.5f, 0.4f, true).offset = new Vector2(0, lift);
			go.AddComponent<BulletBoss>();
			return Engine.Prefab(go).transform;
		}

		/// <summary>
		/// A flying minion (Fly_FollowTarget) that comes at the hero once it sees him within 10; one punch
		/// (40 HP) kills it.
		/// </summary>
		static EnemyAI ChildEnemy()
		{
			GameObject go = new GameObject("[Enemy]Child") { tag = Tags.ENEMY, layer = Level.HurtLayer };
			Kit.Box(go, 0.8f, 0.8f, true).offset = new Vector2(0, 0.4f);
			go.AddComponent<PlatformerMotor2D>();
			go.AddComponent<SkeletonAnimation>();
			go.AddComponent<MeshRenderer>();
			go.AddComponent<EnemyController2D>();
			go.AddComponent<TargetTracker>().range = Vector3.one * 10;
			GameObject bar = Kit.Obj("HPBar", go.transform, 0, 1.2f);
			EnemyHPBar hpBar = go.AddComponent<EnemyHPBar>();
			hpBar.barMain = bar;
			hpBar.barChild = bar.AddComponent<tk2dClippedSprite>();
			bar.SetActive(false);
			EnemyAI ai = go.AddComponent<EnemyAI>();
			ai.aiType = EnemyAIType.Fly_FollowTarget;
			ai.shootType = EnemyShootType.Non_Shoot;
			ai.HP = 40;
			ai.speedFollow = 1.5f;
			ai.isDebug = false;
			ai.walkAnimation = "fly";
			ai.idleAnimation = "fly";
			ai.deathAnimation = "death";
			ai.gunTip = Kit.Obj("GunTip", go.transform, -0.5f, 0.4f).transform;
			ai.fightTip = Kit.Obj("FightTip", go.transform, -0.5f, 0.4f);
			ai.fightTip.SetActive(false);
			return Engine.Prefab(go).GetComponent<EnemyAI>();
		}

		static GameObject Thing(string name, float x, float y, float w, float h, bool trigger, string tag, int layer = 0)
		{
			GameObject go = Kit.Obj(name, null, x, y);
			go.tag = tag;
			go.layer = layer;
			Kit.Box(go, w, h, trigger).offset = new Vector2(0, h / 2);
			return go;
		}

		static Transform Point(string name, float x, float y)
		{
			return Kit.Obj(name, null, x, y).transform;
		}

		/// <summary>
		/// A boss body, 1.2 x 1.8 on its pivot, with the motor it stops, its skeleton and its gun tip; every
		/// animation field is named after itself ("fire", "hit", ...).
		/// </summary>
		static T Body<T>(string name, float x, float y, float hp, float tipX) where T : EnemyBase
		{
			GameObject go = Thing(name, x, y, 1.2f, 1.8f, true, Tags.ENEMY);
			Rigidbody2D body = go.AddComponent<Rigidbody2D>();
			body.isKinematic = true;
			body.gravityScale = 0;
			go.AddComponent<PlatformerMotor2D>();
			go.AddComponent<SkeletonAnimation>();
			go.AddComponent<MeshRenderer>();
			T boss = go.AddComponent<T>();
			boss.HP = hp;
			boss.attack = 1;
			boss.bulletSpeed = 5;
			foreach (string anim in new[] { "fire", "walk", "jump", "idle", "death", "hit", "defiant" })
				typeof(T).GetField(anim + "Animation").SetValue(boss, anim);
			typeof(T).GetField("gunTip").SetValue(boss, Kit.Obj("GunTip", go.transform, tipX, 0.8f).transform);
			return boss;
		}

		static GameObject Fire(EnemyBase boss)
		{
			GameObject fire = Kit.Obj("FireBoss", boss.transform);
			fire.AddComponent<tk2dSprite>().SetSprite("fire_aura");
			fire.SetActive(false);
			return fire;
		}

		static void Tenshinhan()
		{
			BossTenshinhan boss = Body<BossTenshinhan>("Tenshinhan", 12, 0, 200, -0.51f);
			boss.pointStand1 = Point("PointStand1", 12, 0);
			boss.pointStand2 = Point("PointStand2", 6, 0);
			boss.pointFly = Point("PointFly", 9, 4);
			boss.pointBullet1 = Point("PointBullet1", 4, 5);
			boss.pointBullet2 = Point("PointBullet2", 14, 5);
			boss.FireBoss = Fire(boss);
			boss.fireRate = 0.5f;
			boss.numberShoot = 4;
			boss.timeSpawnBeam = 5;
			boss.numberStar = 1;
		}

		static void Picollo()
		{
			BossPicollo boss = Body<BossPicollo>("Picollo", 12, 0, 240, -1.03f);
			boss.pointStand1 = Point("PointStand1", 12, 0);
			boss.pointStand2 = Point("PointStand2", 6, 0);
			boss.pointStand3 = Point("PointStand3", 16, 0);
			boss.pointFly = Point("PointFly", 9, 4);
			boss.pointIdle = Point("PointIdle", 15, 3);
			boss.pointBullet1 = Point("PointBullet1", 18, 6); // its drops spread left
			boss.pointBullet2 = Point("PointBullet2", 1, 6); // its drops spread right
			boss.FireBoss = Fire(boss);
			boss.fireRate = 0.5f;
			boss.numberShoot = 4;
			boss.timeSpawnBeam = 5;
			boss.timeSpawnEnemy = 6;
			boss.enemies = new System.Collections.Generic.List<EnemyAI> { child };
			boss.numberStar = 2;
		}

		static void Vegeta()
		{
			BossVegeta boss = Body<BossVegeta>("Vegeta", 16, 0, 280, -0.51f);
			boss.stand1 = Point("Stand1", 16, 0); // right end: its volley goes left
			boss.stand2 = Point("Stand2", 9, 0);
			boss.stand3 = Point("Stand3", 3, 0); // left end: its volley goes right
			boss.fly1 = Point("Fly1", 4, 4);
			boss.fly2 = Point("Fly2", 9, 5);
			boss.fly3 = Point("Fly3", 14, 4);
			boss.bullet_point = Point("BulletPoint", 9, 7);
			boss.FireBoss = Fire(boss);
			boss.fireRate = 0.5f;
			boss.numberShoot = 4;
			boss.timeShootFollow = 4;
			boss.timeSpawnBeam = 5;
			boss.numberStar = 3;
		}

		static void Boss4()
		{
			Boss4 boss = Body<Boss4>("Boss4", 9, 1, 320, -1.03f);
			// Hovering points low enough for a punch to reach the body, and the two ground points.
			boss.points = new[] { Point("Point1", 4, 1), Point("Point2", 9, 1.5f), Point("Point3", 14, 1) }.ToList();
			boss.pointDowns = new[] { Point("PointDown1", 6, 0), Point("PointDown2", 12, 0) }.ToList();
			boss.pointGrass = new[] { Point("PointGrass1", 1, 0), Point("PointGrass2", 17, 0) }.ToList();
			boss.pointBeam = new[] { Point("PointBeam1", 3, 0), Point("PointBeam2", 15, 0) }.ToList();
			boss.fireRate = 0.5f;
			boss.timeSpawnBeam = 5;
			boss.numberStar = 4;
		}

		/// <summary>
		/// BossAI: shoots every 1.5 s while the hero is not within 3 of it, jumps over most beams it sees
		/// (ratioExp 30), spawns a minion every 6 s; a beam pickup lies on the way and the CheckPoint behind it.
		/// </summary>
		static void Generic()
		{
			BossAI boss = Body<BossAI>("BossAI", 10, 0, 160, -1.03f);
			boss.GetComponent<PlatformerMotor2D>().jumpHeight = 2.5f;
			boss.gameObject.AddComponent<EnemyController2D>();
			boss.gameObject.AddComponent<TargetTracker>().range = Vector3.one * 3;
			boss.fightTip = Kit.Obj("FightTip", boss.transform, -1, 0.8f);
			boss.fightTip.SetActive(false);
			boss.collideLayerMask = 1 << Level.GroundLayer;
			boss.bullets = new[] { shot, wave }.Select(t => t.GetComponent<BulletBoss>()).ToList();
			boss.timeShoot = 1.5f;
			boss.timeTeleportMin = 3;
			boss.timeTeleportMax = 5;
			boss.spawnChildEnemy = true;
			boss.timeSpawn = 6;
			boss.enemies = new System.Collections.Generic.List<EnemyAI> { child };
			boss.ratioExp = 30;
			Thing("Beam", 3, 0.3f, 0.6f, 0.6f, true, Tags.UNTAGGED).AddComponent<Beam>();
			Thing("CheckPoint", 18, 0, 1, 3, true, Tags.CHECK_POINT).AddComponent<CheckPoint>();
		}
	}

	/// <summary>
	/// What the screen shows of the boss: its place, HP, the bar's fill and facing, and the boss shots
	/// flying, as an OnGUI label that `show` prints.
	/// </summary>
	public class BossView : MonoBehaviour
	{
		static string F(float v) { return v.ToString("0.0#", CultureInfo.InvariantCulture); }

		void OnGUI()
		{
			EnemyBase boss = FindObjectsOfType<EnemyBase>().FirstOrDefault(e => !(e is EnemyAI));
			if (boss == null) return;
			BossHP bar = FindObjectOfType<BossHP>();
			Vector3 p = boss.transform.position;
			GUI.Label(new Rect(0, 620, 960, 20), "boss " + boss.name + " " + F(p.x) + "," + F(p.y) + " hp " + boss.HP
				+ " bar " + (bar == null ? "none" : F(bar.barChild.ClipRect.width)) + " facing " + (boss.FlipFace ? "right" : "left")
				+ " shots " + FindObjectsOfType<BulletBoss>().Length, GUI.skin.label);
		}
	}
}
