/*
 * Per-kind behaviour routines for the enemies and pickups of Game_EnemyCtrl, each advancing one
 * object by one step per call. They share the instance's position (enx, eny, enz), carried
 * velocity (encvx, encvy, encvz), per-call displacement (envx, envy, envz), the ena slot array
 * used as phase and countdown, and the animation counters anit, anic and anih that pick a sprite
 * for enSR. A routine's ent == 0 branch runs its setup before the step. Most routines then
 * animate, and only while endie is false do they run their phase logic and movement. Moving kinds
 * usually apply gravity, pass the step through Game_SpHitBG.SpHitBG and clamp z at ground level 0,
 * while attacks are spawned through enpEB.EnemyBorn and sounds are played through soundM.sePlay.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class Game_EnemyCtrl : MonoBehaviour {
    /// <summary>
    /// Walker that patrols along one axis and stops to attack when the player is near: enn 7 walks
    /// along y and other kinds walk along x. The phase is ena[1] and the countdown ena[2]. Phase 0
    /// walks, phase 1 is a 60-call attack pause, and phase 2 is a timed dash at speed 4.
    /// </summary>
    void SaitamaL() {
        if (ent == 0) {
            enlife = 4.5f;
            if (enn == 7) {
                encvx = 0;
                // Mathf.Sign returns 1 for zero as well as for positive input, so a player on the
                // same line still gives a direction; speed is 1.5 per call toward the player's
                // side on the walking axis.
                encvy = Mathf.Sign(Game_MyCtrl.myy - eny) * 1.5f;
            } else {
                encvx = Mathf.Sign(Game_MyCtrl.myx - enx) * 1.5f;
                encvy = 0;
            }
            encvz = 0;
            ena[1] = 0;
            ena[2] = 0;
        }
        // Displacement is rebuilt from zero on every call; only the carried velocity persists
        // between calls.
        envx = 0;
        envy = 0;
        envz = 0;
        // Animation runs before the endie check, so it continues even when the object no longer
        // moves.
        switch ((int)ena[1]) {
            case 0:
                // Walk frames 12 to 15, each held for 8 calls over a 32-call cycle.
                anit = (anit + 1) % 32;
                anic = anit / 8 + 12;
                if (enn == 7) {
                    enSR.sprite = SaitamaL_Chr[anic];
                } else {
                    enSR.sprite = SaitamaR_Chr[anic];
                }
                break;
            case 1:
                // Display reads ena[2] before this call's decrement: frame 1 while the counter is
                // above 52, frame 2 for 49 to 52, then frame 0.
                if (ena[2] > 52) {
                    anic = 1;
                } else if (ena[2] > 48) {
                    anic = 2;
                } else {
                    anic = 0;
                }
                // Facing row: the axis with the larger distance to the player wins, and ties go to
                // x; 0 and 1 mean the player has a smaller or larger y, 2 and 3 a smaller or
                // larger x. With three frames per row the index is anih * 3 + anic, so a player
                // off to larger x on frame 0 gives 3 * 3 + 0 = 9.
                if (Mathf.Abs(Game_MyCtrl.myy - eny) > Mathf.Abs(Game_MyCtrl.myx - enx)) {
                    if (Game_MyCtrl.myy - eny < 0) {
                        anih = 0;
                    } else {
                        anih = 1;
                    }
                } else {
                    if (Game_MyCtrl.myx - enx < 0) {
                        anih = 2;
                    } else {
                        anih = 3;
                    }
                }
                if (enn == 7) {
                    enSR.sprite = SaitamaL_Chr[anih * 3 + anic];
                } else {
                    enSR.sprite = SaitamaR_Chr[anih * 3 + anic];
                }
                break;
            case 2:
                // Dash frames 12 to 15, two calls each.
                anit = (anit + 1) % 8;
                anic = anit / 2 + 12;
                if (enn == 7) {
                    enSR.sprite = SaitamaL_Chr[anic];
                } else {
                    enSR.sprite = SaitamaR_Chr[anic];
                }
                break;
        }
        if (!endie) {
            switch ((int)ena[1]) {
                case 0:
                    // The trigger is a square of half-width 40 around the enemy, not a circle; the
                    // walk velocity is zeroed so that the enemy stands still during the pause.
                    if (Mathf.Abs(Game_MyCtrl.myy - eny) < 40 && Mathf.Abs(Game_MyCtrl.myx - enx) < 40) {
                        ena[1] = 1;
                        ena[2] = 60;
                        encvx = 0;
                        encvy = 0;
                        encvz = 0;
                    }
                    break;
                case 1:
                    ena[2]--;
                    // Eight calls into the 60-call pause the shot is fired once. Its direction
                    // code is 3, 1, 2 or 0, chosen by the same axis test as the facing row
                    // (smaller y, larger y, smaller x, larger x).
                    if (ena[2] == 52) {
                        soundM.sePlay(10, 0.75f);
                        if (Mathf.Abs(Game_MyCtrl.myy - eny) > Mathf.Abs(Game_MyCtrl.myx - enx)) {
                            if (Game_MyCtrl.myy - eny < 0) {
                                enpEB.EnemyBorn(-1, 42, enx, eny, enz, false, 3, 0, gameObject);
                            } else {
                                enpEB.EnemyBorn(-1, 42, enx, eny, enz, false, 1, 0, gameObject);
                            }
                        } else {
                            if (Game_MyCtrl.myx - enx < 0) {
                                enpEB.EnemyBorn(-1, 42, enx, eny, enz, false, 2, 0, gameObject);
                            } else {
                                enpEB.EnemyBorn(-1, 42, enx, eny, enz, false, 0, 0, gameObject);
                            }
                        }
                    } else if (ena[2] == 0) {
                        // When the pause ends, the walk direction is re-aimed at the player, so
                        // the walker may turn around.
                        ena[1] = 0;
                        ena[2] = 0;
                        if (enn == 7) {
                            encvx = 0;
                            encvy = Mathf.Sign(Game_MyCtrl.myy - eny) * 1.5f;
                        } else {
                            encvx = Mathf.Sign(Game_MyCtrl.myx - enx) * 1.5f;
                            encvy = 0;
                        }
                        encvz = 0;
                    }
                    break;
                case 2:
                    ena[2]--;
                    // When the counter reaches 180 the dash starts at speed 4 along the walking
                    // axis; at 0 the enemy returns to walking at 1.5.
                    if (ena[2] == 180) {
                        soundM.sePlay(25, 0.75f);
                        if (enn == 7) {
                            encvx = 0;
                            encvy = Mathf.Sign(Game_MyCtrl.myy - eny) * 4;
                        } else {
                            encvx = Mathf.Sign(Game_MyCtrl.myx - enx) * 4;
                            encvy = 0;
                        }
                        encvz = 0;
                    } else if (ena[2] == 0) {
                        ena[1] = 0;
                        ena[2] = 0;
                        if (enn == 7) {
                            encvx = 0;
                            encvy = Mathf.Sign(Game_MyCtrl.myy - eny) * 1.5f;
                        } else {
                            encvx = Mathf.Sign(Game_MyCtrl.myx - enx) * 1.5f;
                            encvy = 0;
                        }
                        encvz = 0;
                        eng = false;
                    }
                    break;
            }
            // Gravity adds -0.25 per call, and the fall speed is capped at 6.5.
            encvz -= 0.25f;
            if (encvz < -6.5f) {
                encvz = -6.5f;
            }
            envx += encvx;
            envy += encvy;
            envz += encvz;
            // SpHitBG receives the proposed step and returns the resolved position in x and y and
            // the possibly changed horizontal velocity in z and w; height is not part of its
            // result and is applied separately below.
            shb = new Game_SpHitBG().SpHitBG(enn, enx, eny, enz, px, py, w, h, envx, envy, envz, encvx, encvy, encvz);
            enx = shb.x;
            eny = shb.y;
            encvx = shb.z;
            encvy = shb.w;
            enz += envz;
            // Landing clamp: a step below 0 snaps to 0 and clears vertical speed, so an object
            // resting on the ground ends every call with encvz exactly 0.
            if (enz < 0) {
                enz = 0;
                encvz = 0;
                envz = 0;
            }
        }
    }
    /// <summary>
    /// Hopper with three phases: phase 0 waits and faces the player, phase 1 is a 20-call crouch,
    /// and phase 2 is a chain of hops, each aimed at where the player is at takeoff.
    /// </summary>
    void NiraDaug() {
        if (ent == 0) {
            enlife = 8.75f;
            encvx = 0;
            encvy = 0;
            encvz = 0;
            ena[1] = 0;
            ena[2] = 30;
            eng = true;
        }
        envx = 0;
        envy = 0;
        envz = 0;
        switch ((int)ena[1]) {
            case 0:
                anic = 1;
                if (Mathf.Abs(Game_MyCtrl.myy - eny) > Mathf.Abs(Game_MyCtrl.myx - enx)) {
                    if (Game_MyCtrl.myy - eny < 0) {
                        anih = 0;
                    } else {
                        anih = 1;
                    }
                } else {
                    if (Game_MyCtrl.myx - enx < 0) {
                        anih = 2;
                    } else {
                        anih = 3;
                    }
                }
                // Two frames per facing row: frame 1 while idle and frame 0 while crouching.
                enSR.sprite = NiraDaug_Chr[anih * 2 + anic];
                break;
            case 1:
                anic = 0;
                if (Mathf.Abs(Game_MyCtrl.myy - eny) > Mathf.Abs(Game_MyCtrl.myx - enx)) {
                    if (Game_MyCtrl.myy - eny < 0) {
                        anih = 0;
                    } else {
                        anih = 1;
                    }
                } else {
                    if (Game_MyCtrl.myx - enx < 0) {
                        anih = 2;
                    } else {
                        anih = 3;
                    }
                }
                enSR.sprite = NiraDaug_Chr[anih * 2 + anic];
                break;
            case 2:
                // Airborne frames 8 to 10, three calls each.
                anit = (anit + 1) % 9;
                anic = anit / 3 + 8;
                enSR.sprite = NiraDaug_Chr[anic];
                break;
        }
        if (!endie) {
            switch ((int)ena[1]) {
                case 0:
                    // Random.Range with int arguments excludes the upper bound, so this is a
                    // 1-in-50 chance per call.
                    if (UnityEngine.Random.Range(0, 50) == 0) {
                        ena[1] = 1;
                        ena[2] = 20;
                        encvx = 0;
                        encvy = 0;
                        encvz = 0;
                        eng = false;
                    }
                    break;
                case 1:
                    ena[2]--;
                    if (ena[2] == 0) {
                        ena[1] = 2;
                        ena[2] = 6;
                        // A launch speed of 4.625 under 0.25 gravity brings z back to exactly 0
                        // after 36 calls (4.625 * 36 - 0.125 * 36 * 37 = 0). Dividing the offset
                        // to the player by 36 therefore spreads the hop over about its airtime;
                        // with the player 72 units away in x, encvx is 2.
                        encvx = (Game_MyCtrl.myx - enx) / 36;
                        encvy = (Game_MyCtrl.myy - eny) / 36;
                        encvz = 4.625f;
                    }
                    break;
                case 2:
                    // encvz is exactly 0 only after the landing clamp, so this branch relaunches
                    // on each landing and counts the hops down. Starting from 6, the chain makes
                    // six hops: the one launched from phase 1 plus five relaunches. On the sixth
                    // landing the count reaches 0 and the new hop is cancelled below.
                    if (encvz == 0) {
                        ena[2]--;
                        encvx = (Game_MyCtrl.myx - enx) / 36;
                        encvy = (Game_MyCtrl.myy - eny) / 36;
                        encvz = 4.625f;
                    }
                    if (ena[2] == 0) {
                        ena[1] = 0;
                        ena[2] = 0;
                        encvx = 0;
                        encvy = 0;
                        encvz = 0;
                        eng = true;
                    }
                    break;
            }
            encvz -= 0.25f;
            if (encvz < -6.5f) {
                encvz = -6.5f;
            }
            envx += encvx;
            envy += encvy;
            envz += encvz;
            shb = new Game_SpHitBG().SpHitBG(enn, enx, eny, enz, px, py, w, h, envx, envy, envz, encvx, encvy, encvz);
            enx = shb.x;
            eny = shb.y;
            encvx = shb.z;
            encvy = shb.w;
            enz += envz;
            if (enz < 0) {
                enz = 0;
                encvz = 0;
                envz = 0;
            }
        }
    }
    /// <summary>
    /// Straight mover at a constant 3.5 per call, along y for enn 10 and along x otherwise, aimed
    /// once at setup; it has no gravity and no phases, and its life is not set here.
    /// </summary>
    void SaitamaSL() {
        if (ent == 0) {
            if (enn == 10) {
                encvx = 0;
                encvy = Mathf.Sign(Game_MyCtrl.myy - eny) * 3.5f;
            } else {
                encvx = Mathf.Sign(Game_MyCtrl.myx - enx) * 3.5f;
                encvy = 0;
            }
            encvz = 0;
        }
        envx = 0;
        envy = 0;
        envz = 0;
        // Two frames, five calls each.
        anit = (anit + 1) % 10;
        anic = anit / 5;
        enSR.sprite = SaitamaS_Chr[anic];
        if (!endie) {
            envx += encvx;
            envy += encvy;
            envz += encvz;
            shb = new Game_SpHitBG().SpHitBG(enn, enx, eny, enz, px, py, w, h, envx, envy, envz, encvx, encvy, encvz);
            enx = shb.x;
            eny = shb.y;
            encvx = shb.z;
            encvy = shb.w;
            enz += envz;
            if (enz < 0) {
                enz = 0;
                encvz = 0;
                envz = 0;
            }
        }
    }
    /// <summary>
    /// Circles at radius 40 around a centre fixed at setup, turning 4 degrees per call, so a full
    /// turn takes 90 calls; enn 12 turns with a decreasing angle and other kinds with an increasing
    /// angle.
    /// </summary>
    void SaitamaSC() {
        if (ent == 0) {
            encvx = 0;
            encvy = 0;
            encvz = 0;
            // The centre is 40 less in y than the spawn point and the angle starts at 90 degrees.
            // The first point is therefore (x, y - 40 + sin 90 * 40), which is the spawn point
            // itself, so the motion starts without a jump.
            ena[0] = enx;
            ena[1] = eny - 40;
            ena[2] = 90;
        }
        envx = 0;
        envy = 0;
        envz = 0;
        anit = (anit + 1) % 10;
        anic = anit / 5;
        enSR.sprite = SaitamaS_Chr[anic];
        if (!endie) {
            if (enn == 12) {
                ena[2] -= 4;
            } else {
                ena[2] += 4;
            }
            // Keeps the angle in [0, 360); a single 4-degree step can only leave that range by a
            // little, so one correction is enough.
            if (ena[2] < 0) {
                ena[2] += 360;
            }
            if (ena[2] >= 360) {
                ena[2] -= 360;
            }
            var newx = ena[0] + Mathf.Cos(ena[2] * Mathf.PI / 180) * 40;
            var newy = ena[1] + Mathf.Sin(ena[2] * Mathf.PI / 180) * 40;
            // Velocity is set to the step just taken so that it reflects the real motion; position
            // is written directly, without SpHitBG, so walls do not stop the circle.
            encvx = newx - enx;
            encvy = newy - eny;
            envx = encvx;
            envy = encvy;
            enx = newx;
            eny = newy;
            enz += envz;
            if (enz < 0) {
                enz = 0;
                encvz = 0;
                envz = 0;
            }
        }
    }
    /// <summary>
    /// Stationary turret that fires at the player in a repeating cycle: phase 0 counts 70 down,
    /// plays a sound at its start and fires at 5, then phase 1 rests for 60 calls.
    /// </summary>
    void Toraler() {
        if (ent == 0) {
            enlife = 7.5f;
            encvx = 0;
            encvy = 0;
            encvz = 0;
            ena[1] = 0;
            ena[2] = 70;
        }
        envx = 0;
        envy = 0;
        envz = 0;
        float ang_;
        switch ((int)ena[1]) {
            case 0:
                // Frame 1 while charging, frame 2 from counter value 5 down, and frame 0 in the
                // rest phase.
                if (ena[2] > 5) {
                    anic = 1;
                } else {
                    anic = 2;
                }
                break;
            case 1:
                anic = 0;
                break;
        }
        if (Mathf.Abs(Game_MyCtrl.myy - eny) > Mathf.Abs(Game_MyCtrl.myx - enx)) {
            if (Game_MyCtrl.myy - eny < 0) {
                anih = 0;
            } else {
                anih = 1;
            }
        } else {
            if (Game_MyCtrl.myx - enx < 0) {
                anih = 2;
            } else {
                anih = 3;
            }
        }
        enSR.sprite = Toraler_Chr[anih * 3 + anic];
        if (!endie) {
            // The counter is decremented before the phase checks, so the 70 set at setup or on
            // re-entry becomes 69 on the first step of phase 0, and the sound plays right away.
            ena[2]--;
            switch ((int)ena[1]) {
                case 0:
                    if (ena[2] == 69) {
                        soundM.sePlay(26, 0.75f);
                    } else if (ena[2] == 5) {
                        // Aim angle in whole degrees within [0, 360): Atan2 gives -180 to 180, and
                        // adding 360 then taking mod 360 maps, for example, -90 to 270.
                        ang_ = Mathf.Atan2(Game_MyCtrl.myy - eny, Game_MyCtrl.myx - enx) * 180 / Mathf.PI;
                        ang_ = Mathf.RoundToInt(ang_ + 360) % 360;
                        // An even coin flip chooses between one kind-50 shot straight at the
                        // player and a fan of five kind-52 shots at -60, -30, 0, +30 and +60
                        // degrees, each kept in range by mod 360.
                        if (UnityEngine.Random.Range(0, 2) == 0) {
                            soundM.sePlay(25, 0.75f);
                            enpEB.EnemyBorn(-1, 50, enx, eny, enz, false, ang_);
                        } else {
                            soundM.sePlay(27, 0.75f);
                            enpEB.EnemyBorn(-1, 52, enx, eny, enz, false, (ang_ + 300) % 360);
                            enpEB.EnemyBorn(-1, 52, enx, eny, enz, false, (ang_ + 330) % 360);
                            enpEB.EnemyBorn(-1, 52, enx, eny, enz, false, ang_);
                            enpEB.EnemyBorn(-1, 52, enx, eny, enz, false, (ang_ + 30) % 360);
                            enpEB.EnemyBorn(-1, 52, enx, eny, enz, false, (ang_ + 60) % 360);
                        }
                    } else if (ena[2] == 0) {
                        ena[1] = 1;
                        ena[2] = 60;
                    }
                    break;
                case 1:
                    if (ena[2] == 0) {
                        ena[1] = 0;
                        ena[2] = 70;
                    }
                    break;
            }
            encvz -= 0.25f;
            if (encvz < -6.5f) {
                encvz = -6.5f;
            }
            envx += encvx;
            envy += encvy;
            envz += encvz;
            shb = new Game_SpHitBG().SpHitBG(enn, enx, eny, enz, px, py, w, h, envx, envy, envz, encvx, encvy, encvz);
            enx = shb.x;
            eny = shb.y;
            encvx = shb.z;
            encvy = shb.w;
            enz += envz;
            if (enz < 0) {
                enz = 0;
                encvz = 0;
                envz = 0;
            }
        }
    }
    /// <summary>
    /// Appears, fires three aimed shots and vanishes again. Phase 0 keeps the sprite hidden for 30
    /// calls on the first cycle and 105 calls after that, and phase 1 shows it for 84 calls.
    /// </summary>
    void Toson() {
        if (ent == 0) {
            enlife = 3;
            encvx = 0;
            encvy = 0;
            encvz = 0;
            ena[1] = 0;
            ena[2] = 30;
            eng = true;
        }
        envx = 0;
        envy = 0;
        float ang_;
        switch ((int)ena[1]) {
            case 0:
                enSR.enabled = false;
                break;
            case 1:
                // ena[2] is a float, so (ena[2] - 15) / 7 is float division before flooring into
                // 7-call blocks. Frame 2 shows where the block index is a multiple of 3, that is,
                // for displayed values 15-21, 36-42 and 57-63; each of these blocks starts on the
                // call after a shot at 21, 42 or 63. Outside 15 to 77, frame 0 is shown.
                if (ena[2] > 77 || ena[2] <= 14) {
                    anic = 0;
                } else {
                    if (Mathf.FloorToInt((ena[2] - 15) / 7) % 3 != 0) {
                        anic = 1;
                    } else if (Mathf.FloorToInt((ena[2] - 15) / 7) % 3 == 0) {
                        anic = 2;
                    }
                }
                if (Mathf.Abs(Game_MyCtrl.myy - eny) > Mathf.Abs(Game_MyCtrl.myx - enx)) {
                    if (Game_MyCtrl.myy - eny < 0) {
                        anih = 0;
                    } else {
                        anih = 1;
                    }
                } else {
                    if (Game_MyCtrl.myx - enx < 0) {
                        anih = 2;
                    } else {
                        anih = 3;
                    }
                }
                enSR.enabled = true;
                enSR.sprite = Toson_Chr[anih * 3 + anic];
                break;
        }
        if (!endie) {
            switch ((int)ena[1]) {
                case 0:
                    // Within this method eng is true during the hidden phase and false while the
                    // sprite is visible.
                    ena[2]--;
                    if (ena[2] == 0) {
                        ena[1] = 1;
                        ena[2] = 84;
                        eng = false;
                    }
                    break;
                case 1:
                    ena[2]--;
                    // Shots come 21 calls apart, each re-aimed at the player with the same
                    // whole-degree rounding as the turret above.
                    if (ena[2] == 21 || ena[2] == 42 || ena[2] == 63) {
                        soundM.sePlay(6, 0.75f);
                        ang_ = Mathf.Atan2(Game_MyCtrl.myy - eny, Game_MyCtrl.myx - enx) * 180 / Mathf.PI;
                        ang_ = Mathf.RoundToInt(ang_ + 360) % 360;
                        enpEB.EnemyBorn(-1, 53, enx, eny, enz, false, ang_);
                    } else if (ena[2] == 0) {
                        ena[1] = 0;
                        ena[2] = 105;
                        eng = true;
                    }
                    break;
            }
            encvz -= 0.25f;
            if (encvz < -6.5f) {
                encvz = -6.5f;
            }
            envx += encvx;
            envy += encvy;
            envz += encvz;
            shb = new Game_SpHitBG().SpHitBG(enn, enx, eny, enz, px, py, w, h, envx, envy, envz, encvx, encvy, encvz);
            enx = shb.x;
            eny = shb.y;
            encvx = shb.z;
            encvy = shb.w;
            enz += envz;
            if (enz < 0) {
                enz = 0;
                encvz = 0;
                envz = 0;
            }
        }
    }
    /// <summary>
    /// Rests under gravity until the player enters a square of half-width 80, then launches
    /// straight at the player at speed 4.5 and keeps that course.
    /// </summary>
    void Banana() {
        if (ent == 0) {
            enlife = 0.75f;
            encvx = 0;
            encvy = 0;
            encvz = 0;
            ena[1] = 0;
            eng = false;
        }
        envx = 0;
        envy = 0;
        switch ((int)ena[1]) {
            case 0:
                anic = 4;
                enSR.sprite = Banana_Chr[anic];
                break;
            case 1:
                anic = 0;
                // In flight the facing follows the velocity instead of the player; the index is
                // anih + anic with anic 0, so it runs from 0 to 3 directly, while frame 4 is the
                // resting frame.
                if (Mathf.Abs(encvy) > Mathf.Abs(encvx)) {
                    if (encvy < 0) {
                        anih = 0;
                    } else {
                        anih = 1;
                    }
                } else {
                    if (encvx < 0) {
                        anih = 2;
                    } else {
                        anih = 3;
                    }
                }
                enSR.sprite = Banana_Chr[anih + anic];
                break;
        }
        if (!endie) {
            switch ((int)ena[1]) {
                case 0:
                    encvz -= 0.25f;
                    if (encvz < -6.5f) {
                        encvz = -6.5f;
                    }
                    envx += encvx;
                    envy += encvy;
                    envz += encvz;
                    shb = new Game_SpHitBG().SpHitBG(enn, enx, eny, enz, px, py, w, h, envx, envy, envz, encvx, encvy, encvz);
                    enx = shb.x;
                    eny = shb.y;
                    encvx = shb.z;
                    encvy = shb.w;
                    enz += envz;
                    if (enz < 0) {
                        enz = 0;
                        encvz = 0;
                        envz = 0;
                    }
                    if (Mathf.Abs(Game_MyCtrl.myy - eny) < 80 && Mathf.Abs(Game_MyCtrl.myx - enx) < 80) {
                        soundM.sePlay(25, 0.75f);
                        ena[1] = 1;
                        // The angle stays in radians here because it feeds Cos and Sin directly; a
                        // player straight along +x gives a velocity of (4.5, 0).
                        var ang_ = Mathf.Atan2(Game_MyCtrl.myy - eny, Game_MyCtrl.myx - enx);
                        encvx = Mathf.Cos(ang_) * 4.5f;
                        encvy = Mathf.Sin(ang_) * 4.5f;
                        eng = true;
                    }
                    break;
                case 1:
                    // In flight the step is added directly, without SpHitBG or gravity, so walls
                    // do not deflect it and its vertical speed stays as it was at launch.
                    envx += encvx;
                    envy += encvy;
                    envz += encvz;
                    enx += envx;
                    eny += envy;
                    enz += envz;
                    if (enz < 0) {
                        enz = 0;
                        encvz = 0;
                        envz = 0;
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// Pushes the player along one axis while the player is in line with it: enn 17 works on y and
    /// other kinds on x, and ena[0] gives the side it faces (0 toward smaller coordinates, 1 toward
    /// larger).
    /// </summary>
    void Fan() {
        if (ent == 0) {
            encvx = 0;
            encvy = 0;
            encvz = 0;
            // An ena[0] of 2 at setup means the side is picked automatically: the fan faces 0 when
            // its coordinate is larger than the player's and 1 otherwise, so it faces the player's
            // side at spawn.
            if (ena[0] == 2) {
                if (enn == 17) {
                    if (eny > Game_MyCtrl.myy) {
                        ena[0] = 0;
                    } else {
                        ena[0] = 1;
                    }
                } else {
                    if (enx > Game_MyCtrl.myx) {
                        ena[0] = 0;
                    } else {
                        ena[0] = 1;
                    }
                }
            }
        }
        envx = 0;
        envy = 0;
        envz = 0;
        anit = (anit + 1) % 8;
        anic = anit / 2;
        // Rows 0 and 1 belong to the y-axis fan and rows 2 and 3 to the x-axis fan, with four
        // frames per row at two calls each; enn 17 facing 1 on frame 3 gives index 1 * 4 + 3 = 7.
        if (enn == 17) {
            anih = (int)ena[0];
        } else {
            anih = (int)ena[0] + 2;
        }
        enSR.sprite = Fan_Chr[anih * 4 + anic];
        if (!endie) {
            if (enn == 17) {
                // The lane is the half-open band [-30, 30) across the axis, with no limit along
                // the axis. The push only happens when the player is on the faced side, and it
                // changes mysenpy or mysenpx by 1 per call in the direction pointing away from the
                // fan.
                if (-30 <= Game_MyCtrl.myx - enx && Game_MyCtrl.myx - enx < 30) {
                    if (ena[0] == 0) {
                        if (eny > Game_MyCtrl.myy) {
                            Game_MyCtrl.mysenpy--;
                        }
                    } else {
                        if (eny <= Game_MyCtrl.myy) {
                            Game_MyCtrl.mysenpy++;
                        }
                    }
                }
            } else {
                if (-30 <= Game_MyCtrl.myy - eny && Game_MyCtrl.myy - eny < 30) {
                    if (ena[0] == 0) {
                        if (enx > Game_MyCtrl.myx) {
                            Game_MyCtrl.mysenpx--;
                        }
                    } else {
                        if (enx <= Game_MyCtrl.myx) {
                            Game_MyCtrl.mysenpx++;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Mine that arms when the player enters a square of half-width 48 and explodes 60 calls later.
    /// It explodes at once if the player comes within 8 in x and y and within 40 in height.
    /// </summary>
    void LandMine() { 
        if (ent == 0) {
            encvx = 0;
            encvy = 0;
            encvz = 0;
            ena[1] = 0;
            ena[2] = 0;
        }
        envx = 0;
        envy = 0;
        envz = 0;
        switch ((int)ena[1]) {
            case 0:
                // Idle blink of two frames, ten calls each; once armed, the blink speeds up to two
                // calls per frame.
                anit = (anit + 1) % 20;
                anic = anit / 10;
                break;
            case 1:
                anit = (anit + 1) % 4;
                anic = anit / 2;
                break;
        }
        enSR.sprite = LandMine_Chr[anic];
        if (!endie) {
            switch ((int)ena[1]) {
                case 0:
                    if (Mathf.Abs(Game_MyCtrl.myy - eny) < 48 && Mathf.Abs(Game_MyCtrl.myx - enx) < 48) {
                        ena[1] = 1;
                        ena[2] = 60;
                    }
                    break;
                case 1:
                    ena[2]--;
                    if (Mathf.Abs(Game_MyCtrl.myy - eny) < 8 && Mathf.Abs(Game_MyCtrl.myx - enx) < 8 && Mathf.Abs(Game_MyCtrl.myz - enz) < 40) {
                        // Setting the counter to 0 right after the decrement makes the explosion
                        // below fire on this same call.
                        ena[2] = 0;
                    }
                    if (ena[2] == 0) {
                        soundM.sePlay(12, 0.75f);
                        // The blast is spawned at the mine's position plus px and py, and the mine
                        // then removes itself through DestroyEnemy.
                        enpEB.EnemyBorn(-1, 72, enx + px, eny + py, enz, false, 2);
                        DestroyEnemy();
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// Stationary emitter that alternates a wait with a 180-call active phase in which its y scale
    /// ramps up, holds, and ramps down.
    /// </summary>
    void Burner() {
        if (ent == 0) {
            encvx = 0;
            encvy = 0;
            encvz = 0;
            ena[1] = 0;
            ena[2] = 20;
        }
        envx = 0;
        envy = 0;
        envz = 0;
        anit = (anit + 1) % 10;
        enSR.sprite = Burner_Chr[0];
        // flipX toggles every five calls and is the only animation; flipY follows ena[0].
        if (anit < 5) {
            enSR.flipX = false;
        } else {
            enSR.flipX = true;
        }
        if (ena[0] == 0) {
            enSR.flipY = false;
        } else {
            enSR.flipY = true;
        }
        if (!endie) {
            ena[2]--;
            switch ((int)ena[1]) {
                case 0:
                    if (ena[2] == 0) {
                        ena[1] = 1;
                        ena[2] = 180;
                    }
                    break;
                case 1:
                    // Scale ramps over five calls: counter 179 gives 0.004 and 175 gives 0.02,
                    // which is held from 174 down to 6; on the way down, 5 gives 0.016 and 1 gives
                    // 0.
                    if (ena[2] > 174) {
                        transform.localScale = new Vector3(0.01f, -(ena[2] - 180) * 0.02f / 5f, 1);
                    } else if (ena[2] > 5) {
                        transform.localScale = new Vector3(0.01f, 0.02f, 1);
                    } else if (ena[2] > 0) {
                        transform.localScale = new Vector3(0.01f, (ena[2] - 1) * 0.02f / 5f, 1);
                    } else if (ena[2] == 0) {
                        ena[1] = 0;
                        // Range(0, 16) yields 0 to 15, so the next wait is 40 to 115 calls in
                        // steps of 5.
                        ena[2] = UnityEngine.Random.Range(0, 16) * 5 + 40;
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// Invisible shooter that fires kind 53 from 26 units off its position in the direction given
    /// by ena[0]: 0 toward smaller y at 270 degrees, 1 toward larger y at 90, 2 toward smaller x at
    /// 180, and 3 toward larger x at 0. Any other ena[0] value plays the sound but spawns nothing.
    /// </summary>
    void Buttery() {
        if (ent == 0) {
            encvx = 0;
            encvy = 0;
            encvz = 0;
            ena[1] = 0;
            ena[2] = 20;
            enSR.enabled = false;
        }
        envx = 0;
        envy = 0;
        envz = 0;
        if (!endie) {
            ena[2]--;
            if (ena[2] == 0) {
                soundM.sePlay(22, 0.375f);
                switch ((int)ena[0]) {
                    case 0:
                        enpEB.EnemyBorn(-1, 53, enx, eny - 26, enz, false, 270);
                        break;
                    case 1:
                        enpEB.EnemyBorn(-1, 53, enx, eny + 26, enz, false, 90);
                        break;
                    case 2:
                        enpEB.EnemyBorn(-1, 53, enx - 26, eny, enz, false, 180);
                        break;
                    case 3:
                        enpEB.EnemyBorn(-1, 53, enx + 26, eny, enz, false, 0);
                        break;
                }
                // The first shot comes after 20 calls; later shots come after 60 to 114 calls, in
                // steps of 6.
                ena[2] = UnityEngine.Random.Range(0, 10) * 6 + 60;
            }
        }
    }
    /// <summary>
    /// The sprite is picked once from Game_AllyTalk.b_allyanic, indexed by ena[0]; nothing else
    /// changes per call.
    /// </summary>
    void Ally() {
        if (ent == 0) {
            enSR.sprite = Ally_Chr[Game_AllyTalk.b_allyanic[(int)ena[0]]];
        }
    }
    /// <summary>
    /// Two-frame loop of five calls each; enn - 23 picks the pair, so enn 23 uses frames 0 and 1
    /// and enn 24 uses frames 2 and 3.
    /// </summary>
    void Coin() {
        anit = (anit + 1) % 10;
        anic = anit / 5;
        enSR.sprite = Coin_Chr[(enn - 23) * 2 + anic];
    }
    /// <summary>
    /// Maps the item code in ena[0] to a sprite: codes 0-3 share frame 9, 4-6 use 10-12, 8-22 use
    /// 15-29, and 23 and 24 use 0 and 1. Codes 7 and 25 animate between 13/14 and 30/31. Any other
    /// code leaves anic unchanged, so the previous frame stays.
    /// </summary>
    void Item() {
        switch ((int)ena[0]) {
            case 0:
            case 1:
            case 2:
            case 3:
                anic = 9;
                break;
            case 4:
            case 5:
            case 6:
                anic = (int)ena[0] - 4 + 10;
                break;
            case 7:
                anit = (anit + 1) % 10;
                anic = anit / 5 + 13;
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
                anic = (int)ena[0] - 8 + 15;
                break;
            case 23:
            case 24:
                anic = (int)ena[0] - 23;
                break;
            case 25:
                anit = (anit + 1) % 10;
                anic = anit / 5 + 30;
                break;
        }
        enSR.sprite = Item_Chr[anic];
    }
    /// <summary>
    /// Boss cycle: phase 0 idles for a random 90 to 180 calls, phase 1 lasts 140 calls with a
    /// three-shot spread partway through, and phase 2 moves over 40 calls to a random point on a
    /// 10-unit grid. nums is per-call scratch space for the aim angle and the target.
    /// </summary>
    void Boss1() {
        float[] nums = new float[2] { 0, 0 };
        if (ent == 0) {
            enlife = 30f;
            // Registers the boss with bgWJ using its life of 30; talk 15 is started on every stage
            // except 8, through the BGParent_Main object.
            bgWJ.OnBoss(0, gameObject, 30f);
            encvx = 0;
            encvy = 0;
            encvz = 0;
            ena[1] = 0;
            // Range(0, 19) gives 0 to 18, so the wait is 90 to 180 calls in steps of 5.
            ena[2] = UnityEngine.Random.Range(0, 19) * 5 + 90;
            if (Game_WarpJudge.stage != 8) {
                GameObject.Find("BGParent_Main").GetComponent<Game_AllyTalk>().StartTalk(15);
            }
        }
        envx = 0;
        envy = 0;
        envz = 0;
        if (!endie) {
            switch ((int)ena[1]) {
                case 0:
                case 2:
                    anit = (anit + 1) % 9;
                    anic = anit / 3;
                    break;
                case 1:
                    // Frame 3 for the first 60 calls of phase 1 and frame 4 from the shot onward;
                    // while dying, frame 5 replaces the animation.
                    if (ena[2] > 80) {
                        anic = 3;
                    } else {
                        anic = 4;
                    }
                    break;
            }
        } else {
            anic = 5;
        }
        enSR.sprite = Boss1_Chr[anic];
        if (!endie) {
            ena[2]--;
            switch ((int)ena[1]) {
                case 0:
                    if (ena[2] == 0) {
                        ena[1] = 1;
                        ena[2] = 140;
                        encvx = 0;
                        encvy = 0;
                    }
                    break;
                case 1:
                    // The counter reaches 80 sixty calls after phase 1 starts at 140; the three
                    // kind-55 shots go at the aim angle and at 30 degrees to either side.
                    if (ena[2] == 80) {
                        soundM.sePlay(28, 0.75f);
                        nums[0] = Mathf.Atan2(Game_MyCtrl.myy - eny, Game_MyCtrl.myx - enx) * 180 / Mathf.PI;
                        nums[0] = Mathf.RoundToInt(nums[0] + 360) % 360;
                        enpEB.EnemyBorn(-1, 55, enx, eny, enz, false, (nums[0] + 330) % 360);
                        enpEB.EnemyBorn(-1, 55, enx, eny, enz, false, nums[0]);
                        enpEB.EnemyBorn(-1, 55, enx, eny, enz, false, (nums[0] + 30) % 360);
                    } else if (ena[2] == 0) {
                        ena[1] = 2;
                        ena[2] = 40;
                        // The target lies on a 10-unit grid from 40 up to (field size * 2 - 4) *
                        // 10, because the int Range excludes its upper bound; fldw 10 gives x from
                        // 40 to 160. The offset divided by 40 is applied on 40 calls (this one
                        // plus counter values 39 to 1) without SpHitBG, so the boss ends on the
                        // target, up to float rounding.
                        nums[0] = UnityEngine.Random.Range(4, Game_StageInit.fldw * 2 - 3) * 10;
                        nums[1] = UnityEngine.Random.Range(4, Game_StageInit.fldh * 2 - 3) * 10;
                        encvx = (nums[0] - enx) / 40;
                        encvy = (nums[1] - eny) / 40;
                    }
                    break;
                case 2:
                    if (ena[2] == 0) {
                        ena[1] = 0;
                        ena[2] = UnityEngine.Random.Range(0, 19) * 5 + 90;
                        encvx = 0;
                        encvy = 0;
                    }
                    break;
            }
            envx += encvx;
            envy += encvy;
            envz += encvz;
            enx += envx;
            eny += envy;
            enz += envz;
            if (enz < 0) {
                enz = 0;
                encvz = 0;
                envz = 0;
            }
        } else {
            // While dying, the boss keeps drifting at its last velocity with no phase changes.
            envx += encvx;
            envy += encvy;
            envz += encvz;
            enx += envx;
            eny += envy;
            enz += envz;
            if (enz < 0) {
                enz = 0;
                encvz = 0;
                envz = 0;
            }
        }
    }
}
