// The pool's prefabs for MainGameScene: the hero, shots, effects, drops, box shards, coin decor and the
// enemies' and traps' bullets (named as the game spawns them).
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

namespace Scenes
{
	public static class LevelPrefabs
	{
		/// <summary>The enemies' bullet and the tree gun's (EnemyBase.bullet, TrapTreeGun.bullet).</summary>
		public static Transform EnemyBullet, TreeBullet;

		public static void Fill(List<Transform> prefabs)
		{
			prefabs.Add(Hero());
			prefabs.Add(Kame("[Bullet]Player1"));
			prefabs.Add(Kame("[Bullet]Player2"));
			foreach (string name in new[] { "[Effect]Star", "[Effect]Dust1", "[Effect]Dust2", "[Effect]Fire2" })
				prefabs.Add(Effect(name));
			prefabs.Add(Drop<Coin>("[CoinsBox]", "coin"));
			prefabs.Add(Drop<Beam>("[BeamBox]", "beam"));
			prefabs.Add(Drop<Life>("[LifeBox]", "life"));

			GameObject shard = new GameObject("[BreakBox]");
			shard.AddComponent<tk2dSprite>();
			shard.AddComponent<Rigidbody2D>();
			prefabs.Add(Engine.Prefab(shard).transform);

			GameObject decor = new GameObject("[CoinDecor]");
			decor.AddComponent<UISprite>().spriteName = "coin";
			prefabs.Add(Engine.Prefab(decor).transform);

			EnemyBullet = Bullet<BulletEnemy>("[Bullet]Enemy", Tags.BULLET_ENEMY, "bullet_enemy");
			prefabs.Add(EnemyBullet);
			TreeBullet = Bullet<BulletTreeGun>("[Bullet]TreeGun", Tags.TRAP, null);
			prefabs.Add(TreeBullet);
			GameObject stone = new GameObject("[Traps]StoneCircle") { tag = Tags.TRAP, layer = Level.HurtLayer };
			stone.AddComponent<Rigidbody2D>();
			Kit.Box(stone, 0.8f, 0.8f, true);
			prefabs.Add(Engine.Prefab(stone).transform);
		}

		/// <summary>
		/// "SongokuPlayer": the hero, 0.8 x 1.5 standing on his pivot, with his gun tip, punch box and dust.
		/// </summary>
		static Transform Hero()
		{
			GameObject go = new GameObject("SongokuPlayer") { tag = Tags.PLAYER, layer = Level.PlayerLayer };
			PlatformerMotor2D motor = go.AddComponent<PlatformerMotor2D>();
			motor.groundSpeed = 5;
			motor.jumpHeight = 2;
			go.AddComponent<SkeletonAnimation>();
			go.AddComponent<MeshRenderer>();
			Kit.Box(go, 0.8f, 1.5f, false).offset = new Vector2(0, 0.75f);
			Targetable target = go.AddComponent<Targetable>();

			SongokuController2D controller = go.AddComponent<SongokuController2D>();
			GameObject dust = Kit.Obj("Dust", go.transform);
			controller.dust = dust.AddComponent<tk2dSpriteAnimator>();
			dust.SetActive(false);

			Songoku hero = go.AddComponent<Songoku>();
			hero.songokuController2D = controller;
			hero.target = target;
			hero.gunTip = Kit.Obj("GunTip", go.transform, 0.6f, 0.8f).transform;
			hero.layerCollideHurts = 1 << Level.HurtLayer;
			hero.layerCollidePlatformMove = 1 << Level.PlatformLayer;
			GameObject punch = Kit.Obj("BoxFighting", go.transform, 0.7f, 0.75f);
			punch.tag = Tags.BOX_FIGHTING;
			punch.layer = Level.PlayerLayer;
			Kit.Box(punch, 0.8f, 1, true);
			punch.AddComponent<SongokuBoundingBox>();
			punch.SetActive(false);
			hero.boxFighting = punch;

			hero.shootAnimation = "shoot_lv1";
			hero.fightAnimation = new[] { "punch1_lv1", "punch2_lv1" };
			hero.walkAnimation = "walk_lv1";
			hero.jumpAnimation = "jump_lv1";
			hero.idleAnimation = "idle_lv1";
			hero.deathAnimation = "death";
			hero.saiyanAnimation = "saiyan";
			hero.hitAnimation = "hit_lv1";
			hero.eatBloodAnimation = "eat_blood";
			return Engine.Prefab(go).transform;
		}

		/// <summary>The hero's beam: a moving trigger that bosses can see (Targetable).</summary>
		static Transform Kame(string name)
		{
			Transform t = Bullet<BulletKame>(name, Tags.BULLET_PLAYER, "kame");
			t.gameObject.AddComponent<Targetable>();
			return t;
		}

		static Transform Bullet<T>(string name, string tag, string sprite) where T : BulletBase
		{
			GameObject go = new GameObject(name) { tag = tag };
			if (tag != Tags.BULLET_PLAYER) go.layer = Level.HurtLayer;
			if (sprite != null) go.AddComponent<tk2dSprite>().SetSprite(sprite);
			Rigidbody2D body = go.AddComponent<Rigidbody2D>();
			body.isKinematic = true;
			body.gravityScale = 0;
			Kit.Box(go, 0.5f, 0.4f, true);
			go.AddComponent<T>();
			return Engine.Prefab(go).transform;
		}

		static Transform Effect(string name)
		{
			GameObject go = new GameObject(name);
			go.AddComponent<tk2dSpriteAnimator>();
			go.AddComponent<Explosion>().timeDestroy = 0.5f;
			return Engine.Prefab(go).transform;
		}

		/// <summary>
		/// A reward that a box or an enemy drops: Drop() makes its first collider solid and throws it; the
		/// second one stays a trigger, for the hero to pick it up.
		/// </summary>
		static Transform Drop<T>(string name, string sprite) where T : ItemBase
		{
			GameObject go = new GameObject(name);
			go.AddComponent<tk2dSprite>().SetSprite(sprite);
			Rigidbody2D body = go.AddComponent<Rigidbody2D>();
			body.isKinematic = true;
			body.gravityScale = 0;
			Kit.Box(go, 0.6f, 0.6f, false);
			Kit.Box(go, 0.6f, 0.6f, true);
			go.AddComponent<T>();
			return Engine.Prefab(go).transform;
		}
	}
}
