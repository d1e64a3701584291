/*
 * Handles contact between an enemy object and other colliders, and all the damage, pickup and
 * death effects that follow. OnTriggerEnter2D passes the first contact on to OnTriggerStay2D,
 * which runs every frame of overlap. OnTriggerStay2D rebuilds the scaled hitbox fields px, py, w
 * and h, then drops contacts that are too far apart in z or that happen while the game is paused
 * or in a talk. It then treats the object as a pickup, a talk trigger, a hazard to the player, or
 * a target hit by an attack object with enn 35–47 or 72. DamageEnemy takes the damage amount, sets
 * invulnerability frames, and spawns damage points, coins, items and power gain. Most shared state
 * is static on Game_MyCtrl and Game_WarpJudge.
 */
using UnityEngine;

public partial class Game_EnemyCtrl : MonoBehaviour //敵キャラの様々な挙動を決めるスクリプト
{
    void OnTriggerStay2D(Collider2D col)
    {//衝突後、経過時間で常時呼び出し
        // tposz is reused: first as the z distance to the other object, later as the damage amount
        // passed to DamageEnemy.
        float tposz = 0f;
        if (col.gameObject == null) return;
        // px, py, w and h are fields, not locals; DamageEnemy reads them for effect position and
        // count, so they must be set before any damage call below.
        px = (int)enBC.offset.x;
        // Guards the division by localScale.y on the next line.
        if (transform.localScale.y != 0f)
        {
            // The offset is raised with the enemy's height enz. Example with offset.y 0, enz 40
            // and scale.y 0.01: 40 / 2 = 20, / 0.01 = 2000, / 100 = 20, so py = 20.
            py = (int)(enBC.offset.y + enz / 2 / transform.localScale.y / 100); //上昇高さに合わせた判定
        }
        else
        {
            py = (int)enBC.offset.y;
        }
        w = (int)enBC.size.x;
        h = (int)enBC.size.y;
        //拡大縮小を反映
        if (transform.localScale.x != 0.01f)
        {
            // At scale 0.01 the product would give back w, so it is skipped; at scale 0.02 a
            // 32-wide box becomes 64.
            w = (int)(w * transform.localScale.x * 100);
        }
        if (transform.localScale.y != 0.01f)
        {
            h = (int)(h * transform.localScale.y * 100);
        }
        //ここまで
        if (col.gameObject.tag == "My")
        {
            // Positive when the player is above the enemy.
            tposz = Game_MyCtrl.myz - enz; //自キャラクターのz軸距離
            //判定を下げる
            if (enn == 28 || enn == 31)
            {
                // Enemies 28 and 31 only check the lower bound, so a player any height above still
                // counts. All others need -22 <= tposz < 14; a player 14 units higher is ignored.
                if (tposz < -22f) return;
            }
            else
            {
                if (tposz < -22f || 14f <= tposz) return;
            }
        }
        if (col.gameObject.tag == "Enemy")
        {
            // The other object must carry Game_EnemyCtrl, because its z is read through GetPos.
            // Enemy-to-enemy contact uses a tighter lower bound (-14) than player contact (-22).
            tposz = col.gameObject.GetComponent<Game_EnemyCtrl>().GetPos().z - enz; //接触相手のz軸距離
            //判定を下げる
            if (enn == 28 || enn == 31)
            {
                if (tposz < -14f) return;
            }
            else
            {
                if (tposz < -14f || 14f <= tposz) return;
            }
        }
        // Enemy 15 stays harmless while ena[1] is 0.
        if (enn == 15 && ena[1] == 0) return; //地雷キャラの場合は落下完了後に判定を発生させる

        // Placed after the hitbox and z checks, so nothing below runs unless gamef is 1 and the
        // pause, ibox and talk flags are all clear.
        if (Game_WarpJudge.gamef != 1 || Game_WarpJudge.pausef || Game_WarpJudge.iboxf || Game_WarpJudge.talkf) return; //一時停止中や会話中は処理しない

        if (enn >= 39 && enn <= 41)
        {
            if (col.gameObject.tag == "My")
            {
                // Enemies 39, 40 and 41 vanish on touching the player once ent reaches 15, 20 or
                // 25. endie makes myatcn drop only once, even though this handler repeats every
                // frame of overlap.
                if (ent >= (enn - 39) * 5 + 15)
                {
                    if (endie == false)
                    {
                        endie = true;
                        Game_MyCtrl.myatcn--; //自キャラのビーム本数を減らす
                    }
                    if (Game_MyCtrl.myatcn <= 0)
                    {
                        Game_MyCtrl.myatt++;
                    }
                    DestroyEnemy();
                    return;
                }
            }
        }
        
        //敵キャラによる判定対象
        if (enhitt[0] != 0 || enhitt[1] != 0)
        {
            // Everything that reacts to the player is skipped while the miss state is active.
            if (col.gameObject.tag == "My" && !Game_WarpJudge.missf)
            {
                //強制会話発生のイベント開始
                if (enn == 22)
                {
                    // The talk starts only when the player is at z 0 and myswt is not positive.
                    // The return below runs either way, so enemy 22 never harms the player.
                    if (Game_MyCtrl.myz == 0 && Game_MyCtrl.myswt <= 0)
                    {
                        myOB.GetComponent<Game_MyCtrl>().TalkPos(enx, eny);
                        GameObject.Find("BGParent_Main").GetComponent<Game_AllyTalk>().StartTalk((int)ena[0]);
                    }
                    return;
                }
                //コインやアイテムの場合
                if (enn == 23)
                {//コイン
                    soundM.sePlay(18, 0.75f);
                    // Enemies 23, 24 and 25 add 1, 10 and 100, capped at 990. For example, 950 +
                    // 100 gives 990.
                    Game_WarpJudge.coin = Mathf.Min(Game_WarpJudge.coin + 1, 990);
                    Destroy(gameObject);
                    return;
                }
                if (enn == 24)
                {//コイン
                    soundM.sePlay(18, 0.75f);
                    Game_WarpJudge.coin = Mathf.Min(Game_WarpJudge.coin + 10, 990);
                    Destroy(gameObject);
                    return;
                }
                if (enn == 25)
                {//コイン
                    soundM.sePlay(18, 0.75f);
                    Game_WarpJudge.coin = Mathf.Min(Game_WarpJudge.coin + 100, 990);
                    Destroy(gameObject);
                    return;
                }
                if (enn == 26)
                {//各種アイテム
                    // ena[0] picks the item kind. ena[1] is an index into flag arrays such as
                    // nritemf.
                    switch ((int)ena[0])
                    {
                        case 0:
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                        case 6: //世界観のアイテム
                            soundM.sePlay(20, 0.75f);
                            // Kinds 0–6 set their own equipf slot. Kinds 0–3 also raise both max
                            // life (lifeup) and current life by 2, then redraw gauge 0.
                            Game_WarpJudge.equipf[(int)ena[0]] = true;
                            if (ena[0] < 4)
                            {//プロテクタ類は体力+2
                                Game_WarpJudge.lifeup += 2;
                                Game_MyCtrl.mylife += 2;
                                bgWJ.DrawGuage(0);
                            }
                            break;
                        case 7: //攻撃説明
                            soundM.sePlay(20, 0.75f);
                            // The modulo keeps the index below 40; for example, ena[1] = 43 sets
                            // slot 3.
                            Game_WarpJudge.aadatasf[(int)ena[1] % 40] = true;
                            break;
                        case 8:
                        case 9:
                        case 10:
                        case 11:
                        case 12:
                        case 13:
                        case 14:
                        case 15:
                        case 16:
                        case 17:
                        case 18:
                        case 19:
                        case 20:
                        case 21:
                        case 22:
                            soundM.sePlay(20, 0.75f);
                            // Kinds 8–22 map to sitemf slots 0–14 and talk ids 64–78. For example,
                            // kind 10 sets sitemf[2] and starts talk 66.
                            Game_WarpJudge.sitemf[(int)ena[0] - 8] = true;
                            Game_WarpJudge.nritemf[(int)ena[1]] = true;
                            GameObject.Find("BGParent_Main").GetComponent<Game_AllyTalk>().StartTalk((int)ena[0] - 8 + 64);
                            break;
                        case 23: //回復ドリンク
                            // Max life is lifeup + 8. At full life the drink is stored instead, up
                            // to 9. Otherwise it heals 3 without passing the max: with lifeup 4
                            // and life 10, min(13, 12) gives 12.
                            if (Game_MyCtrl.mylife >= Game_WarpJudge.lifeup + 8)
                            {
                                soundM.sePlay(21, 0.75f);
                                Game_WarpJudge.pdrink = Mathf.Min(Game_WarpJudge.pdrink + 1, 9);
                            }
                            else
                            {
                                soundM.sePlay(19, 0.75f);
                                Game_MyCtrl.mylife = Mathf.Min(Game_MyCtrl.mylife + 3, Game_WarpJudge.lifeup + 8);
                                bgWJ.DrawGuage(0);
                            }
                            Game_WarpJudge.nritemf[(int)ena[1]] = true;
                            break;
                        case 24: //スタドリ
                            if (Game_MyCtrl.mylife >= Game_WarpJudge.lifeup + 8)
                            {
                                soundM.sePlay(21, 0.75f);
                                // At full life it is stored, up to 2. Otherwise life jumps
                                // straight to the max.
                                Game_WarpJudge.sdrink = Mathf.Min(Game_WarpJudge.sdrink + 1, 2);
                            }
                            else
                            {
                                soundM.sePlay(19, 0.75f);
                                Game_MyCtrl.mylife = Game_WarpJudge.lifeup + 8;
                                bgWJ.DrawGuage(0);
                            }
                            Game_WarpJudge.nritemf[(int)ena[1]] = true;
                            break;
                        case 25: //ストック追加
                            soundM.sePlay(20, 0.75f);
                            // Stock is capped at 10 and redrawn.
                            Game_WarpJudge.zanki = Mathf.Min(Game_WarpJudge.zanki + 1, 10);
                            bgWJ.DrawZanki(Game_WarpJudge.zanki);
                            Game_WarpJudge.nritemf[(int)ena[1]] = true;
                            break;
                    }
                    // Reached for every ena[0] value, including ones no case handles, so the
                    // pickup is always removed.
                    Destroy(gameObject);
                    return;
                }

                //自キャラ
                if (!endie)
                {
                    // While mymuts is positive the player is not hurt. Instead, an enemy that has
                    // enhitt[1] set takes damage from the contact.
                    if (Game_MyCtrl.mymuts > 0)
                    {//無敵時間中
                        if (enhitt[1] != 0)
                        {
                            // This parses as enhitt[1] == 2 || (eng && enmutd <= 0): only a sound
                            // plays and there is no damage. Otherwise, if the enemy's own
                            // invulnerability (enmutd) has run out, bosses 27–34 lose 4 life and
                            // the rest take 128, which kills them.
                            if (enhitt[1] == 2 || eng && enmutd <= 0) soundM.sePlay(33, 0.5f); //剣判定がない、地雷キャラの場合
                            else if (enmutd <= 0)
                            {
                                soundM.sePlay(32, 0.75f);
                                if (27 <= enn && enn < 35) DamageEnemy(col, 4f); //ボスの場合はライフ減少
                                else DamageEnemy(col, 128f); //無敵時間中に自キャラへ当たって消滅
                            }
                        }
                    }
                    else
                    {//無敵時間中でない場合
                        // The player is hurt only when myswt and mymutd are both at or below 0 and
                        // this enemy has enhitt[0] set. enhitt[0] + 12 also picks the hit sound
                        // below.
                        if (Game_MyCtrl.myswt <= 0 && Game_MyCtrl.mymutd <= 0 && enhitt[0] != 0)
                        {
                            // The fur absorbs the hit: one fur is used up, the player gets 120
                            // frames of mymutd, and no life is lost. myilc is not counted in this
                            // branch.
                            if (Game_WarpJudge.fur > 0)
                            {//毛皮の防具を装備中
                                soundM.sePlay(enhitt[0] + 12, 0.75f);
                                Game_WarpJudge.fur--;
                                Game_MyCtrl.mymutd = 120;
                            }
                            else
                            {//自キャラのライフ減少
                                soundM.sePlay(enhitt[0] + 12, 0.75f);
                                // Enemies 37, 50 and 57 deal 2 and the rest deal 1. When mychr is
                                // 4 the damage doubles, so 4 or 2.
                                if (enn == 37 || enn == 50 || enn == 57)
                                {
                                    if (Game_MyCtrl.mychr == 4) Game_MyCtrl.mylife -= 4; //サリエルの場合は被ダメージ2倍
                                    else Game_MyCtrl.mylife -= 2;
                                }
                                else
                                {
                                    if (Game_MyCtrl.mychr == 4) Game_MyCtrl.mylife -= 2; //サリエルの場合は被ダメージ2倍
                                    else Game_MyCtrl.mylife -= 1;
                                }
                                bgWJ.DrawGuage(0);
                                // Any hit resets myatn and myatt.
                                Game_MyCtrl.myatn = 0;
                                Game_MyCtrl.myatt = 0;
                                if (Game_MyCtrl.mylife > 0)
                                {//一確を避ける
                                    // A surviving player gets 24 frames of mydam and 120 frames of
                                    // mymutd, and the sprite tint is reset to opaque white.
                                    Game_MyCtrl.mydam = 24;
                                    Game_MyCtrl.mymutd = 120;
                                    myOB.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                                    if (enhitt[0] >= 2)
                                    {//睡眠デバフを受ける敵キャラ
                                        // enhitt[0] values of 2 and up spawn enemy 74 at the
                                        // player's position, with enhitt[0] - 2 as its parameter.
                                        // For example, enhitt[0] = 3 passes 1.
                                        enpEB.EnemyBorn(-1, 74, Game_MyCtrl.myx, Game_MyCtrl.myy, Game_MyCtrl.myz, false, enhitt[0] - 2, 0f, null);
                                    }
                                }
                                else
                                {
                                    // At 0 life or below: sound 17, the music stops, and the miss
                                    // state starts with a counter of 180.
                                    soundM.sePlay(17, 0.75f);
                                    soundM.bgmStop();
                                    Game_WarpJudge.missf = true;
                                    Game_WarpJudge.missc = 30 * 6;
                                }

                                // Every fifth life-losing hit, fatal ones included, lowers socks
                                // and gloves by one each, never below 0.
                                Game_MyCtrl.myilc++;
                                if (Game_MyCtrl.myilc >= 5)
                                {
                                    Game_MyCtrl.myilc = 0;
                                    Game_WarpJudge.socks = Mathf.Max(Game_WarpJudge.socks - 1, 0);
                                    Game_WarpJudge.gloves = Mathf.Max(Game_WarpJudge.gloves - 1, 0);
                                }
                            }
                        }
                    }
                }
            }

            //攻撃判定に当たった敵キャラの場合
            if (enhitt[1] != 0 && col.gameObject.tag == "Enemy")
            {
                // The other object must be enemy 35–47 or 72; && binds before ||.
                if (35 <= col.gameObject.GetComponent<Game_EnemyCtrl>().enn && col.gameObject.GetComponent<Game_EnemyCtrl>().enn < 48 || col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 72)
                {
                    // Only counts while the attack object's GetAct(1) is 1.
                    if (col.gameObject.GetComponent<Game_EnemyCtrl>().GetAct(1) == 1)
                    {//ダメージ判定中のとき
                        // Parsed as enhitt[1] == 2 || (eng && enmutd <= 0). This enemy takes no
                        // damage, but attack objects 35–37 and 44 are still removed, and 45 and 46
                        // are pushed by SetCVec. The return skips the damage code.
                        if (enhitt[1] == 2 || eng && enmutd <= 0)
                        {//剣判定がない、地雷キャラの場合
                            soundM.sePlay(33, 0.5f);
                            if (35 <= col.gameObject.GetComponent<Game_EnemyCtrl>().enn && col.gameObject.GetComponent<Game_EnemyCtrl>().enn < 38 || col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 44) col.gameObject.GetComponent<Game_EnemyCtrl>().DestroyEnemy();
                            if (col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 45 || col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 46) col.gameObject.GetComponent<Game_EnemyCtrl>().SetCVec(new Vector3(100f, 0f, 0f)); //ノックバック
                            return;
                        }
                        if (endie == false)
                        {
                            if (enmutd <= 0)
                            {
                                soundM.sePlay(32, 0.75f);
                                //相手の敵キャラごとに処理を分ける
                                if (col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 35)
                                {
                                    // Damage table keyed by the attack object's enn. Most entries
                                    // are a base plus 0.1 per glove: enemy 36 with 3 gloves gives
                                    // 1.125 + 0.3 = 1.425.
                                    tposz = 0.75f + Game_WarpJudge.gloves * 0.1f;
                                }
                                else if (col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 36)
                                {
                                    tposz = 1.125f + Game_WarpJudge.gloves * 0.1f;
                                }
                                else if (col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 37)
                                {
                                    tposz = 1.5f + Game_WarpJudge.gloves * 0.1f;
                                }
                                else if (col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 38)
                                {
                                    // Attacks 38, 41, 44 and 72 with GetAct(0) >= 2 deal a fixed
                                    // amount to bosses 27–34 (6.5, 7.25, 4.75 or 4). Against
                                    // others they deal 128, which kills the target, and in
                                    // DamageEnemy a value of exactly 128 also forces a coin drop.
                                    if (27 <= enn && enn < 35) tposz = 6.5f;
                                    else tposz = 128f;
                                }
                                else if (col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 39)
                                {
                                    tposz = 0.875f + Game_WarpJudge.gloves * 0.1f;
                                }
                                else if (col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 40)
                                {
                                    tposz = 1.25f + Game_WarpJudge.gloves * 0.1f;
                                }
                                else if (col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 41)
                                {
                                    if (27 <= enn && enn < 35) tposz = 7.25f;
                                    else tposz = 128f;
                                }
                                else if (col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 42)
                                {
                                    tposz = 1f + Game_WarpJudge.gloves * 0.1f;
                                }
                                else if (col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 43)
                                {
                                    tposz = 1.375f + Game_WarpJudge.gloves * 0.1f;
                                }
                                else if (col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 44)
                                {
                                    if (27 <= enn && enn < 35) tposz = 4.75f;
                                    else tposz = 128f;
                                }
                                else if (col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 45 || (col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 72 && col.gameObject.GetComponent<Game_EnemyCtrl>().GetAct(0) == 0))
                                {
                                    tposz = 1.125f + Game_WarpJudge.gloves * 0.1f;
                                }
                                else if (col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 46 || (col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 72 && col.gameObject.GetComponent<Game_EnemyCtrl>().GetAct(0) == 1))
                                {
                                    tposz = 1.5f + Game_WarpJudge.gloves * 0.1f;
                                }
                                else if (col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 72 && col.gameObject.GetComponent<Game_EnemyCtrl>().GetAct(0) >= 2)
                                {
                                    if (27 <= enn && enn < 35) tposz = 4f;
                                    else tposz = 128f;
                                }
                                else if (col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 47)
                                {
                                    tposz = 1f + Game_WarpJudge.gloves * 0.1f;
                                }
                                // By this point tposz holds a damage amount, not a distance.
                                DamageEnemy(col, tposz);
                            }
                            // Runs even while enmutd keeps this enemy from taking damage, so the
                            // attack object is still used up or pushed back on contact.
                            if (35 <= col.gameObject.GetComponent<Game_EnemyCtrl>().enn && col.gameObject.GetComponent<Game_EnemyCtrl>().enn < 38 || col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 44) col.gameObject.GetComponent<Game_EnemyCtrl>().DestroyEnemy();
                            if (col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 45 || col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 46) col.gameObject.GetComponent<Game_EnemyCtrl>().SetCVec(new Vector3(100f, 0f, 0f)); //ノックバック
                        }
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Takes minusl from enlife. If the enemy survives, it sets invulnerability frames (enmutd) and
    /// spawns damage points. If not, it runs the death handling for its group: bosses 27–34,
    /// enemies 58–63, or everything else.
    /// </summary>
    void DamageEnemy(Collider2D col, float minusl)
    {
        int coinrnd, dmcn;
        //敵キャラにダメージ
        enlife -= minusl;
        if (enlife > 0)
        {
            // Bosses 27–34 and enemies 58–63 redraw gauge 2 and get invulnerability frames by
            // source. Player contact gives 150. Attack objects 35–37, 39, 40 and 47 give 75.
            // Objects 42, 43, 45, 46 and 72 with GetAct(0) < 2 give 120. Anything else gives 150.
            if ((27 <= enn && enn < 35) || (58 <= enn && enn < 64))
            {
                bgWJ.DrawGuage(2);
                //相手が自キャラクターの場合は無敵
                if (col.gameObject.tag == "My")
                {
                    enmutd = 150;
                }
                else if (35 <= col.gameObject.GetComponent<Game_EnemyCtrl>().enn && col.gameObject.GetComponent<Game_EnemyCtrl>().enn < 38 || col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 39 || col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 40 || col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 47)
                {
                    enmutd = 75;
                }
                else if (col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 42 || col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 43 || col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 45 || col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 46 || (col.gameObject.GetComponent<Game_EnemyCtrl>().enn == 72 && col.gameObject.GetComponent<Game_EnemyCtrl>().GetAct(0) < 2))
                {
                    enmutd = 120;
                }
                else
                {
                    enmutd = 150;
                }
            }
            else
            {
                // Other enemies get only 30 frames. Enemies 7 and 8 are also stopped, set eng, and
                // load ena[1] = 2 and ena[2] = 240.
                enmutd = 30;
                if (enn == 7 || enn == 8)
                {
                    ena[1] = 2f;
                    ena[2] = 240f;
                    encvx = 0f;
                    encvy = 0f;
                    encvz = 0f;
                    eng = true;
                }
            }
            // w + h is divided as integers before rounding. For example, 64 + 48 = 112, 112 / 32 =
            // 3, minus 1 gives 2 damage points. Any w + h under 64 gives 0.
            dmcn = (int)Mathf.Max(Mathf.Round((w + h) / 32) - 1, 0); //ダメージポイントの個数
            enpEB.EnemyBorn(-1, 71, enx + px, eny + py, 0f, false, dmcn, 0f, null); //ダメージポイント
        }
        else
        {
            //敵キャラ死亡
            if (27 <= enn && enn < 35)
            {
                //敵キャラのライフが0以下でもボスキャラのダメージポイントは出す
                if (enn != 33 && enn != 34)
                {
                    // Bosses 33 and 34 skip this sound and the damage points. Boss 29 uses sound
                    // 22 and the others use 17; each spawns 7 damage points.
                    if (enn == 29)
                    {
                        soundM.sePlay(22, 0.75f);
                    }
                    else
                    {
                        soundM.sePlay(17, 0.75f);
                    }
                    enpEB.EnemyBorn(-1, 71, enx + px, eny + py, 0f, false, 7f, 0f, null); //ダメージポイント
                }

                bgWJ.DrawGuage(2);
                endie = true;
                ena[1] = 0f;
                ena[2] = 0f;
                // Boss 33 plays sound 34, stops the music, freezes in place, and loads ena[2] =
                // 480.
                if (enn == 33)
                {
                    soundM.sePlay(34, 0.75f);
                    soundM.bgmStop();
                    ena[2] = 480f;
                    encvx = 0f;
                    encvy = 0f;
                    encvz = 0f;
                }
                else if (enn == 34)
                {
                    soundM.bgmStop();
                    // Boss 34 stops the music silently, freezes, and loads ena[2] with a longer
                    // 700.
                    ena[2] = 480f + 220f;
                    encvx = 0f;
                    encvy = 0f;
                    encvz = 0f;
                }
                else
                {
                    // Other bosses are thrown away from the player along the axis with the larger
                    // gap, at speed 1.5, with an upward encvz of 4. Ties go to x. For example, a
                    // player 50 to the right and 10 below gives encvx = -1.5.
                    if (Mathf.Abs(Game_MyCtrl.myy - eny) > Mathf.Abs(Game_MyCtrl.myx - enx))
                    {
                        encvx = 0f;
                        if (Game_MyCtrl.myy - eny < 0f)
                        {
                            encvy = 1.5f;
                        }
                        else
                        {
                            encvy = -1.5f;
                        }
                    }
                    else
                    {
                        encvy = 0f;
                        if (Game_MyCtrl.myx - enx < 0f)
                        {
                            encvx = 1.5f;
                        }
                        else
                        {
                            encvx = -1.5f;
                        }
                    }
                    encvz = 4f;

                    // Bosses 27–32 check sitemf slots 0–5 and spawn an item with argument enn -
                    // 19, so 8–13.
                    if (!Game_WarpJudge.sitemf[enn - 27])
                    {//売り切れでないなら
                        enpEB.EnemyBorn(-1, 26, 170f, 190f, 0f, false, enn - 19, 0f, null); //アイテム
                    }

                    // Outside stage 8, boss 30 also checks sitemf[13] and boss 31 checks
                    // sitemf[14] for a second item, with arguments 21 and 22. These are 8 above
                    // the slots, the same offset the enn 26 pickup subtracts from ena[0]. Every
                    // other boss drops a 100 coin instead.
                    if (Game_WarpJudge.stage != 8)
                    {
                        if (enn == 30)
                        {
                            if (!Game_WarpJudge.sitemf[13])
                            {//売り切れでないなら
                                enpEB.EnemyBorn(-1, 26, 230f, 190f, 0f, false, 21f, 0f, null); //アイテム
                            }
                        }
                        else if (enn == 31)
                        {
                            if (!Game_WarpJudge.sitemf[14])
                            {//売り切れでないなら
                                enpEB.EnemyBorn(-1, 26, 230f, 190f, 0f, false, 22f, 0f, null); //アイテム
                            }
                        }
                        else
                        {
                            enpEB.EnemyBorn(-1, 25, 230f, 190f, 0f, false, 0f, 0f, null); //コイン
                        }
                    }
                    else
                    {
                        // On stage 8 every boss in this group drops a 100 coin.
                        enpEB.EnemyBorn(-1, 25, 230f, 190f, 0f, false, 0f, 0f, null); //コイン
                    }

                }
            }
            else if (58 <= enn && enn < 64)
            {
                // Enemies 58–63 spawn 7 damage points, are marked dying, and load ena[2] = 60.
                // They are not destroyed here.
                soundM.sePlay(17, 0.75f);
                enpEB.EnemyBorn(-1, 71, enx + px, eny + py, 0f, false, 7f, 0f, null); //ダメージポイント
                endie = true;
                ena[2] = 60f;
            }
            else
            {
                dmcn = (int)Mathf.Max(Mathf.Round((w + h) / 32) - 1, 0); //ダメージポイントの個数
                enpEB.EnemyBorn(-1, 71, enx + px, eny + py, 0f, false, dmcn, 0f, null); //ダメージポイント
                
                //一定確率でコインを落とす
                if (Random.Range(0, 15) == 0 || minusl == 128f)
                {
                    coinrnd = Random.Range(0, 61);
                    if (coinrnd == 0)
                    {//百円
                        enpEB.EnemyBorn(-1, 25, enx + px, eny + py, 0f, false, 0f, 0f, null); //コイン
                    }
                    else
                    {
                        if (coinrnd < 21)
                        {//十円
                            enpEB.EnemyBorn(-1, 24, enx + px, eny + py, 0f, false, 0f, 0f, null); //コイン
                        }
                        else
                        {//一円
                            enpEB.EnemyBorn(-1, 23, enx + px, eny + py, 0f, false, 0f, 0f, null); //コイン
                        }
                    }
                }
                //自キャラのパワーが増加
                if (Game_MyCtrl.mypow < 10f)
                {
                    // Power is only gained if the enemy was not already dying, so the same kill
                    // cannot add it twice. Enemies below 22 give 1 and the rest give 0.5.
                    if (endie == false)
                    {
                        if (enn < 22)
                        {
                            Game_MyCtrl.mypow += 1f;
                        }
                        else
                        {
                            Game_MyCtrl.mypow += 0.5f;
                        }
                    }
                    // Clamps any overshoot and plays a sound on reaching the cap. For example, 9.5
                    // + 1 gives 10.5, which becomes 10.
                    if (Game_MyCtrl.mypow >= 10f)
                    {
                        soundM.sePlay(20, 0.75f);
                        Game_MyCtrl.mypow = 10f; //上限は10に固定
                    }
                }
                bgWJ.DrawGuage(1);
                // endie is set before DestroyEnemy so that any later contact in this frame sees
                // the enemy as dying.
                endie = true;
                if (enn == 6)
                {//ローマ兵のカウントを減らす
                    // Lowers the live count kept by Game_EnemyBorn when an enemy 6 dies.
                    Game_EnemyBorn.romacn--;
                }
                DestroyEnemy(); //敵キャラ消去
            }
        }
    }


    void OnTriggerEnter2D(Collider2D col) // 他のコライダと接触したときの命令
    {
        // Forwards a new contact to OnTriggerStay2D unless the newly spawned side still has ent 0.
        if (col.gameObject == null) return;

        // For enemy contact the other enemy's ent is checked. For any other collider this enemy's
        // own ent is checked.
        if (col.gameObject.tag == "Enemy")
        {
            //生成後1フレーム目は接触判定を無効にする
            if (col.gameObject.GetComponent<Game_EnemyCtrl>().ent > 0)
            {
                OnTriggerStay2D(col);
            }
        }
        else if (ent > 0)
        {
            OnTriggerStay2D(col);
        }
    }
}
