/*
 * Runs the per-tick movement and drawing of short-lived projectiles and attached followers, with
 * ent as the tick count so that ent == 0 runs setup. Most routines follow one pattern: on the
 * first tick a velocity (encvx/encvy/encvz) is derived from ena[0] in degrees. Each tick the
 * displacement envx/envy/envz is zeroed and rebuilt, a sprite is chosen, and while endie is false
 * the position enx/eny/enz advances. Several routines hand movement to Game_SpHitBG from tick 5
 * and treat encvx coming back as 100 as the signal to remove or burst the object. Spawning goes
 * through enpEB.EnemyBorn, and followers read either the parent enp or the player's static
 * position in Game_MyCtrl.
 */
using UnityEngine;

public partial class Game_EnemyCtrl : MonoBehaviour
{
	/// <summary>
	/// Straight-flying shot shared by several types: enn picks speed, sprite and spin, and ena[0]
	/// gives the heading in degrees.
	/// </summary>
	void Shot0()
	{
		float	f = 0.0f;

		//初回処理
		if(ent == 0)
		{
			//余命設定
			enlife = 0.5f;
			//タイプ別処理
			switch(enn)
			{
				//レイ
				case 35 :
				case 36 :
				case 37 :
					// Types 35 to 37 step speed by 0.5, so 35 gives 4.5, 36 gives 5.0 and 37 gives
					// 5.5. Types 49, 51, 53, 54 and unlisted types keep f at 0 and start
					// motionless.
					f = (enn - 35) * 0.5f + 4.5f;
					break;
				//レイ最終
				case 38 :
					f = 6.0f;
					break;
				//サンダー
				case 44 :
					f = 6.0f;
					break;
				//ガン
				case 48 :
					f = 5.0f;
					break;
				case 49 :
					break;
				//ファイアー弾
				case 50 :
					f = 5.0f;
					break;
				case 51 :
					break;
				case 52 :
					f = 4.5f;
					break;
				case 53 :
					break;
				case 54 :
					break;
				//スパーク弾
				case 55 :
					f = 5.0f;
					break;
			}
			//移動速度＆発砲方向
			if(0.0f <= ena[0] && ena[0] < 360.0f)
			{
				// A heading outside 0 to 360 skips this block and leaves encvx/encvy as they were.
				// The four axis angles are set directly, so they get exact zeros rather than the
				// tiny float residue Cos and Sin can return.
				switch((int)ena[0])
				{
					case 270 :
						encvx = 0.0f;
						encvy = -f;
						break;
					case 90 :
						encvx = 0.0f;
						encvy = f;
						break;
					case 180 :
						encvx = -f;
						encvy = 0.0f;
						break;
					case 0 :
						encvx = f;
						encvy = 0.0f;
						break;
					default :
						// Degrees to radians. For example, heading 45 with f = 5 gives about
						// (3.54, 3.54).
						encvx = Mathf.Cos(ena[0] / 180.0f * Mathf.PI) * f;
						encvy = Mathf.Sin(ena[0] / 180.0f * Mathf.PI) * f;
						break;
				}
			}
			encvz = 0.0f;
		}

		//イニシャライズ
		envx = 0.0f;
		envy = 0.0f;
		envz = 0.0f;
		switch(enn)
		{
			//レイ
			case 35 :
			case 36 :
			case 37 :
			case 38 :
				// Ray types 35 to 38 map to frames 0 to 3.
				anic = enn - 35;
				enSR.sprite = Ray_Chr[anic];
				// Rotation is the travel heading minus 90 degrees, so a shot moving right (heading
				// 0) gets -90. It is recomputed every tick from encvx/encvy, so it follows any
				// velocity SpHitBG hands back.
				transform.rotation = Quaternion.Euler(0.0f, 0.0f, Mathf.Atan2(encvy, encvx) * 180.0f / Mathf.PI - 90.0f);
				break;
			//サンダー
			case 44 :
				anic = 1;
				enSR.sprite = Sword_Chr[anic];
				transform.rotation = Quaternion.Euler(0.0f, 0.0f, Mathf.Atan2(encvy, encvx) * 180.0f / Mathf.PI - 90.0f);
				break;
			//ガン
			case 48 :
				anic = 0;
				enSR.sprite = Gun_Chr[anic];
				transform.rotation = Quaternion.Euler(0.0f, 0.0f, Mathf.Atan2(encvy, encvx) * 180.0f / Mathf.PI - 90.0f);
				break;
			case 49 :
				break;
			//ファイアー弾
			case 50 :
				anic = 0;
				enSR.sprite = Flame_Chr[anic];
				break;
			case 51 :
				break;
			//空刃
			case 52 :
				anic = 1;
				enSR.sprite = Ice_Chr[anic];
				// Rotate adds 12 degrees to the current rotation on each call, so this sprite
				// spins instead of facing its heading.
				transform.Rotate(new Vector3(0.0f, 0.0f, 12.0f));
				break;
			case 53 :
				break;
			case 54 :
				break;
			//スパーク弾
			case 55 :
				anic = 0;
				enSR.sprite = Spark_Chr[anic];
				transform.Rotate(new Vector3(0.0f, 0.0f, 12.0f));
				break;
		}
		//----------
		//消失確認
		if(!endie)
		{
			//----------
			//移動量更新
			envx += encvx;
			envy += encvy;
			envz += encvz;
			//----------
			//移動
			//余命中は直進
			if(ent < 5)
			{
				//位置更新
				enx += envx;
				eny += envy;
			}
			//余命終了後
			else
			{
				//地形との弾丸のヒット判定
				shb = new Game_SpHitBG().SpHitBG(enn, enx, eny, enz, px, py, w - 4, h - 4, envx, envy, envz, encvx, encvy, encvz);
				enx = shb.x;
				eny = shb.y;
				encvx = shb.z;
				encvy = shb.w;
			}
			enz += envz;
			// The ground is z = 0. Dropping below it pins the object there and clears all vertical
			// motion.
			if(enz < 0.0f)
			{
				enz = 0.0f;
				encvz = 0.0f;
				envz = 0.0f;
			}
			//----------
			//消失
			if(encvx == 100.0f)DestroyEnemy();
		}
	}

	/// <summary>
	/// Flies straight along ena[0] for a delay, then steers at the player every tick, height
	/// included. It never calls SpHitBG or removes itself here.
	/// </summary>
	void Yoyo()
	{
		float[]	f = new float[2];
		//初回処理
		if(ent == 0)
		{
			// Type 41 is the faster variant (9.5 against 7.0) and also uses sprite frame 1.
			if(enn == 41)f[1] = 9.5f;
			else f[1] = 7.0f;
			//移動速度＆発砲方向
			if(0.0f <= ena[0] && ena[0] < 360.0f)
			{
				switch((int)ena[0])
				{
					case 270 :
						encvx = 0.0f;
						encvy = -f[1];
						break;
					case 90 :
						encvx = 0.0f;
						encvy = f[1];
						break;
					case 180 :
						encvx = -f[1];
						encvy = 0.0f;
						break;
					case 0 :
						encvx = f[1];
						encvy = 0.0f;
						break;
					default :
						encvx = Mathf.Cos(ena[0] / 180.0f * Mathf.PI) * f[1];
						encvy = Mathf.Sin(ena[0] / 180.0f * Mathf.PI) * f[1];
						break;
				}
			}
			encvz = 0.0f;
		}

		//イニシャライズ
		envx = 0.0f;
		envy = 0.0f;
		envz = 0.0f;
		if(enn == 41)anic = 1;
		else anic = 0;
		enSR.sprite = Yoyo_Chr[anic];
		//----------
		//消失確認
		if(!endie)
		{
			//初動作終了
			if(ent >= (enn - 39) * 5 + 15)
			{
				// The straight phase lasts (enn - 39) * 5 + 15 ticks: 20 for type 40 and 25 for
				// type 41. After that the velocity is rebuilt each tick at full speed toward the
				// player's current position.
				if(enn == 41)f[1] = 9.5f;
				else f[1] = 7.0f;
				//角度計算
				f[0] = Mathf.Atan2(Game_MyCtrl.myy - eny, Game_MyCtrl.myx - enx);
				//移動速度
				encvx = Mathf.Cos(f[0]) * f[1];
				encvy = Mathf.Sin(f[0]) * f[1];

				// Within 2 units of the player's height it holds its height; otherwise it climbs
				// or dives at 6.5 toward the player's z.
				if(Mathf.Abs(Game_MyCtrl.myz - enz) < 2.0f)
				{
					encvz = 0.0f;
				}else{
					encvz = Mathf.Sign(Game_MyCtrl.myz - enz) * 6.5f;
				}
			}
			//----------
			//移動量更新
			envx += encvx;
			envy += encvy;
			envz += encvz;
			//----------
			//移動
			enx += envx;
			eny += envy;
			enz += envz;

			if(enz < 0.0f)
			{
				enz = 0.0f;
				encvz = 0.0f;
				envz = 0.0f;
			}
			//----------
		}
	}

	/// <summary>
	/// Melee hitbox pinned at an offset from its owner. ena[0] picks one of four directions, and
	/// ena[1] picks the owner: 0 means the parent enp, any other value means the player.
	/// </summary>
	void Sword()
	{
		float	f1, f2;
		//初回処理
		if(ent == 0)
		{
			//オフセット設定
			switch((int)ena[0])
			{
				//下
				case 0 :
					// Rotation is set only on the first tick, and an ena[0] outside 0 to 3 leaves
					// it unchanged.
					transform.rotation = Quaternion.Euler(0.0f, 0.0f, -90.0f);
					break;
				//上
				case 1 :
					transform.rotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
					break;
				//右
				case 2 :
					transform.rotation = Quaternion.Euler(0.0f, 0.0f, -270.0f);
					break;
				//左
				case 3 :
					transform.rotation = Quaternion.Euler(0.0f, 0.0f, -180.0f);
					break;
			}
			//移動速度
			encvx = 0.0f;
			encvy = 0.0f;
			encvz = 0.0f;
		}

		//イニシャライズ
		envx = 0.0f;
		envy = 0.0f;
		envz = 0.0f;
		if(enn == 67)
		{
			anic = 0;
			enSR.sprite = Bat_Chr[anic];
		}else{
			anic = 0;
			enSR.sprite = Sword_Chr[anic];
		}
		//----------
		//消失確認
		if(!endie)
		{
			//オフセット取得
			switch((int)ena[0])
			{
				//下
				case 0 :
					// Direction 0 gives offset (+28, 0), 1 gives (0, +28), 2 gives (-28, 0) and 3
					// gives (0, -28). Any other value sits exactly on the owner.
					f1 = 28.0f;
					f2 = 0.0f;
					break;
				//上
				case 1 :
					f1 = 0.0f;
					f2 = 28.0f;
					break;
				//右
				case 2 :
					f1 = -28.0f;
					f2 = 0.0f;
					break;
				//左
				case 3 :
					f1 = 0.0f;
					f2 = -28.0f;
					break;
				default :
					f1 = 0.0f;
					f2 = 0.0f;
					break;
			}
			if(ena[1] == 0.0f)
			{
				// A parent that no longer exists removes this object at once, and the return skips
				// the lifetime checks.
				if(enp == null)
				{
					DestroyEnemy();
					return;
				}else{
					enx = enp.GetComponent<Game_EnemyCtrl>().GetPos().x + f1;
					eny = enp.GetComponent<Game_EnemyCtrl>().GetPos().y + f2;
					enz = enp.GetComponent<Game_EnemyCtrl>().GetPos().z;
				}
			}else{
				enx = Game_MyCtrl.myx + f1;
				eny = Game_MyCtrl.myy + f2;
				enz = Game_MyCtrl.myz;
			}
			// Type 42 lasts 4 ticks, type 43 lasts while Game_MyCtrl.myswt is positive, and every
			// other type lasts 7 ticks.
			if(enn == 42)
			{
				//消滅
				if(ent >= 4)
				{
					DestroyEnemy();
					return;
				}
			}else if(enn ==43){
				//消滅
				if(Game_MyCtrl.myswt <= 0)
				{
					DestroyEnemy();
					return;
				}
			}else{
				//消滅
				if(ent >= 7)
				{
					DestroyEnemy();
					return;
				}
			}
		}
	}

	/// <summary>
	/// Lobbed bomb: it moves at 1.25 along ena[0], is launched upward at 3.5 and pulled down 0.25
	/// per tick, and bursts on the 100 marker or at tick 90.
	/// </summary>
	void Grenade()
	{
		float		f = 0.0f;
		//初回処理
		if(ent == 0)
		{
			//移動速度
			f = 1.25f;
			//移動速度＆発砲方向
			if(0.0f <= ena[0] && ena[0] < 360.0f)
			{
				switch((int)ena[0])
				{
					case 270 :
						encvx = 0.0f;
						encvy = -f;
						break;
					case 90 :
						encvx = 0.0f;
						encvy = f;
						break;
					case 180 :
						encvx = -f;
						encvy = 0.0f;
						break;
					case 0 :
						encvx = f;
						encvy = 0.0f;
						break;
					default :
						encvx = Mathf.Cos(ena[0] / 180.0f * Mathf.PI) * f;
						encvy = Mathf.Sin(ena[0] / 180.0f * Mathf.PI) * f;
						break;
				}
			}
			// With 0.25 subtracted before each move, the upward speed runs out after 14 ticks.
			encvz = 3.5f;
		}

		//イニシャライズ
		envx = 0.0f;
		envy = 0.0f;
		envz = 0.0f;
		// Type 45 gives frame 0. The same enn - 45 value is handed to the blast spawned below.
		anic = enn - 45;
		enSR.sprite = Grenade_Chr[anic];
		//----------
		//消失確認
		if(!endie)
		{
			// Movement is skipped once encvx already holds the 100 marker.
			if(encvx != 100.0f)
			{
				encvz -= 0.25f;
				// Falling speed is capped at 6.5 per tick.
				if(encvz < -6.5f)
				{
					encvz = -6.5f;
				}
				//----------
				//移動量更新
				envx += encvx;
				envy += encvy;
				envz += encvz;
				//----------
				//移動
				if(ent < 5)
				{
					//直進
					enx += envx;
					eny += envy;
				}else{
					//地形との弾丸のヒット判定
					shb = new Game_SpHitBG().SpHitBG(enn, enx, eny, enz, px, py, w, h, envx, envy, envz, encvx, encvy, encvz);
					enx = shb.x;
					eny = shb.y;
					encvx = shb.z;
					encvy = shb.w;
				}
				enz += envz;
				if(enz < 0.0f)
				{
					enz = 0.0f;
					encvz = 0.0f;
					envz = 0.0f;
				}
				//----------
			}
			//消失
			if(encvx == 100.0f || ent >= 90)
			{
				//効果音再生
				soundM.sePlay(22, 0.75f);
				// The burst plays sound 22, lowers Game_MyCtrl.myatcn by one and spawns type 72 at
				// the local position plus px/py.
				Game_MyCtrl.myatcn--;
				enpEB.EnemyBorn(-1, 72, enx + px, eny + py, enz, false, enn - 45, 1.0f, null);
				DestroyEnemy();
				return;
			}
		}
	}

	/// <summary>
	/// Kick hitbox placed exactly on its owner. It turns one orientation per tick and lasts 4
	/// ticks.
	/// </summary>
	void SKick()
	{
		//初回処理
		if(ent == 0)
		{
			//移動速度
			encvx = 0.0f;
			encvy = 0.0f;
			encvz = 0.0f;
		}

		//イニシャライズ
		envx = 0.0f;
		envy = 0.0f;
		envz = 0.0f;
		anic = 0;
		enSR.sprite = SKick_Chr[anic];
		// Starting from ena[0], the orientation advances one step per tick: a start of 2 gives 2,
		// 3, 0, 1.
		switch(((int)ena[0] + ent) % 4)
		{
			//下
			case 0 :
				transform.rotation = Quaternion.Euler(0.0f, 0.0f, -90.0f);
				break;
			//上
			case 1 :
				transform.rotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
				break;
			//右
			case 2 :
				transform.rotation = Quaternion.Euler(0.0f, 0.0f, -270.0f);
				break;
			//左
			case 3 :
				transform.rotation = Quaternion.Euler(0.0f, 0.0f, -180.0f);
				break;
		}
		//----------
		//消失確認
		if(!endie)
		{
			//位置は追随
			if(ena[1] == 0.0f)
			{
				// Same owner rule as Sword: ena[1] == 0 follows enp and dies with it; otherwise it
				// follows the player.
				if(enp == null)
				{
					DestroyEnemy();
					return;
				}else{
					enx = enp.GetComponent<Game_EnemyCtrl>().GetPos().x;
					eny = enp.GetComponent<Game_EnemyCtrl>().GetPos().y;
					enz = enp.GetComponent<Game_EnemyCtrl>().GetPos().z;
				}
			}else{
				enx = Game_MyCtrl.myx;
				eny = Game_MyCtrl.myy;
				enz = Game_MyCtrl.myz;
			}
			//消失
			if(ent >= 4)
			{
				DestroyEnemy();
				return;
			}
		}
	}

	void Boomerang()
	{
		float	f = 0.0f;
		//初回処理
		if(ent == 0)
		{
			//移動速度
			f = 6.25f;
			//移動速度＆発砲方向
			if(0.0f <= ena[0] && ena[0] < 360.0f)
			{
				switch((int)ena[0])
				{
					case 270 :
						encvx = 0.0f;
						encvy = -f;
						break;
					case 90 :
						encvx = 0.0f;
						encvy = f;
						break;
					case 180 :
						encvx = -f;
						encvy = 0.0f;
						break;
					case 0 :
						encvx = f;
						encvy = 0.0f;
						break;
					default :
						encvx = Mathf.Cos(ena[0] / 180.0f * Mathf.PI) * f;
						encvy = Mathf.Sin(ena[0] / 180.0f * Mathf.PI) * f;
						break;
				}
			}
			encvz = 0.0f;
			// ena[3]/ena[4] store a pull of 0.125 per tick along the throw heading. Subtracted
			// from the 6.25 start, it halts the boomerang after 50 ticks and then sends it back
			// along the same line until tick 100 removes it.
			ena[3] = Mathf.Cos(ena[0] / 180.0f * Mathf.PI) * 0.125f;
			ena[4] = Mathf.Sin(ena[0] / 180.0f * Mathf.PI) * 0.125f;
		}

		//イニシャライズ
		envx = 0.0f;
		envy = 0.0f;
		envz = 0.0f;
		anic = 0;
		enSR.sprite = Boomerang_Chr[anic];
		// Spins 30 degrees per tick.
		transform.Rotate(new Vector3(0.0f, 0.0f, 30.0f));
		//----------
		//消失確認
		if(!endie)
		{
			encvx -= ena[3];
			encvy -= ena[4];
			//----------
			//移動量更新
			envx += encvx;
			envy += encvy;
			envz += encvz;
			//----------
			//移動
			enx += envx;
			eny += envy;
			enz += envz;
			if(enz < 0.0f)
			{
				enz = 0.0f;
				encvz = 0.0f;
				envz = 0.0f;
			}
			//----------
			if(ent >= 100)DestroyEnemy();
		}
	}

	/// <summary>
	/// Spinning shard that, on the 100 marker, bursts into five type-52 shots fanned around the
	/// direction of the player.
	/// </summary>
	void Ice()
	{
		float		f = 0.0f;
		//初回処理
		if(ent == 0)
		{
			//移動速度
			f = 5.0f;
			//移動速度＆発砲方向
			if(0.0f <= ena[0] && ena[0] < 360.0f)
			{
				switch((int)ena[0])
				{
					case 270 :
						encvx = 0.0f;
						encvy = -f;
						break;
					case 90 :
						encvx = 0.0f;
						encvy = f;
						break;
					case 180 :
						encvx = -f;
						encvy = 0.0f;
						break;
					case 0 :
						encvx = f;
						encvy = 0.0f;
						break;
					default :
						encvx = Mathf.Cos(ena[0] / 180.0f * Mathf.PI) * f;
						encvy = Mathf.Sin(ena[0] / 180.0f * Mathf.PI) * f;
						break;
				}
			}
			encvz = 0.0f;
		}

		//イニシャライズ
		envx = 0.0f;
		envy = 0.0f;
		envz = 0.0f;
		anic = 0;
		enSR.sprite = Ice_Chr[anic];
		transform.Rotate(new Vector3(0.0f, 0.0f, 12.0f));
		//----------
		//消失確認
		if(!endie)
		{
			//----------
			//移動量更新
			envx += encvx;
			envy += encvy;
			envz += encvz;
			//----------
			//移動
			//余命中
			if(ent < 5)
			{
				//位置更新
				enx += envx;
				eny += envy;
			}
			//余命後
			else
			{
				//地形との弾丸のヒット判定
				shb = new Game_SpHitBG().SpHitBG(enn, enx, eny, enz, px, py, w, h, envx, envy, envz, encvx, encvy, encvz);
				enx = shb.x;
				eny = shb.y;
				encvx = shb.z;
				encvy = shb.w;
			}
			enz += envz;
			if(enz < 0.0f)
			{
				enz = 0.0f;
				encvz = 0.0f;
				envz = 0.0f;
			}
			//----------
			//消失
			if(encvx == 100.0f)
			{
				//効果音再生
				soundM.sePlay(18, 0.75f);
				// Atan2 gives -180 to 180 degrees. Adding 360, rounding and taking % 360 gives a
				// whole degree from 0 to 359, so -90 becomes 270.
				f = Mathf.Atan2(Game_MyCtrl.myy - eny, Game_MyCtrl.myx - enx) * 180.0f / Mathf.PI;
				f = Mathf.RoundToInt(f + 360.0f) % 360;
				// The fan sits at -60, -30, 0, +30 and +60 degrees around f, each wrapped by %
				// 360. For f = 10 the headings are 310, 340, 10, 40 and 70.
				enpEB.EnemyBorn(-1, 52, enx + px, eny + py, enz, false, (f + 300) % 360, 0.0f, null);
				enpEB.EnemyBorn(-1, 52, enx + px, eny + py, enz, false, (f + 330) % 360, 0.0f, null);
				enpEB.EnemyBorn(-1, 52, enx + px, eny + py, enz, false, f, 0.0f, null);
				enpEB.EnemyBorn(-1, 52, enx + px, eny + py, enz, false, (f +  30) % 360, 0.0f, null);
				enpEB.EnemyBorn(-1, 52, enx + px, eny + py, enz, false, (f +  60) % 360, 0.0f, null);
				DestroyEnemy();
				return;
			}
		}
	}

	/// <summary>
	/// Rocket launched at 0.25 that gains 0.0625 per tick along its heading, reaching 1.5 after 20
	/// ticks. It uses SpHitBG from tick 5 and is removed on the 100 marker.
	/// </summary>
	void Missile0()
	{
		float	f = 0.0f;
		//初回処理
		if(ent == 0)
		{
			//余命設定
			enlife = 0.5f;
			f = 0.25f;
			//発砲方向
			if(0.0f <= ena[0] && ena[0] < 360.0f)
			{
				switch((int)ena[0])
				{
					case 270 :
						encvx = 0.0f;
						encvy = -f;
						break;
					case 90 :
						encvx = 0.0f;
						encvy = f;
						break;
					case 180 :
						encvx = -f;
						encvy = 0.0f;
						break;
					case 0 :
						encvx = f;
						encvy = 0.0f;
						break;
					default :
						encvx = Mathf.Cos(ena[0] / 180.0f * Mathf.PI) * f;
						encvy = Mathf.Sin(ena[0] / 180.0f * Mathf.PI) * f;
						break;
				}
			}
			encvz = 0.0f;
			ena[3] = Mathf.Cos(ena[0] / 180.0f * Mathf.PI) * 0.0625f;
			ena[4] = Mathf.Sin(ena[0] / 180.0f * Mathf.PI) * 0.0625f;
		}

		//イニシャライズ
		envx = 0.0f;
		envy = 0.0f;
		envz = 0.0f;
		// anit counts 0 to 3, so the sprite is flipped for two ticks out of every four.
		anit = (anit + 1) % 4;
		// Integer division pairs the types: 53 and 54 use frame 0, and 55 and 56 use frame 1.
		anic = (enn - 53) / 2;
		enSR.sprite = Missile_Chr[anic];
		if(anit < 2)
		{
			enSR.flipX = false;
		}else{
			enSR.flipX = true;
		}
		transform.rotation = Quaternion.Euler(0.0f, 0.0f, Mathf.Atan2(encvy, encvx) * 180.0f / Mathf.PI - 90.0f);
		//----------
		//消失確認
		if(!endie)
		{
			encvx += ena[3];
			encvy += ena[4];
			//----------
			//移動量更新
			envx += encvx;
			envy += encvy;
			envz += encvz;
			//----------
			//移動
			//余命中
			if(ent < 5)
			{
				//位置更新
				enx += envx;
				eny += envy;
			}
			//余命後
			else
			{
				//地形との弾丸のヒット判定
				shb = new Game_SpHitBG().SpHitBG(enn, enx, eny, enz, px, py, w, h, envx, envy, envz, encvx, encvy, encvz);
				enx = shb.x;
				eny = shb.y;
				encvx = shb.z;
				encvy = shb.w;
			}
			enz += envz;
			if(enz < 0.0f)
			{
				enz = 0.0f;
				encvz = 0.0f;
				envz = 0.0f;
			}
			//----------
			//消失
			if(encvx == 100.0f)DestroyEnemy();
		}
	}

	/// <summary>
	/// Homing rocket on frame 1. Each tick it adds 0.125 toward the player, and it has no terrain
	/// check or self-removal here.
	/// </summary>
	void Missile1()
	{
		float[]	f = new float[3];
		//初回処理
		if(ent == 0)
		{
			//余命設定
			enlife = 0.5f;
			f[0] = 0.25f;
			//発砲方向
			if(0.0f <= ena[0] && ena[0] < 360.0f)
			{
				switch((int)ena[0])
				{
					case 270 :
						encvx = 0.0f;
						encvy = -f[0];
						break;
					case 90 :
						encvx = 0.0f;
						encvy = f[0];
						break;
					case 180 :
						encvx = -f[0];
						encvy = 0.0f;
						break;
					case 0 :
						encvx = f[0];
						encvy = 0.0f;
						break;
					default :
						encvx = Mathf.Cos(ena[0] / 180.0f * Mathf.PI) * f[0];
						encvy = Mathf.Sin(ena[0] / 180.0f * Mathf.PI) * f[0];
						break;
				}
			}
			encvz = 0.0f;
		}

		//イニシャライズ
		envx = 0.0f;
		envy = 0.0f;
		envz = 0.0f;
		anit = (anit + 1) % 4;
		anic = 1;
		enSR.sprite = Missile_Chr[anic];
		if(anit < 2)
		{
			enSR.flipX = false;
		}else{
			enSR.flipX = true;
		}
		transform.rotation = Quaternion.Euler(0.0f, 0.0f, Mathf.Atan2(encvy, encvx) * 180.0f / Mathf.PI - 90.0f);
		//----------
		//消失確認
		if(!endie)
		{
			f[0] = Mathf.Atan2(Game_MyCtrl.myy - eny, Game_MyCtrl.myx - enx);
			f[1] = Mathf.Cos(f[0]);
			f[2] = Mathf.Sin(f[0]);
			encvx += f[1] * 0.125f;
			encvy += f[2] * 0.125f;
			// Only the component pointing at the player is capped at 6 times that direction's
			// cosine or sine. With the player straight right, encvx may not exceed 6, while a
			// leftward encvx is not clamped and just shrinks by 0.125 per tick.
			if(f[1] >= 0.0f)
			{
				encvx = Mathf.Min(encvx, f[1] *  6.0f);
			}else{
				encvx = Mathf.Max(f[1] *  6.0f, encvx);
			}
			if(f[2] >= 0.0f)
			{
				encvy = Mathf.Min(encvy, f[2] *  6.0f);
			}else{
				encvy = Mathf.Max(f[2] *  6.0f, encvy);
			}
			//----------
			//移動量更新
			envx += encvx;
			envy += encvy;
			envz += encvz;
			//----------
			//移動
			enx += envx;
			eny += envy;
			enz += envz;
			if(enz < 0.0f)
			{
				enz = 0.0f;
				encvz = 0.0f;
				envz = 0.0f;
			}
			//----------
		}
	}

	/// <summary>
	/// Walker that falls until it lands, then walks along one axis toward the player at 1.25. All
	/// its movement goes through SpHitBG from the first tick.
	/// </summary>
	void Yutarou()
	{
		//初回処理
		if(ent == 0)
		{
			//余命設定
			enlife = 0.5f;
			encvx = 0.0f;
			encvy = 0.0f;
			encvz = -0.125f;
			ena[1] = 0.0f;
			ena[2] = 0.0f;
		}

		//イニシャライズ
		envx = 0.0f;
		envy = 0.0f;
		envz = 0.0f;
		anic = 0;
		//方向索引
		if(Mathf.Abs(encvy) > Mathf.Abs(encvx))
		{
			// Facing comes from the dominant velocity axis: 0 for -y, 1 for +y, 2 for -x and 3 for
			// +x. Ties go to the x axis.
			if(encvy < 0.0f)anih = 0;
			else anih = 1;
		}else{
			if(encvx < 0.0f)anih = 2;
			else anih = 3;
		}
		enSR.sprite = Yutarou_Chr[anih + anic];
		//----------
		//消失確認
		if(!endie)
		{
			switch((int)ena[1])
			{
				// encvz is exactly 0 only after the ground clamp below has zeroed it. This check
				// runs before gravity, so a landing is seen on the following tick.
				case 0 :
					//地に着いたらコマ変え
					if(encvz == 0.0f)
					{
						ena[1] = 1.0f;
						//向き判定
						if(Mathf.Abs(Game_MyCtrl.myy - eny) > Mathf.Abs(Game_MyCtrl.myx - enx))
						{
							encvx = 0.0f;
							encvy = Mathf.Sign(Game_MyCtrl.myy - eny) * 1.25f;
						}else{
							encvx = Mathf.Sign(Game_MyCtrl.myx - enx) * 1.25f;
							encvy = 0.0f;
						}
						encvz = 0.0f;
					}
					break;
				case 1 :
					// About one tick in 40 it turns onto the other axis, heading toward the
					// player's side on that axis.
					if(Random.Range(0, 40) == 0)
					{
						//-
						if(Mathf.Abs(encvy) > Mathf.Abs(encvx))
						{
							encvx = Mathf.Sign(Game_MyCtrl.myx - enx) * 1.25f;
							encvy = 0.0f;
						//|
						}else{
							encvx = 0.0f;
							encvy = Mathf.Sign(Game_MyCtrl.myy - eny) * 1.25f;
						}
					}
					break;
			}
			//----------
			//移動量更新
			encvz -= 0.25f;
			// Gravity keeps acting after landing, and the ground clamp zeroes it again each tick.
			if(encvz < -6.5f)
			{
				encvz = -6.5f;
			}
			//----------
			envx += encvx;
			envy += encvy;
			envz += encvz;
			//----------
			//移動
			//地形との弾丸のヒット判定
			shb = new Game_SpHitBG().SpHitBG(enn, enx, eny, enz, px, py, w, h, envx, envy, envz, encvx, encvy, encvz);
			enx = shb.x;
			eny = shb.y;
			encvx = shb.z;
			encvy = shb.w;
			enz += envz;
			if(enz < 0.0f)
			{
				enz = 0.0f;
				encvz = 0.0f;
				envz = 0.0f;
			}
			//----------
		}
	}

	/// <summary>
	/// Follower that exists only while its parent enp does. It walks a rectangular loop around the
	/// field, sometimes fires a type-specific attack at the player, and after defeat kicks its
	/// parent.
	/// </summary>
	void SunaoSis()
	{
		float			f = 0.0f;
		//追随先が不在なら消滅
		if(enp == null)
		{
			DestroyEnemy();
			return;
		}
		//初回処理
		if(ent == 0)
		{
			//余命設定
			enlife = 7.0f;
			encvx = 0.0f;
			encvy = 0.0f;
			encvz = 0.0f;
			// ena[1] is the starting lane index for the loop below: 0 for type 60, 1 for 58 and
			// 59, 2 for 63, and 3 for 61 and 62.
			switch(enn)
			{
				//スマート
				case 58 :
					ena[1] = 1.0f;
					break;
				//ピンク
				case 59 :
					ena[1] = 1.0f;
					break;
				//サレット
				case 60 :
					ena[1] = 0.0f;
					break;
				//キュート
				case 61 :
					ena[1] = 3.0f;
					break;
				//ヒール
				case 62 :
					ena[1] = 3.0f;
					break;
				//トール
				case 63 :
					ena[1] = 2.0f;
					break;
			}
			ena[2] = 0.0f;
		}

		//イニシャライズ
		envx = 0.0f;
		envy = 0.0f;
		envz = 0.0f;
		//生存中
		if(!endie)
		{
			//攻撃中
			if(enn == 61)
			{
				// ena[2] is the attack countdown. Type 61 shows frame 1 above 21 and frame 2 until
				// 0; other types switch at 14, the tick they fire.
				if(ena[2] > 21.0f)
				{
					anic = 1;
				}else{
					if(ena[2] > 0.0f)
					{
						anic = 2;
					}else{
						anic = 0;
					}
				}
			}else{
				if(ena[2] > 14.0f)
				{
					anic = 1;
				}else{
					if(ena[2] > 0.0f)
					{
						anic = 2;
					}else{
						anic = 0;
					}
				}
			}
		}else{
			// After defeat it shows frame 3 while the kick countdown runs, then frame 4.
			if(ena[2] > 0.0f)
			{
				anic = 3;
			}else{
				anic = 4;
			}
		}
		//方向判定
		if(Mathf.Abs(encvy) > Mathf.Abs(encvx))
		{
			// fldw * 10 is half the field width at the 20 units per cell used by the loop bounds,
			// so facing depends on which half the follower is in. Each sheet holds five frames per
			// facing, read at anih * 5 + anic.
			if(enx < Game_StageInit.fldw * 10)
			{
				anih = 3;
			}else{
				anih = 2;
			}
		}else{
			if(eny < Game_StageInit.fldh * 10)
			{
				anih = 1;
			}else{
				anih = 0;
			}
		}
		switch(enn)
		{
			//スマート
			case 58 :
				enSR.sprite = SCool_Chr[anih * 5 + anic];
				break;
			//ピンク
			case 59 :
				enSR.sprite = SHeat_Chr[anih * 5 + anic];
				break;
			//サレット
			case 60 :
				enSR.sprite = SSurre_Chr[anih * 5 + anic];
				break;
			//キュート
			case 61 :
				enSR.sprite = SCute_Chr[anih * 5 + anic];
				break;
			//ヒール
			case 62 :
				enSR.sprite = SHeel_Chr[anih * 5 + anic];
				break;
			//トール
			case 63 :
				enSR.sprite = STall_Chr[anih * 5 + anic];
				break;
		}
		//----------
		//消失確認
		if(!endie)
		{
			//攻撃中でない
			if(ena[2] == 0.0f)
			{
				// A 1-in-500 chance per idle tick starts a 28-tick attack; both branches set the
				// same value.
				if(Random.Range(0, 500) == 0)
				{
					if(enn == 61)
					{
						ena[2] = 28.0f;
					}else{
						ena[2] = 28.0f;
					}
				}
			}
			//攻撃中
			else
			{
				//攻撃中カウント
				ena[2] -= 1.0f;
				// The countdown drops before it is tested, so the first attack tick sees 27. Type
				// 61 fires four aimed type-48 shots at 21, 18, 15 and 12; the other types fire
				// once at 14.
				f = Mathf.Atan2(Game_MyCtrl.myy - eny, Game_MyCtrl.myx - enx) * 180.0f / Mathf.PI;
				f = Mathf.RoundToInt(f + 360.0f) % 360;
				//---
				//効果音再生
				if(enn == 61)
				{
					//ビーム弾
					if(ena[2] == 21.0f || ena[2] == 18.0f || ena[2] == 15.0f || ena[2] == 12.0f)
					{
						soundM.sePlay(23, 0.75f);
					}
				}else{
					//ビーム弾
					if(ena[2] == 14.0f)
					{
						//キャラ別弾丸発射
						switch(enn)
						{
							//スマート
							case 58 :
								//レイ
								soundM.sePlay(27, 0.75f);
								break;
							//ピンク
							case 59 :
								//ファイヤー弾
								soundM.sePlay(29, 0.75f);
								break;
							//サレット
							case 60 :
								//ビーム弾(単発)
								soundM.sePlay(7, 0.75f);
								break;
							//ヒール
							case 62 :
								//サンダー
								soundM.sePlay(11, 0.75f);
								break;
							//トール
							case 63 :
								//スパーク弾
								soundM.sePlay(29, 0.75f);
								break;
						}
					}
				}
				//---
				//キャラ別弾丸発射
				if(enn == 61)
				{
					//ビーム弾
					if(ena[2] == 21.0f || ena[2] == 18.0f || ena[2] == 15.0f || ena[2] == 12.0f)
					{
						enpEB.EnemyBorn(-1, 48, enx, eny, enz, false, f, 0.0f, null);
					}
				}else{
					//ビーム弾
					if(ena[2] == 14.0f)
					{
						//キャラ別弾丸発射
						switch(enn)
						{
							//スマート
							case 58 :
								//レイ
								enpEB.EnemyBorn(-1, 51, enx, eny, enz, false, f, 0.0f, null);
								break;
							//ピンク
							case 59 :
								//ファイヤー弾
								enpEB.EnemyBorn(-1, 64, enx, eny, enz, false, 0, 0.0f, null);
								break;
							//サレット
							case 60 :
								//ビーム弾(単発)
								enpEB.EnemyBorn(-1, 53, enx, eny, enz, false, f, 0.0f, null);
								enpEB.EnemyBorn(-1, 54, enx, eny, enz, false, f, 0.0f, null);
								break;
							//ヒール
							case 62 :
								//サンダー
								enpEB.EnemyBorn(-1, 44, enx, eny, enz, false, (f + 340.0f) % 360.0f, 0.0f, null);
								enpEB.EnemyBorn(-1, 44, enx, eny, enz, false, (f +  20.0f) % 360.0f, 0.0f, null);
								break;
							//トール
							case 63 :
								//スパーク弾
								enpEB.EnemyBorn(-1, 66, enx, eny, enz, false, 0, 0.0f, null);
								break;
						}
					}
				}
			}
		}else if(ena[2] > 0.0f){
			//消失後のキック動作
			ena[2] -= 1.0f;
			// When the post-defeat countdown reaches 0, 100 is added to the x of the parent's CVec
			// and its y and z are set to 0.
			if(ena[2] == 0.0f)
			{
				enp.GetComponent<Game_EnemyCtrl>().SetCVec(new Vector3(enp.GetComponent<Game_EnemyCtrl>().GetCVec().x + 100, 0.0f, 0.0f));
			}
		}
		//移動
		if(enp.GetComponent<Game_EnemyCtrl>().GetAct(1) == 0.0f)
		{
			// Movement runs even after defeat. With the parent's GetAct(1) at 0, lanes run 0 down
			// (+y), 1 left, 2 up and 3 right, each ending at its bound and stepping ena[1] by +1
			// mod 4. The bounds are 30 on the low sides and (fldh - 2.5) * 20 or (fldw - 1.5) * 20
			// on the high sides; fldw 16 gives 290.
			switch((int)ena[1])
			{
				//下
				case 0 :
					encvx = 0.0f;
					encvy = 2.25f;
					envx += encvx;
					envy += encvy;
					envz += encvz;
					enx += envx;
					eny += envy;
					enz += envz;
					if(eny > (Game_StageInit.fldh - 2.5f) * 20)
					{
						eny = (Game_StageInit.fldh - 2.5f) * 20;
						ena[1] = (ena[1] + 1.0f) % 4.0f;
					}
					break;
				//左
				case 1 :
					encvx = -2.25f;
					encvy = 0.0f;
					envx += encvx;
					envy += encvy;
					envz += encvz;
					enx += envx;
					eny += envy;
					enz += envz;
					if(enx < 30)
					{
						enx = 30;
						ena[1] = (ena[1] + 1.0f) % 4.0f;
					}
					break;
				//上
				case 2 :
					encvx = 0.0f;
					encvy = -2.25f;
					envx += encvx;
					envy += encvy;
					envz += encvz;
					enx += envx;
					eny += envy;
					enz += envz;
					if(eny < 30)
					{
						eny = 30;
						ena[1] = (ena[1] + 1.0f) % 4.0f;
					}
					break;
				//右
				case 3 :
					encvx = 2.25f;
					encvy = 0.0f;
					envx += encvx;
					envy += encvy;
					envz += encvz;
					enx += envx;
					eny += envy;
					enz += envz;
					if(enx > (Game_StageInit.fldw - 1.5f) * 20)
					{
						enx = (Game_StageInit.fldw - 1.5f) * 20;
						ena[1] = (ena[1] + 1.0f) % 4.0f;
					}
					break;
			}
		}else{
			// Otherwise each lane moves the opposite way and the index steps by +3 mod 4, one
			// back. The same lane value thus reverses the loop in place: 0 up, 3 left, 2 down, 1
			// right.
			switch((int)ena[1])
			{
				//上
				case 0 :
					encvx = 0.0f;
					encvy = -2.25f;
					envx += encvx;
					envy += encvy;
					envz += encvz;
					enx += envx;
					eny += envy;
					enz += envz;
					if(eny < 30)
					{
						eny = 30;
						ena[1] = (ena[1] + 3.0f) % 4.0f;
					}
					break;
				//右
				case 1 :
					encvx = 2.25f;
					encvy = 0.0f;
					envx += encvx;
					envy += encvy;
					envz += encvz;
					enx += envx;
					eny += envy;
					enz += envz;
					if(enx > (Game_StageInit.fldw - 1.5f) * 20)
					{
						enx = (Game_StageInit.fldw - 1.5f) * 20;
						ena[1] = (ena[1] + 3.0f) % 4.0f;
					}
					break;
				//下
				case 2 :
					encvx = 0.0f;
					encvy = 2.25f;
					envx += encvx;
					envy += encvy;
					envz += encvz;
					enx += envx;
					eny += envy;
					enz += envz;
					if(eny > (Game_StageInit.fldh - 2.5f) * 20)
					{
						eny = (Game_StageInit.fldh - 2.5f) * 20;
						ena[1] = (ena[1] + 3.0f) % 4.0f;
					}
					break;
				//左
				case 3 :
					encvx = -2.25f;
					encvy = 0.0f;
					envx += encvx;
					envy += encvy;
					envz += encvz;
					enx += envx;
					eny += envy;
					enz += envz;
					if(enx < 30)
					{
						enx = 30;
						ena[1] = (ena[1] + 3.0f) % 4.0f;
					}
					break;
			}
		}
	}
}
