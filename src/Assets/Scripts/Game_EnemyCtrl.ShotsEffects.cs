/*
 * Step routines for shots and effect objects of the enemy controller. Each method sets its
 * velocity and parameters from ena[] while ent is 0, clears the per-step velocity envx/envy/envz,
 * updates the sprite, then moves the object and checks its end condition. Motion follows one
 * pattern: the base velocity encvx/encvy/encvz is added into env* and then into the position, and
 * Game_SpHitBG takes over the x/y move once bouncing is on, reporting a wall hit as 100 in a
 * velocity component. New objects come from enpEB.EnemyBorn at position plus px/py, and every
 * removal is DestroyEnemy followed by return, so the rest of the step is skipped.
 */
using UnityEngine;
//弾、植物、敵執行
public partial class Game_EnemyCtrl : MonoBehaviour {

    /// <summary>
    /// Lobbed shot for types 64 and 66. It arcs under gravity and, on touching the ground, spawns
    /// one type-65 object for 64 or a ring of eight type-37 objects for 66, then removes itself.
    /// </summary>
    void Shot1() {
        int i;

        if (ent == 0) {
            enlife = 0.5f;
            // Type 66 with ena[0] == 1 gets no horizontal speed and only a small upward kick, so
            // it drops almost straight down.
            if (enn == 66 && ena[0] == 1f) {
                encvx = 0f;
                encvy = 0f;
                encvz = 0.125f;
            }
            else {
                // The divisor 44 matches the flight time. Gravity is applied before the first
                // move, so the climb is 5.375, 5.125 and so on, which sums to exactly zero after
                // 44 steps. Starting at enz 0, the shot is back at height 0 over the aimed point
                // on step 44 and lands, with enz below 0, on step 45.
                encvx = (Game_MyCtrl.myx - enx) / 44;
                encvy = (Game_MyCtrl.myy - eny) / 44;
                encvz = 5.625f;
            }
        }
        envx = 0f;
        envy = 0f;
        envz = 0f;

        switch(enn) {//キャラ
            case 64: {//火炎
                anic = 0;
                enSR.sprite = Flame_Chr[anic];
                break;
            }
            case 66: {//擲弾
                anic = 1;
                enSR.sprite = Grenade_Chr[anic];
                break;
            }
        }
        if (!endie) {
            // Gravity of 0.25 per step with a fall speed capped at -6.5. From the 5.625 launch the
            // fall speed only reaches -5.625, so the cap only limits longer falls.
            encvz -= 0.25f;
            if (encvz < -6.5f) {
                encvz = -6.5f;
            }
            //いろいろ加算
            envx += encvx;
            envy += encvy;
            envz += encvz;
            enx += envx;
            eny += envy;
            enz += envz;
            //地面ににぶち当たった
            if (enz < 0f) {
                enz = 0f;
                encvz = 0f;
                envz = 0f;
                soundM.sePlay(12,0.75f);
                switch (enn) {
                    case 64: {
                    //火球
                        enpEB.EnemyBorn(-1, 65, enx + px, eny + py, enz, false, 0f, 0f, null);

                        break;
                    }
                    case 66: {
                    //残り火
                        for (i = 0; i < 8; i++) {
                            // i * 45 spreads the eight objects at 0, 45, and so on up to 315
                            // degrees.
                            enpEB.EnemyBorn(-1, 37, enx + px, eny + py, enz, false, i * 45, 0f, null);
                        }
                        break;
                    }
                }
                DestroyEnemy();
                return;
            }
        }
    }

    /// <summary>
    /// Flame pillar whose vertical scale follows the countdown ena[2]. The countdown starts at 60
    /// and drops by 1 each step, so the flame grows, holds, shrinks and is removed after 60 steps.
    /// </summary>
    void Flame() {
        if (ent == 0) {
            encvx = 0f;
            encvy = 0f;
            encvz = 0f;
            ena[1] = 0f;
            ena[2] = 60f;
        }

        envx = 0f;
        envy = 0f;
        envz = 0f;

        // anit cycles 0 to 9, so the sprite is normal for 0 to 4 and mirrored for 5 to 9.
        anit = (anit + 1) % 10;
        enSR.sprite = Flame_Chr[1];//キャラ
        if (anit < 5) {
            enSR.flipX = false;
        }
        else {
            enSR.flipX = true;
        }

        if (!endie) {
            ena[2] --;
            // For ena[2] from 59 to 55 the y scale is (60 - ena[2]) * 0.002, rising from 0.002 to
            // 0.01.
            if (54 < ena[2]) {//伸びる
                transform.localScale = new Vector3(0.01f, -(ena[2] - 60f) * 0.01f / 5f, 1f);
            } else if (5 < ena[2]) {//全開
                transform.localScale = new Vector3(0.01f, 0.01f, 1f);
            } else if (0 < ena[2]) {//縮む
                transform.localScale = new Vector3(0.01f, (ena[2] - 1f) * 0.01f / 5f, 1f);
            } else if (ena[2] == 0) {
                DestroyEnemy();
                return;
            }
        }
    }

    /// <summary>
    /// Bouncing ball that moves at speed 7 along angle ena[0] in degrees and spins 24 degrees a
    /// step. It bounces off the background once ent reaches 5, and at age 600 it spawns a type-71
    /// object and is removed.
    /// </summary>
    void BBall() {
        float spe = 0f;

        if (ent == 0) {
            spe = 7f;
            // Angles outside [0, 360) skip the switch and leave encvx/encvy unchanged. The four
            // axis angles get exact components instead of cos/sin values with rounding residue.
            if (0f <= ena[0] && ena[0] < 360f) {
                switch ((int)ena[0]) {
                    case 270: {
                        encvx = 0f;
                        encvy = -spe;
                        break;
                    }
                    case 90: {
                        encvx = 0f;
                        encvy = spe;
                        break;
                    }
                    case 180: {
                        encvx = -spe;
                        encvy = 0f;
                        break;
                    }
                    case 0: {
                        encvx = spe;
                        encvy = 0f;
                        break;
                    }
                    default: {
                        encvx = Mathf.Cos(ena[0] / 180 * Mathf.PI) * spe;
                        encvy = Mathf.Sin(ena[0] / 180 * Mathf.PI) * spe;
                        break;
                    }
                }
            }
            encvz = 0f;
        }

        envx = 0f;
        envy = 0f;
        envz = 0f;

        anic = 0;//キャラ
        enSR.sprite = BBall_Chr[anic];
        transform.Rotate(new Vector3(0, 0, 24));
        if (!endie) {
            //いろいろ加算
            envx += encvx;
            envy += encvy;
            envz += encvz;
            if (5 <= ent) {//開始5f以降は　跳ね返り有
                // SpHitBG replaces the plain x/y move. Its x/y are the new position and its z/w
                // the next base velocity, where a component of 100 marks a hit that the checks
                // below turn into a reflection.
                shb = new Game_SpHitBG().SpHitBG(enn, enx, eny, enz, px, py, w, h, envx, envy, envz, encvx, encvy, encvz);
                enx = shb.x;
                eny = shb.y;
                encvx = shb.z;
                encvy = shb.w;
            }
            else {
                enx += envx;
                eny += envy;
            }
            enz += envz;
            //地面ににぶち当たった
            if (enz < 0f) {
                enz = 0f;
                encvz = 0f;
                envz = 0f;
            }
            //跳ね返り有効（下）
            if (encvy == 100f) {
                spe = 7f;
                ena[0] = Mathf.RoundToInt(-ena[0] + 360f) % 360;
                encvx = Mathf.Cos(ena[0] / 180 * Mathf.PI) * spe;
                encvy = Mathf.Sin(ena[0] / 180 * Mathf.PI) * spe;
            }
            //跳ね返り有効（横）
            if (encvx == 100f) {
                spe = 7f;
                ena[0] = Mathf.RoundToInt(-(ena[0] - 90) + 90 + 360) % 360;
                encvx = Mathf.Cos(ena[0] / 180 * Mathf.PI) * spe;
                encvy = Mathf.Sin(ena[0] / 180 * Mathf.PI) * spe;
            }

            // At age 600 the ball leaves a type-71 object at its spot; Clash picks its sprites by
            // enn - 71.
            if (600 <= ent) {//寿命
                enpEB.EnemyBorn(-1, 71, enx + px, eny + py, enz, false, 0f, 0f, null);
                DestroyEnemy();
                return;
            }
        }
    }

    /// <summary>
    /// Homing laser made of a head, where ena[1] is 0, and two trailing parts, where ena[1] is 1
    /// and 2. The head spawns the parts with itself as parent. Part n begins steering at ent n*5
    /// and aims at the head's GetOPos entry n*5 - 1, while the head aims at the player.
    /// </summary>
    void Laser() {
        int i;
        float[] va = new float[3];

        // A trailing part removes itself as soon as its parent reference is gone.
        if (ena[1] != 0f && enp == null) {
            DestroyEnemy();
            return;
        }

        if (ent == 0) {
            enlife = 0.5f;
            //どうさんとうのままだと　移動速度に影響されて
            //当たり判定に齟齬が出る
            va[0] = 0.25f;
            // Until steering starts, the object creeps at 0.25 along ena[0]. Its speed jumps to 4
            // once ent reaches ena[1]*5.
            if (0f <= ena[0] && ena[0] < 360f) {
                switch ((int)ena[0]) {
                    case 270: {
                        encvx = 0f;
                        encvy = -va[0];
                        break;
                    }
                    case 90: {
                        encvx = 0f;
                        encvy = va[0];
                        break;
                    }
                    case 180: {
                        encvx = -va[0];
                        encvy = 0f;
                        break;
                    }
                    case 0: {
                        encvx = va[0];
                        encvy = 0f;
                        break;
                    }
                    default: {
                        encvx = Mathf.Cos(ena[0] / 180 * Mathf.PI) * va[0];
                        encvy = Mathf.Sin(ena[0] / 180 * Mathf.PI) * va[0];
                        break;
                    }
                }
            }
            encvz = 0f;

            //影の生成
            if (ena[1] == 0f) {
                // Only the head spawns parts. It creates two type-69 objects at its own position
                // and angle, with second parameter 1 and 2 and this gameObject as parent.
                enpEB.EnemyBorn(-1, 69, enx + 0, eny + 0,
                    enz, false, ena[0], 1f, this.gameObject);
                enpEB.EnemyBorn(-1, 69, enx + 0, eny + 0,
                    enz, false, ena[0], 2f, this.gameObject);
            }
        }

        envx = 0f;
        envy = 0f;
        envz = 0f;

        // anit cycles 0 to 5, and anit % 8 / 2 gives 0, 0, 1, 1, 2, 2. The tint therefore steps
        // white, 0.75 grey, 0.5 grey, changing every two steps.
        anit = (anit + 1) % 6;
        // The sprite index equals the part number 0 to 2.
        anic = (int)ena[1];//キャラ
        enSR.sprite = Laser_Chr[anic];
        if (Mathf.Abs(anit) % 8 / 2 == 0) {
            enSR.color = new Color(1f, 1f, 1f, 1f);
        }
        else if (Mathf.Abs(anit) % 8 / 2 == 2) {
            enSR.color = new Color(.5f, .5f, .5f, 1f);
        }
        else {
            enSR.color = new Color(.75f, .75f, .75f, 1f);
        }
        if (!endie) {
            // Steering starts at once for the head, at ent 5 for part 1 and at ent 10 for part 2.
            if (ent >= ena[1] * 5f) {
                if (ena[1] == 0f) {
                    va[0] = Mathf.Atan2(Game_MyCtrl.myy - eny, Game_MyCtrl.myx - enx) * 180 / Mathf.PI;
                }
                else {
                    // The index ena[1]*5 - 1 is 4 for part 1 and 9 for part 2, both within the ten
                    // history slots recorded below.
                    va[0] = Mathf.Atan2(
                        enp.GetComponent<Game_EnemyCtrl>().GetOPos((int)ena[1] * 5 - 1).y - eny,
                        enp.GetComponent<Game_EnemyCtrl>().GetOPos((int)ena[1] * 5 - 1).x - enx)
                        * 180 / Mathf.PI;
                }
                // The angle difference is wrapped into [-180, 180) so the turn goes the short way.
                // For example, a target at 100 with heading 350 gives -250, which wraps to 110, so
                // the heading turns by +5.
                va[1] = va[0] - ena[0];
                do {
                    if (va[1] < -180f) {
                        va[1] += 360f;
                    }
                    if (va[1] >= 180f) {
                        va[1] -= 360f;
                    }
                } while (va[1] < -180f || 180f <= va[1]);
                // The turn is a fixed 5 degrees per step. The heading is never wrapped and can
                // pass 360, which cos and sin accept.
                if (va[1] < 0f) {
                    ena[0] -= 5f;
                } else if (0f <= va[1]) {
                    ena[0] += 5f;
                }
                encvx = Mathf.Cos(ena[0] / 180 * Mathf.PI) * 4;
                encvy = Mathf.Sin(ena[0] / 180 * Mathf.PI) * 4;
            }

            //いろいろ加算
            envx += encvx;
            envy += encvy;
            envz += encvz;
            enx += envx;
            eny += envy;
            enz += envz;
            //地面ににぶち当たった
            if (enz < 0f) {
                enz = 0f;
                encvz = 0f;
                envz = 0f;
            }
            //過去の時系列の記録
            for (i = 8; i >= 0; i--) {
                enox[i + 1] = enox[i];
                enoy[i + 1] = enoy[i];
                enoz[i + 1] = enoz[i];
            }
            enox[0] = enx;
            enoy[0] = eny;
            enoz[0] = enz;
        }
    }

    /// <summary>
    /// Shot whose start mode is packed into ena[0]. The 360-degree band of ena[0] selects the mode
    /// and the remainder is the angle, and ena[1] gives the start speed. After setup, ena[1] is
    /// overwritten with the mode number 0 to 3.
    /// </summary>
    void Ittaikan() {
        int i,j;
        float[] va = new float[3];

        if (ent == 0) {
            // A value of 0 to 359 selects mode 0, straight flight.
            if (0f <= ena[0] && ena[0] < 360f) {
                switch ((int)ena[0]) {
                    case 270: {
                        encvx = 0f;
                        encvy = -ena[1];
                        break;
                    }
                    case 90: {
                        encvx = 0f;
                        encvy = ena[1];
                        break;
                    }
                    case 180: {
                        encvx = -ena[1];
                        encvy = 0f;
                        break;
                    }
                    case 0: {
                        encvx = ena[1];
                        encvy = 0f;
                        break;
                    }
                    default: {
                        encvx = Mathf.Cos(ena[0] / 180 * Mathf.PI) * ena[1];
                        encvy = Mathf.Sin(ena[0] / 180 * Mathf.PI) * ena[1];
                        break;
                    }
                }
                ena[1] = 0f;
            }
            else if (360f <= ena[0] && ena[0] < 720f) {
                ena[0] -= 360f;
                switch((int)ena[0]) {
                    case 270: {
                        encvx = 0f;
                        encvy = -ena[1];
                        break;
                    }
                    case 90: {
                        encvx = 0f;
                        encvy = ena[1];
                        break;
                    }
                    case 180: {
                        encvx = -ena[1];
                        encvy = 0f;
                        break;
                    }
                    case 0: {
                        encvx = ena[1];
                        encvy = 0f;
                        break;
                    }
                    default: {
                        encvx = Mathf.Cos(ena[0] / 180 * Mathf.PI) * ena[1];
                        encvy = Mathf.Sin(ena[0] / 180 * Mathf.PI) * ena[1];
                        break;
                    }
                }
                ena[1] = 1f;
            } else if (720f <= ena[0] && ena[0] < 1080f) {
                ena[0] -= 720f;
                switch ((int)ena[0]) {
                    case 270: {
                        enx -= 50.8f;
                        encvx = 0f;
                        encvy = -ena[1];
                        break;
                    }
                    case 90: {
                        enx += 50.8f;
                        encvx = 0f;
                        encvy = ena[1];
                        break;
                    }
                    case 180: {
                        eny += 50.8f;
                        encvx = -ena[1];
                        encvy = 0f;
                        break;
                    }
                    case 0: {
                        eny -= 50.8f;
                        encvx = ena[1];
                        encvy = 0f;
                        break;
                    }
                    default: {
                        enx += Mathf.Cos((ena[0] - 90) / 180 * Mathf.PI) * 50.8f;
                        eny += Mathf.Sin((ena[0] - 90) / 180 * Mathf.PI) * 50.8f;
                        encvx = Mathf.Cos(ena[0] / 180 * Mathf.PI) * ena[1];
                        encvy = Mathf.Sin(ena[0] / 180 * Mathf.PI) * ena[1];
                        break;
                    }
                }
                ena[1] = 2f;
            }
            else if (1080f <= ena[0] && ena[0] < 1440f) {
                ena[0] -= 1080f;
                switch ((int)ena[0]) {
                    case 270: {
                        encvx = 0f;
                        encvy = -ena[1];
                        break;
                    }
                    case 90: {
                        encvx = 0f;
                        encvy = ena[1];
                        break;
                    }
                    case 180: {
                        encvx = -ena[1];
                        encvy = 0f;
                        break;
                    }
                    case 0: {
                        encvx = ena[1];
                        encvy = 0f;
                        break;
                    }
                    default: {
                        encvx = Mathf.Cos(ena[0] / 180 * Mathf.PI) * ena[1];
                        encvy = Mathf.Sin(ena[0] / 180 * Mathf.PI) * ena[1];
                        break;
                    }
                }
                ena[1] = 3f;
            }

            encvz = 0f;
        }

        envx = 0f;
        envy = 0f;
        envz = 0f;

        // anit cycles 0 to 11, and each step moves the tint one twelfth around a red, green, blue
        // loop.
        anit = (anit + 1) % 12;
        anic = 0;//キャラ
        enSR.sprite = Ittaikan_Chr[anic];

        switch (anit) {
            case 0: {
                enSR.color = new Color(1f, 0.5f, 0.5f);
                break;
            }
            case 1: {
                enSR.color = new Color(0.875f, 0.625f, 0.5f);
                break;
            }
            case 2: {
                enSR.color = new Color(0.75f, 0.75f, 0.5f);
                break;
            }
            case 3: {
                enSR.color = new Color(0.625f, 0.875f, 0.5f);
                break;
            }
            case 4: {
                enSR.color = new Color(0.5f, 1f, 0.5f);
                break;
            }
            case 5: {
                enSR.color = new Color(0.5f, 0.875f, 0.625f);
                break;
            }
            case 6: {
                enSR.color = new Color(0.5f, 0.75f, 0.75f);
                break;
            }
            case 7: {
                enSR.color = new Color(0.5f, 0.625f, 0.875f);
                break;
            }
            case 8: {
                enSR.color = new Color(0.5f, 0.5f, 1f);
                break;
            }
            case 9: {
                enSR.color = new Color(0.625f, 0.5f, 0.875f);
                break;
            }
            case 10: {
                enSR.color = new Color(0.75f, 0.5f, 0.75f);
                break;
            }
            case 11: {
                enSR.color = new Color(0.875f, 0.5f, 0.625f);
                break;
            }
        }

        if (!endie) {
            // Mode 1 turns 10 degrees a step toward the player at speed 5, using the same
            // short-way wrap. At ent 150 it switches to mode 0 and keeps its last heading.
            if (ena[1] == 1f) {
                va[0] = Mathf.Atan2(Game_MyCtrl.myy - eny, Game_MyCtrl.myx - enx) * 180 / Mathf.PI;
                va[1] = va[0] - ena[0];
                do {
                    if (va[1] < -180f) {
                        va[1] += 360f;
                    }
                    if (va[1] >= 180f) {
                        va[1] -= 360f;
                    }
                } while (va[1] < -180f || 180f <= va[1]);
                if(va[1] < 0f) {
                    ena[0] -= 10;
                } else if(0f <= va[1]) {
                    ena[0] += 10;
                }
                encvx = Mathf.Cos(ena[0] / 180 * Mathf.PI) * 5;
                encvy = Mathf.Sin(ena[0] / 180 * Mathf.PI) * 5;
                if (ent >= 150) {
                    ena[1] = 0f;
                }
            } else if (ena[1] == 2f) {
                ena[0] += 6f;
                if (ena[0] >= 360f) {
                    ena[0] -= 360f;
                }
                encvx = Mathf.Cos(ena[0] / 180 * Mathf.PI) * 5;
                encvy = Mathf.Sin(ena[0] / 180 * Mathf.PI) * 5;
                if (ent >= 150) {
                    ena[1] = 0f;
                }
            }

            //いろいろ加算
            envx += encvx;
            envy += encvy;
            envz += encvz;
            // Only mode 3 is tested against the background, and only from ent 5 on.
            if (5 <= ent && ena[1] == 3f) {//開始5f以降は　跳ね返り有
                shb = new Game_SpHitBG().SpHitBG(enn, enx, eny, enz, px, py, w, h, envx, envy, envz, encvx, encvy, encvz);
                enx = shb.x;
                eny = shb.y;
                encvx = shb.z;
                encvy = shb.w;
            }
            else {
                enx += envx;
                eny += envy;
            }
            enz += envz;
            //地面ににぶち当たった
            if (enz < 0f) {
                enz = 0f;
                encvz = 0f;
                envz = 0f;
            }
            //跳ね返り有効（下）
            if (encvy == 100f) {
                // Any object whose velocity shows the 100 marker is removed, but only mode 3
                // bursts. The burst is two rings of 12 type-70 objects with second parameter 2.25
                // and 3.5, spaced 15 degrees apart and offset by 7.5.
                if (ena[1] == 3f) {
                    soundM.sePlay(12, 0.75f);
                    // Beyond fldh*10 the fan covers 187.5 to 352.5 degrees, pointing toward
                    // smaller y; otherwise it covers 7.5 to 172.5, pointing toward larger y.
                    if (Game_StageInit.fldh * 10 < eny) {
                        //1f前のフィールドに到着した場合
                        for (j = 0; j < 2; j++) {
                            for (i = 0; i < 12; i++) {
                                enpEB.EnemyBorn(-1, 70, enx + px, eny + py,
                                    enz, false, (i + 12) % 24 * 15 + 7.5f, j * 1.25f + 2.25f, null);
                            }
                        }
                    }
                    else {
                        //天球そのまま
                        for (j = 0; j < 2; j++) {
                            for (i = 0; i < 12; i++) {
                                enpEB.EnemyBorn(-1, 70, enx + px, eny + py,
                                    enz, false, i % 24 * 15 + 7.5f, j * 1.25f + 2.25f, null);
                            }
                        }
                    }
                }
                DestroyEnemy();
                return;
            }
            //跳ね返り有効（横）
            if (encvx == 100f) {
                if (ena[1] == 3f) {
                    soundM.sePlay(12, 0.75f);
                    // Beyond fldw*10 the fan covers 97.5 to 262.5 degrees, pointing toward smaller
                    // x; otherwise it runs from 277.5 through 0 to 82.5, pointing toward larger x.
                    if (Game_StageInit.fldw * 10 < enx) {
                        //1f前のフィールドに到着した場合
                        for (j = 0; j < 2; j++) {
                            for (i = 0; i < 12; i++) {
                                enpEB.EnemyBorn(-1, 70, enx + px, eny + py,
                                    enz, false, (i + 6) % 24 * 15 + 7.5f, j * 1.25f + 2.25f, null);
                            }
                        }
                    }
                    else {
                        //天球＋90
                        for (j = 0; j < 2; j++) {
                            for (i = 0; i < 12; i++) {
                                enpEB.EnemyBorn(-1, 70, enx + px, eny + py,
                                    enz, false, (i + 18) % 24 * 15 + 7.5f, j * 1.25f + 2.25f, null);
                            }
                        }
                    }
                }
                DestroyEnemy();
                return;
            }
        }
    }

    /// <summary>
    /// Four-frame animation that changes every 4 steps, with the frame set chosen by enn - 71: type
    /// 71 uses Clash_Chr 0 to 3 and type 72 uses 4 to 7. It is removed at ent 16. Frames change
    /// only on exact ent values.
    /// </summary>
    void Clash() {
        switch (ent) {
            case 0: {
                enSR.sprite = Clash_Chr[(enn - 71) * 4 + 0];
                break;
            }
            case 4: {
                enSR.sprite = Clash_Chr[(enn - 71) * 4 + 1];
                break;
            }
            case 8: {
                enSR.sprite = Clash_Chr[(enn - 71) * 4 + 2];
                break;
            }
            case 12: {
                enSR.sprite = Clash_Chr[(enn - 71) * 4 + 3];
                break;
            }
            case 16: {
                DestroyEnemy();
                return;
            }
        }
    }

    /// <summary>
    /// Half-transparent ground shadow kept at z 0. When ena[1] is 0 it follows its parent enp and
    /// is removed once the parent is gone or its z reaches 0. Otherwise it follows the player until
    /// myz reaches 0.
    /// </summary>
    void Shadow() {
        if (ent == 0) {
            enSR.color = new Color(1f, 1f, 1f, 0.5f);
        }

        envx = 0f;
        envy = 0f;
        envz = 0f;

        anic = 1;//キャラ
        enSR.sprite = Shadow_Chr[anic];


        if (ena[1] == 0f) {
            // This test must come before GetComponent is called on the parent.
            if (!enp) {
                DestroyEnemy();
                return;
            }
            enx = enp.GetComponent<Game_EnemyCtrl>().GetPos().x;
            eny = enp.GetComponent<Game_EnemyCtrl>().GetPos().y;
            enz = 0f;
            if (enp.GetComponent<Game_EnemyCtrl>().GetPos().z <= 0f) {
                DestroyEnemy();
                return;
            }
        } else {
            enx = Game_MyCtrl.myx;
            eny = Game_MyCtrl.myy;
            enz = 0f;
            if (Game_MyCtrl.myz <= 0f) {
                DestroyEnemy();
                return;
            }
        }
    }

    /// <summary>
    /// Effect pinned to the player while Game_MyCtrl.mydam is above 0, using sprite index ena[0].
    /// Index 2 is drawn at half alpha. The others blink by ent % 6: fully visible for 3 steps, then
    /// 0.25 alpha for 3.
    /// </summary>
    void DEffect() {

        envx = 0f;
        envy = 0f;
        envz = 0f;

        anic = (int)ena[0];
        enSR.sprite = DEffect_Chr[anic];//キャラ
        if (ena[0] == 2f) {
            enSR.color = new Color(1f, 1f, 1f, 0.5f);
        } else {
            if (ent % 6 < 3) {
                enSR.color = new Color(1f, 1f, 1f, 1f);
            } else {
                enSR.color = new Color(1f, 1f, 1f, 0.25f);
            }
        }

        enx = Game_MyCtrl.myx;
        eny = Game_MyCtrl.myy;
        enz = Game_MyCtrl.myz;

        if (Game_MyCtrl.mydam <= 0) {
            DestroyEnemy();
            return;
        }
    }

    /// <summary>
    /// Two-frame marker held above the player. anit cycles 0 to 15 and anit / 8 switches frames
    /// every 8 steps. It sits 64 above myz, or 32 when mylake is non-zero, and has no end condition
    /// in this method.
    /// </summary>
    void Piyo() {
        envx = 0f;
        envy = 0f;
        envz = 0f;

        anit = (anit + 1) % 16;
        anic = anit / 8;
        enSR.sprite = Piyo_Chr[anic];//キャラ

        enx = Game_MyCtrl.myx;
        eny = Game_MyCtrl.myy;
        if (Game_MyCtrl.mylake == 0)
        {
            enz = Game_MyCtrl.myz + 64f;
        }
        else
        {
            enz = Game_MyCtrl.myz + 32f;
        }
    }
}
