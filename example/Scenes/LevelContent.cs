// The objects of levels 1-6, along x on flat ground (y 0) so that the hero meets them one after another:
// pickups and helpers (x 3-41, a life at 63), one enemy of each EnemyAIType (55-237), one trap of each Trap class (252-396),
// the AreaDeath strip (406) and the CheckPoint (414). Things stand on their pivot (their box's bottom).
using UnityEngine;
using Holoville.HOTween.Path;
using PathologicalGames;

namespace Scenes
{
	public static class LevelContent
	{
		/// <summary>
		/// Start x of each section. The enemies sit 14 apart, so the fourteenth stands at 55 + 13 ×
		/// 14 = 237. The traps sit 8 apart, so the nineteenth stands at 252 + 18 × 8 = 396. Pickups
		/// also places a Life at Enemies + 8 = 63.
		/// </summary>
		public const float Enemies = 55, Traps = 252, AreaDeath = 406, CheckPoint = 414;

		/// <summary>
		/// Each section works from its own start x and not from what the others placed, so the five
		/// calls don't depend on each other's order.
		/// </summary>
		public static void Build()
		{
			Pickups();
			EnemyRow();
			TrapRow();
			// Thing puts the bottom of the box on the pivot, so this 0.6-tall strip spans y -0.4
			// to 0.2, just across the ground line.
			Thing("AreaDeath", AreaDeath, -0.4f, 2, 0.6f, true, Tags.AREA_DEATH);
			// The `global::` prefix is needed because the float constant CheckPoint in this class
			// hides the CheckPoint type. The trigger is 1 wide and covers y 0 to 3.
			Thing("CheckPoint", CheckPoint, 0, 1, 3, true, Tags.CHECK_POINT).AddComponent<global::CheckPoint>();
		}

		static Vector3 V(float x, float y) { return new Vector3(x, y, 0); }

		/// <summary>
		/// Every placed object goes through here. The object is created at (x, y) and given its tag
		/// and layer. Its w × h box gets the offset (0, h / 2), which lifts the box so its bottom
		/// edge is the pivot. For example, h 1.2 gives offset 0.6 and a box from y to y + 1.2.
		/// </summary>
		static GameObject Thing(string name, float x, float y, float w, float h, bool trigger, string tag = Tags.UNTAGGED, int layer = 0)
		{
			GameObject go = Kit.Obj(name, null, x, y);
			go.tag = tag;
			go.layer = layer;
			Kit.Box(go, w, h, trigger).offset = new Vector2(0, h / 2);
			return go;
		}

		/// <summary>
		/// A hurting trigger: tagged TRAP on Level.HurtLayer, the layer that the hero's
		/// layerCollideHurts mask in LevelPrefabs selects.
		/// </summary>
		static GameObject Hazard(string name, float x, float y, float w, float h)
		{
			return Thing(name, x, y, w, h, true, Tags.TRAP, Level.HurtLayer);
		}

		/// <summary>
		/// Each call adds a new HOPath component. An object used twice gets two of them, and
		/// TrapColumnEye puts its two paths on two different objects.
		/// </summary>
		static HOPath Path(GameObject go, params Vector3[] points)
		{
			HOPath path = go.AddComponent<HOPath>();
			path.Points = points;
			return path;
		}

		static void Pickups()
		{
			// Three coins at x 3, 4 and 5 (3 + i), named Coin1 to Coin3 from i + 1, and raised 0.3
			// off the ground.
			for (int i = 0; i < 3; i++) Thing("Coin" + (i + 1), 3 + i, 0.3f, 0.6f, 0.6f, true).AddComponent<Coin>();
			Thing("Beam", 8, 0.3f, 0.6f, 0.6f, true).AddComponent<Beam>();

			// A 1 × 1 trigger tagged BOX, given reward counts of 2 coins, 1 beam and 1 life.
			Box box = Thing("Box", 12, 0, 1, 1, true, Tags.BOX).AddComponent<Box>();
			box.prefix = "box";
			box.rewardCoin = 2;
			box.rewardBeam = 1;
			box.rewardLife = 1;

			// At y -0.2 with a 0.4-tall box, the pad spans -0.2 to 0.2, across the ground line.
			// Its empty Sprite child is the transform that spriteJumpPop gets.
			GameObject pad = Thing("JumpPop", 16, -0.2f, 1.2f, 0.4f, true);
			JumpPop jump = pad.AddComponent<JumpPop>();
			jump.jumpHeight = 4;
			jump.spriteJumpPop = Kit.Obj("Sprite", pad.transform).transform;

			Thing("TableHelp", 20, 0, 2, 2, true).AddComponent<TableHelp>().message = "Press S or the punch button to punch";

			// The Begin and End children sit 1 to each side and 0.5 up from the turtle. As with
			// every mask here, a layer index n becomes the single-bit mask 1 << n.
			GameObject turtle = Thing("Supporter", 25, 0, 2, 2, true);
			turtle.AddComponent<SkeletonAnimation>();
			Supporter supporter = turtle.AddComponent<Supporter>();
			supporter.sType = SupporterEnum.Kame;
			supporter.message = "Pick up beams, then fire with A";
			supporter.idle = "idle";
			supporter.meet = "meet";
			supporter.begin = Kit.Obj("Begin", turtle.transform, -1, 0.5f).transform;
			supporter.end = Kit.Obj("End", turtle.transform, 1, 0.5f).transform;
			supporter.playerMask = 1 << Level.PlayerLayer;

			// Both platforms get the same 5-long path along x and speed 3. They differ only in
			// move type and timeStart, which is 0 for the waiting one and 1 for the automatic one.
			Platform("PlatformWait", 31, PlatformMoveType.MoveDetectPlayer, 0);
			Platform("PlatformAuto", 41, PlatformMoveType.AutoMove, 1);
			// A life past the first enemy, to make up for its hit.
			Thing("Life", Enemies + 8, 0.3f, 0.6f, 0.6f, true).AddComponent<Life>();
		}

		/// <summary>
		/// A floor piece the hero rides ("OneWay"): its box reaches just under his feet.
		/// </summary>
		static void Platform(string name, float x, PlatformMoveType type, float timeStart)
		{
			// At y -0.4 with height 0.5, the box spans -0.4 to 0.1. It is tagged ONEWAY on
			// PlatformLayer, the layer that the hero's layerCollidePlatformMove mask names.
			GameObject go = Thing(name, x, -0.4f, 2, 0.5f, true, Tags.ONEWAY, Level.PlatformLayer);
			PlatformMove move = go.AddComponent<PlatformMove>();
			move.type = type;
			move.speed = 3;
			move.timeStart = timeStart;
			move.path = Path(go, V(0, 0), V(5, 0));
			move.maskPlayer = 1 << Level.PlayerLayer;
		}

		static void EnemyRow()
		{
			// Every `x += 14` runs before the next enemy is made, so each enemy gets its own slot
			// at 55, 69, 83 and so on.
			float x = Enemies;
			// Walker walls off x ± 4 around a ground walker. With 14 between enemies, neighbouring
			// walls stay 6 apart; for example, the first pair ends at 59 and the next begins at
			// 65.
			Walker(Enemy(EnemyAIType.Walk_Only, EnemyShootType.Non_Shoot, x, 0), x);
			x += 14;
			// This enemy faces right, overriding the Left that Enemy sets. Its WalkZone trigger
			// stands at the same x.
			EnemyAI forever = Walker(Enemy(EnemyAIType.Walk_Forever, EnemyShootType.Non_Shoot, x, 0), x);
			forever.beginDirection = EnemyAI.BeginDirection.Right;
			Thing("WalkZone", x, 0, 1, 1, true, Tags.GAME_CONTROLLER); // it starts walking on entering it
			x += 14;
			Walker(Enemy(EnemyAIType.Walk_Fire, EnemyShootType.ShootStraight, x, 0), x);
			x += 14;
			// After Walker returns the enemy, its tracker range is cut from the 5 that Enemy gave
			// it down to 3.
			Walker(Enemy(EnemyAIType.Walk_FastAttack, EnemyShootType.Fighting, x, 0), x).GetComponent<TargetTracker>().range = Vector3.one * 3;
			x += 14;
			// The path enemy gets no walls. Its HOPath runs from (0, 0) to (-3, 0), toward the
			// coming hero.
			EnemyAI walkPath = Enemy(EnemyAIType.Walk_ByPath, EnemyShootType.Non_Shoot, x, 0);
			walkPath.path = Path(walkPath.gameObject, V(0, 0), V(-3, 0));
			x += 14;
			// The walking detector gets both walls and an attacker. The silent one below gets only
			// the attacker.
			Attacker(Walker(Enemy(EnemyAIType.Walk_Detected, EnemyShootType.Fighting, x, 0), x));
			x += 14;
			Attacker(Enemy(EnemyAIType.Slient_Detected, EnemyShootType.Fighting, x, 0));
			x += 14;
			Enemy(EnemyAIType.Slient_FireOneDirection, EnemyShootType.ShootCannon, x, 0);
			x += 14;
			Enemy(EnemyAIType.Slient_FireTwoDirection, EnemyShootType.ShootStraight, x, 0);
			x += 14;
			// Flyers stand at y 1.2. Because y > 0, Enemy also lowers their gun tip to 0.2 instead
			// of 0.6.
			Enemy(EnemyAIType.Fly_FollowTarget, EnemyShootType.Non_Shoot, x, 1.2f);
			x += 14;
			Enemy(EnemyAIType.Fly_FollowTargetAndFire, EnemyShootType.ShootFollow, x, 1.2f);
			x += 14;
			EnemyAI byPath = Enemy(EnemyAIType.Fly_ByPath, EnemyShootType.ShootStraight, x, 1.2f);
			byPath.path = Path(byPath.gameObject, V(0, 0), V(-3, 0));
			x += 14;
			Enemy(EnemyAIType.Fly_SlientOneDirection, EnemyShootType.ShootStraight, x, 1.2f);
			x += 14;
			Enemy(EnemyAIType.Fly_SlientTwoDirection, EnemyShootType.ShootFollow, x, 1.2f);
		}

		/// <summary>
		/// An enemy facing left (toward the coming hero), 1 x 1.2, 80 HP (two hits at power 40), dropping a
		/// coin; its tracker sees the hero 5 away. Walkers move at 1.5 a second, flyers keep still until
		/// their AI moves them.
		/// </summary>
		static EnemyAI Enemy(EnemyAIType type, EnemyShootType shoot, float x, float y)
		{
			// The object's name carries the enum name, for example "Enemy_Walk_Only". Its 1 × 1.2
			// trigger is tagged ENEMY on HurtLayer.
			GameObject go = Thing("Enemy_" + type, x, y, 1, 1.2f, true, Tags.ENEMY, Level.HurtLayer);
			go.AddComponent<PlatformerMotor2D>().groundSpeed = 1.5f;
			go.AddComponent<SkeletonAnimation>();
			go.AddComponent<MeshRenderer>();
			go.AddComponent<EnemyController2D>();
			go.AddComponent<TargetTracker>().range = Vector3.one * 5;

			// The HP bar child floats 1.6 above the pivot. Its Fill child holds the clipped sprite
			// that becomes barChild. The whole bar is left inactive when built.
			GameObject bar = Kit.Obj("HPBar", go.transform, 0, 1.6f);
			bar.AddComponent<tk2dSprite>().SetSprite("hp_bar_back");
			GameObject fill = Kit.Obj("Fill", bar.transform);
			fill.AddComponent<tk2dSprite>().SetSprite("hp_bar");
			EnemyHPBar hpBar = go.AddComponent<EnemyHPBar>();
			hpBar.barMain = bar;
			hpBar.barChild = fill.AddComponent<tk2dClippedSprite>();
			bar.SetActive(false);

			EnemyAI ai = go.AddComponent<EnemyAI>();
			ai.aiType = type;
			ai.shootType = shoot;
			ai.beginDirection = EnemyAI.BeginDirection.Left;
			ai.HP = 80;
			ai.attack = 1;
			ai.rewardCoin = 1;
			// LevelPrefabs.EnemyBullet stays null until LevelPrefabs.Fill has run, so Fill must
			// come before Build or every enemy gets a null bullet.
			ai.bullet = LevelPrefabs.EnemyBullet;
			ai.bulletSpeed = 4;
			ai.fireRateDelay = 1;
			ai.speedAttack = 2;
			ai.speedFollow = 1.5f;
			ai.speedPath = 3;
			ai.isDebug = false;
			ai.groundLayerMask = 1 << Level.GroundLayer;
			ai.playerlayerMask = 1 << Level.PlayerLayer;
			ai.fireAnimation = "attack";
			ai.walkAnimation = "walk";
			ai.idleAnimation = "idle";
			ai.deathAnimation = "death";
			ai.hitAnimation = "hit";
			// The gun tip sits 0.6 in front, on the left, which is the side enemies face. Its
			// height is 0.2 for flyers (y > 0) and 0.6 for ground enemies.
			ai.gunTip = Kit.Obj("GunTip", go.transform, -0.6f, y > 0 ? 0.2f : 0.6f).transform;
			// The fist is 0.8 ahead. Its 0.8 box is lifted by 0.4, so it covers 0.2 to 1.0 above
			// the enemy's pivot. It starts inactive and carries BULLET_FIGHTING on HurtLayer.
			GameObject fist = Kit.Obj("FightTip", go.transform, -0.8f, 0.2f);
			fist.tag = Tags.BULLET_FIGHTING;
			fist.layer = Level.HurtLayer;
			Kit.Box(fist, 0.8f, 0.8f, true).offset = new Vector2(0, 0.4f);
			fist.SetActive(false);
			ai.fightTip = fist;
			return ai;
		}

		/// <summary>Walls 4 away on each side, where a walker's look-ahead turns it.</summary>
		static EnemyAI Walker(EnemyAI enemy, float x)
		{
			// The walls are solid (not triggers), 0.4 × 1.2, and on GroundLayer, the same layer
			// that Enemy's groundLayerMask selects.
			foreach (float side in new[] { -4f, 4f })
				Thing("Wall", x + side, 0, 0.4f, 1.2f, false, Tags.UNTAGGED, Level.GroundLayer);
			return enemy;
		}

		/// <summary>
		/// The EnemyAttackAI beside an enemy whose type uses one: a wider look (7) that turns or brings the
		/// enemy to the hero; the enemy's own tracker is cut to 1.5 (punching distance).
		/// </summary>
		static void Attacker(EnemyAI enemy)
		{
			// This must follow Enemy, which set the range to 5. The wider range of 7 lives on a
			// separate child object with its own tracker.
			enemy.GetComponent<TargetTracker>().range = Vector3.one * 1.5f;
			GameObject go = Kit.Obj("AttackAI", enemy.transform);
			go.AddComponent<TargetTracker>().range = Vector3.one * 7;
			go.AddComponent<EnemyAttackAI>().enemyAI = enemy;
		}

		static void TrapRow()
		{
			// Each `x += 8` inside an argument updates x before the call, so the traps land at
			// 252, 260, 268 and so on up to 396.
			float x = Traps;
			GameObject go = Hazard("TrapSaw", x, 0.3f, 0.8f, 0.8f);
			TrapSaw saw = go.AddComponent<TrapSaw>();
			saw.speed = 1.5f;
			// The saw is raised 0.3, and its path climbs 1.5 from (0, 0). Its Rotate component
			// sits on the same object.
			saw.path = Path(go, V(0, 0), V(0, 1.5f));
			saw.rotate = go.AddComponent<Rotate>();

			go = Hazard("TrapSawRotation", x += 8, 0, 0.8f, 1);
			TrapSawRotation sawRotation = go.AddComponent<TrapSawRotation>();
			sawRotation.timeDelay = 0.5f;
			sawRotation.timeRotation = 1;

			go = Faller("TrapSawDrop", x += 8);
			TrapSawDrop sawDrop = go.AddComponent<TrapSawDrop>();
			sawDrop.drop = true;
			sawDrop.usePhysic = true;
			// The faller hangs at y 3. Its line runs from 0.2 below it (y 2.8) to 3 below it (y
			// 0), down to the ground.
			sawDrop.pointBegin = Kit.Obj("PointBegin", go.transform, 0, -0.2f).transform;
			sawDrop.pointEnd = Kit.Obj("PointEnd", go.transform, 0, -3).transform;
			sawDrop.pointLife = Kit.Obj("PointLife", go.transform).transform;
			sawDrop.layerMask = 1 << Level.PlayerLayer;

			go = Faller("TrapLineCast", x += 8);
			TrapLineCast lineCast = go.AddComponent<TrapLineCast>();
			lineCast.type = TrapLineCastType.Drop;
			lineCast.pointBegin = Kit.Obj("PointBegin", go.transform, 0, -0.2f).transform;
			lineCast.pointEnd = Kit.Obj("PointEnd", go.transform, 0, -3).transform;
			lineCast.layerMask = 1 << Level.PlayerLayer;

			// The spider's root is no Hazard and has no box. Only its Spider child, 1 lower at y
			// 2.5, carries the TRAP tag and a trigger. End lies 3.5 down, at ground level.
			go = Kit.Obj("TrapSpider", null, x += 8, 3.5f);
			TrapSpider spider = go.AddComponent<TrapSpider>();
			spider.type = SpiderType.DetectMove;
			spider.speed = 0.5f;
			spider.scaleRope = 2.5f;
			spider.timeDelay = 1;
			spider.begin = Kit.Obj("Begin", go.transform, 0, -0.5f).transform;
			spider.end = Kit.Obj("End", go.transform, 0, -3.5f).transform;
			spider.layerMask = 1 << Level.PlayerLayer;
			spider.rope = Kit.Obj("Rope", go.transform).transform;
			GameObject body = Kit.Obj("Spider", go.transform, 0, -1);
			body.tag = Tags.TRAP;
			body.layer = Level.HurtLayer;
			// This box gets no offset, so it stays centred on the body rather than standing on its
			// pivot.
			Kit.Box(body, 0.8f, 0.8f, true);
			spider.spider = body.transform;

			go = Hazard("TrapSpikes", x += 8, 0, 1.5f, 0.5f);
			TrapSpikes spikes = go.AddComponent<TrapSpikes>();
			spikes.IsMove = true;
			spikes.speed = 1;
			spikes.timeDelay = 1;
			spikes.path = Path(go, V(0, 0), V(0, -0.3f));

			go = Kit.Obj("TrapStoneCircle", null, x += 8, 5);
			TrapStoneCircle stones = go.AddComponent<TrapStoneCircle>();
			stones.timeSpawn = 1.5f;
			stones.speed = 0.2f;
			stones.timeDestroy = 3;

			// The tree gun hangs at y 4 with its tip 0.5 below. It fires 3 directions 30 apart,
			// using LevelPrefabs.TreeBullet, which is also set only by Fill.
			go = Kit.Obj("TrapTreeGun", null, x += 8, 4);
			go.AddComponent<tk2dSpriteAnimator>();
			TrapTreeGun tree = go.AddComponent<TrapTreeGun>();
			tree.timeAttack = 1.5f;
			tree.prefixAnim = "tree_gun";
			tree.bullet = LevelPrefabs.TreeBullet;
			tree.gunTip = Kit.Obj("GunTip", go.transform, 0, -0.5f).transform;
			tree.attackType = AttackType.Chop;
			tree.speedBullet = 4;
			tree.numberDirectionBullet = 3;
			tree.angle = 30;

			go = Hazard("TrapTreeMonster", x += 8, 0, 1.2f, 1.5f);
			go.AddComponent<tk2dSpriteAnimator>();
			TrapTreeMonster monster = go.AddComponent<TrapTreeMonster>();
			monster.timeAttack = 2;
			monster.prefixAnim = "tree_monster";

			go = Hazard("TrapHedgehog", x += 8, 0, 1, 0.8f);
			go.AddComponent<tk2dSpriteAnimator>();
			TrapHedgehog hedgehog = go.AddComponent<TrapHedgehog>();
			hedgehog.timeAttack = 2;
			hedgehog.prefixAnim = "hedgehog";
			hedgehog.scale = true;

			go = Hazard("TrapRotation", x += 8, 0.3f, 1, 1);
			TrapRotation rotation = go.AddComponent<TrapRotation>();
			rotation.rotateSpeed = 3;
			rotation.rotate = go.AddComponent<Rotate>();

			// The column root has no collider. The hurting box is the Blade child, 0.3 up, and the
			// Rotate component goes on that child, not on the root.
			go = Kit.Obj("TrapColumnSaw", null, x += 8, 0);
			TrapColumnSaw columnSaw = go.AddComponent<TrapColumnSaw>();
			columnSaw.speed = 1.5f;
			columnSaw.path = Path(go, V(0, 0), V(0, 1.5f));
			columnSaw.saw = Blade(go.transform, 0.3f, 0.8f);
			columnSaw.rotate = columnSaw.saw.gameObject.AddComponent<Rotate>();

			go = Kit.Obj("TrapColumnSawBig", null, x += 8, 0);
			TrapColumnSawBig bigSaw = go.AddComponent<TrapColumnSawBig>();
			bigSaw.type = TrapColumnSawBig.TrapBigType.UpDown;
			bigSaw.speed = 1.5f;
			bigSaw.rotateSpeed = 3;
			bigSaw.path = Path(go, V(0, 0), V(0, 2));
			bigSaw.saw = Blade(go.transform, 0, 1.4f);
			bigSaw.rotate = bigSaw.saw.gameObject.AddComponent<Rotate>();

			go = Hazard("TrapColumnMario", x += 8, 4, 1, 2);
			TrapColumnMario mario = go.AddComponent<TrapColumnMario>();
			mario.timeDelay = 1;
			mario.speed = 1;
			mario.path = Path(go, V(0, 0), V(0, -3));

			// The saw's path moves the eye up 1.5, while the body's path moves the whole column 2
			// along x. These are two HOPaths on two objects.
			go = Kit.Obj("TrapColumnEye", null, x += 8, 0);
			TrapColumnEye eye = go.AddComponent<TrapColumnEye>();
			eye.type = TrapEyeType.EyeMove;
			eye.speed = 1.5f;
			eye.angle = 30;
			eye.saw = Blade(go.transform, 0.3f, 0.8f);
			eye.eyePath = Path(eye.saw.gameObject, V(0, 0), V(0, 1.5f));
			eye.bodyPath = Path(go, V(0, 0), V(2, 0));

			go = Hazard("TrapClubBig", x += 8, 0, 1, 1.5f);
			TrapClubBig club = go.AddComponent<TrapClubBig>();
			club.type = TrapClubType.Move;
			club.speed = 2;
			club.angle = 45;
			club.bodyPath = Path(go, V(0, 0), V(2, 0));

			// The bridge's root and its two pieces at +1 and +2 each have a 1-wide box, so
			// together they tile 3 units starting at x. Gravity 0 holds each one up. Only the
			// root's timeDrop is set to 0.5; the pieces keep their default.
			go = Thing("TrapBridge", x += 8, -0.4f, 1, 0.5f, true);
			go.AddComponent<Rigidbody2D>().gravityScale = 0;
			go.AddComponent<TrapBridge>().timeDrop = 0.5f;
			for (int i = 1; i <= 2; i++)
			{
				GameObject piece = Kit.Obj("Piece" + i, go.transform, i, 0);
				// The offset 0.25 is half of the 0.5 height, the same bottom-on-pivot rule that
				// Thing uses.
				Kit.Box(piece, 1, 0.5f, true).offset = new Vector2(0, 0.25f);
				piece.AddComponent<Rigidbody2D>().gravityScale = 0;
				piece.AddComponent<TrapBridge>();
			}

			go = Thing("TrapPlatform", x += 8, -0.4f, 2, 0.5f, true);
			go.AddComponent<TrapPlatform>();

			go = Thing("TrapPlatformDrop", x += 8, -0.4f, 2, 0.5f, true);
			Rigidbody2D dropBody = go.AddComponent<Rigidbody2D>();
			dropBody.isKinematic = true;
			dropBody.gravityScale = 0;
			TrapPlatformDrop platformDrop = go.AddComponent<TrapPlatformDrop>();
			platformDrop.timeDrop = 1;
			platformDrop.timeAppear = 4;
		}

		/// <summary>
		/// A hanging hazard that falls once the hero crosses the line under it: its first collider turns
		/// solid to fall; the second stays the trigger that hurts.
		/// </summary>
		static GameObject Faller(string name, float x)
		{
			// Hazard already added one 0.8 trigger lifted by 0.4. This second box is identical, so
			// both start as triggers. Gravity 0 keeps the faller hanging at y 3.
			GameObject go = Hazard(name, x, 3, 0.8f, 0.8f);
			Kit.Box(go, 0.8f, 0.8f, true).offset = new Vector2(0, 0.4f);
			Rigidbody2D body = go.AddComponent<Rigidbody2D>();
			body.gravityScale = 0;
			return go;
		}

		/// <summary>
		/// The blade child sits at height y with a size × size trigger lifted by size / 2. For
		/// example, size 1.4 gives offset 0.7 and a box from y to y + 1.4.
		/// </summary>
		static Transform Blade(Transform parent, float y, float size)
		{
			GameObject go = Kit.Obj("Saw", parent, 0, y);
			go.tag = Tags.TRAP;
			go.layer = Level.HurtLayer;
			Kit.Box(go, size, size, true).offset = new Vector2(0, size / 2);
			return go.transform;
		}
	}
}
