/*
 * Runs the credits roll. Each frame it animates a two-frame lift and three scrolling sea layers.
 * While the roll is active it also steps the srt counter: every 32 frames it spawns a text line
 * from b_staff, and on each frame listed in b_object it spawns a cast sprite, both at the same
 * bottom spawn point. When the "*****" entry is read it shows the closing texts and stops
 * spawning. A click then starts a fade-out, and after a countdown it loads either the story scene
 * or stage select, depending on progress flags shared through Game_WarpJudge; the SoundManager is
 * kept across that load.
 */
using UnityEngine;
using UnityEngine.UI;

public class StaffR_FieldScrl : MonoBehaviour
{
    /// <summary>
    /// -1 while waiting for the closing click, 0 once it has been taken.
    /// </summary>
    int pbn;
    /// <summary>
    /// Countdown to the scene change; it only runs after the closing click.
    /// </summary>
    int pbc;

    int fldw;
    int fldh;
    /// <summary>
    /// Per-layer scroll accumulators; layer i advances by 3 - i each frame.
    /// </summary>
    float[] scrx = new float[3];
    CSVReader csvCB = new CSVReader();
    /// <summary>
    /// Credits frame counter; it starts at -1 so the first Update brings it to 0 and reads
    /// b_staff[0].
    /// </summary>
    int srt;
    /// <summary>
    /// Set when the terminator entry is read; from then on srt stops advancing and Update only
    /// waits for the closing click.
    /// </summary>
    bool endf;
    /// <summary>
    /// 0 to 9 counter that drives the lift animation.
    /// </summary>
    int lfanit;
    public Sprite[] lfChr;
    public Sprite[] srChr;
    SpriteRenderer liftSR;
    SoundManager soundM;
    /// <summary>
    /// One entry per 32 frames of srt; an empty string leaves a gap, and the "*****" entry ends the
    /// roll, so it must stay the last entry or srt / 32 would index past the array.
    /// </summary>
    string[] b_staff = new string[]
    {
        string.Empty, string.Empty, string.Empty, "MONA'S ADVENTURE IV", string.Empty,
        "CAST", string.Empty, string.Empty, string.Empty, string.Empty,
        string.Empty, "MONA", string.Empty, string.Empty, string.Empty,
        string.Empty, "GIKO", string.Empty, string.Empty, string.Empty,
        string.Empty, "MORALER", string.Empty, string.Empty, string.Empty,
        string.Empty, "CI", string.Empty, string.Empty, string.Empty,
        string.Empty, "FUSAGIKO", string.Empty, string.Empty, string.Empty,
        string.Empty, string.Empty,
        string.Empty, "IYOU", string.Empty, string.Empty, string.Empty,
        string.Empty, "KACHAN", string.Empty, string.Empty, string.Empty,
        string.Empty, "JISAKU JIEN", string.Empty, string.Empty, string.Empty,
        string.Empty, "KUMAR", string.Empty, string.Empty, string.Empty,
        string.Empty, "YARUOPUNA", string.Empty, string.Empty, string.Empty,
        string.Empty, "HEINRICH", string.Empty, string.Empty, string.Empty,
        string.Empty, "ROMANESQUE", string.Empty, string.Empty, string.Empty,
        string.Empty, "SAITAMA-LEFT", string.Empty, string.Empty, string.Empty,
        string.Empty, "SAITAMA-RIGHT", string.Empty, string.Empty, string.Empty,
        string.Empty, "NIRACHA-DAUGHTER", string.Empty, string.Empty, string.Empty,
        string.Empty, "SAITAMA-SUN", string.Empty, string.Empty, string.Empty,
        string.Empty, "TORALER", string.Empty, string.Empty, string.Empty,
        string.Empty, "TOSON", string.Empty, string.Empty, string.Empty,
        string.Empty, "BANANAMAN", string.Empty, string.Empty, string.Empty,
        string.Empty, "SENPUKI MK-II", string.Empty, string.Empty, string.Empty,
        string.Empty, string.Empty, string.Empty, "OEEBIRD", string.Empty,
        string.Empty, string.Empty, string.Empty, "BOOM-KUN", string.Empty,
        string.Empty, string.Empty, string.Empty, "YUTAROU", string.Empty,
        string.Empty, string.Empty, string.Empty, "SUNAO COOL", string.Empty,
        string.Empty, string.Empty, string.Empty, "SUNAO HEAT", string.Empty,
        string.Empty, string.Empty, string.Empty, "SUNAO SURRE", string.Empty,
        string.Empty, string.Empty, string.Empty, "SUNAO CUTE", string.Empty,
        string.Empty, string.Empty, string.Empty, "SUNAO HEEL", string.Empty,
        string.Empty, string.Empty, string.Empty, "SUNAO TALL", string.Empty,
        string.Empty, string.Empty, string.Empty, "BASEBALL'S BOY", string.Empty,
        string.Empty, string.Empty, string.Empty, "HOME ECONOMIC'S", "ARE",
        string.Empty, string.Empty, string.Empty, string.Empty, "MONAKA", string.Empty,
        string.Empty, string.Empty, string.Empty, "KABAWO", string.Empty,
        string.Empty, string.Empty, "AND ALL ALLIES", string.Empty, string.Empty,
        string.Empty, string.Empty, string.Empty, string.Empty, "STAFF",
        string.Empty, string.Empty, string.Empty, "PLANNER", string.Empty,
        "ralvedor", string.Empty, string.Empty, "MAIN PROGRAMMER", string.Empty,
        "ralvedor", string.Empty, string.Empty, "GRAPHIC DESIGNER", string.Empty,
        "ralvedor", string.Empty, string.Empty, "STAGE EDITOR", string.Empty,
        "ralvedor", string.Empty, string.Empty, "SOUND EDITOR", string.Empty,
        "(C) HIKARU MINASE", "(C) ON-JIN", "(C) PANICPUMPKIN", string.Empty, string.Empty,
        "SPECIAL THANKS", string.Empty, "5-CHANNEL", "MAPARRANGER", string.Empty,
        string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
        "TJ-ralvedor HISTORY", string.Empty, string.Empty, string.Empty, "[01] RUN AWAY! 1",
        string.Empty, "[02] SOY CATCHER", string.Empty, "[03] MONA'S ADVENTURE", string.Empty,
        "[04] MISO EATER", string.Empty, "[05] MONA'S ADVENTURE II", string.Empty, "[06] DICE GAME",
        string.Empty, "[07] VIPPER KART", string.Empty, "[08] BOOM-KUN'S REVERSI", string.Empty, "[09] ADVANCE! NEEDLE THREADER",
        string.Empty, "[10] MONA'S ADVENTURE III", string.Empty, "[11] RICEBALL PUZZLE", string.Empty, "[12] 5-CHANNEL KARUTA",
        string.Empty, "[13] WHAC A NINJA", string.Empty, "[14] FLAGGING DETTEIU", string.Empty, "[15] MISO EATER MAKER",
        string.Empty, "[16] PREFECTURES GAME", string.Empty, "[17] ARAMAKI TOWER", string.Empty, "[18] BLOCK BREAKING",
        string.Empty, "[19] LEEK RAISER", string.Empty, "AND", "[20] MONA'S ADVENTURE IV",
        string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
        string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "*****"
    };
    /// <summary>
    /// Flat list of triples: the srt value on which to spawn, an index into srChr, and a flip flag
    /// where 0 means unflipped; there are 33 triples, matching the loop bound in Update. For
    /// example the first triple spawns srChr[0] when srt reaches 308.
    /// </summary>
    int[] b_object = new int[]
    {
        300 + 8, 0, 0, 460 + 8, 1, 0, 620 + 8, 2, 0, 780 + 8, 3, 0, 940 + 8, 4, 0, 1160 + 8, 5, 0, 1320 + 8, 6, 0, 1480 + 8, 7, 0, 1640 + 8, 8, 0, 1800 + 8, 9, 0, 1960 + 8, 10, 0,
        2120 + 8, 11, 0, 2280 + 8, 12, 0, 2440 + 8, 13, 0, 2600 + 8, 14, 0, 2760 + 8, 15, 0, 2920 + 8, 16, 0, 3080 + 8, 17, 0, 3240 + 8, 18, 0, 3400 + 8, 19, 0,
        3624 + 8, 20, 0, 3784 + 8, 21, 0, 3944 + 8, 22, 0, 4104 + 8, 23, 0, 4264 + 8, 24, 0, 4424 + 8, 25, 0, 4584 + 8, 26, 0, 4744 + 8, 27, 0, 4904 + 8, 28, 0,
        5064 + 8, 29, 0, 5224 + 8, 30, 0, 5420 + 8, 31, 0, 5544 + 8, 32, 0
    };

    Transform[] seaTR = new Transform[3];

    // Start is called before the first frame update
    void Start()
    {
        // These lookups by name run once here, and Update assumes the found objects exist.
        for (int i = 0; i < 3; i++)
            seaTR[i] = GameObject.Find("Sea_" + i.ToString()).transform;
        liftSR = GameObject.Find("Lift").GetComponent<SpriteRenderer>();
        soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();

        soundM.bgmPlay(14, 0.5F);
        pbn = -1;
        // 46 so that the first decrement after the click gives 45, the frame that starts the
        // fade-out, leaving 45 more frames before the scene loads.
        pbc = 46;

        for (int i = 0; i < 3; i++)
            scrx[i] = 0.0F;
        srt = -1;
        endf = false;
        lfanit = 0;

        FadeChange.isFadeIn = true;
    }

    // Update is called once per frame
    void Update()
    {
        int i, count = 0;
        GameObject int_GO, aa_GO;

        lfanit = (lfanit + 1) % 10;
        // lfanit / 5 is integer division, so counts 0 to 4 show lfChr[0] and 5 to 9 show lfChr[1],
        // a 10-frame cycle.
        liftSR.sprite = lfChr[Mathf.FloorToInt(lfanit / 5)];
        for (i = 0; i < 3; i++)
        {
            // Layers move at 3, 2 and 1 units per frame, back to front.
            scrx[i] += 3 - i;
            // scrx % 16 runs 0 to 15, so x goes from 0.08 down to -0.07 and then wraps back; with
            // the 0.01 scale the layers sit at y -1.08, -0.84 and -0.60.
            seaTR[i].position = new Vector3((-(scrx[i] % 16) + 8) * 0.01F, (i * 24 - 108) * 0.01F, 0.0F);
        }

        if (endf)
        {
            if (pbn == -1)
            {
                // Only a mouse click ends the roll here.
                if (Input.GetMouseButtonDown(0))
                {
                    soundM.sePlay(2, 0.75F);
                    pbn = 0;
                }
            }
            else
            {
                pbc--;
                // 45 is hit exactly once, on the first frame after the click, so the fade-out is
                // requested a single time.
                if (pbc == 45)
                    FadeChange.isFadeOut = true;
                else if (pbc <= 0)
                {
                    // Keeps the music object alive through the scene load.
                    DontDestroyOnLoad(GameObject.Find("SoundManager"));
                    // Counts how many of the first 40 aadataf flags are set.
                    for (i = 0; i < 40; i++)
                        if (Game_WarpJudge.aadataf[i])
                            count++;
                    // The story scene is entered only when estagef is still 0 and all 40 flags are
                    // set; estagef becomes 1, so while it stays 1 this branch is not taken again.
                    if (Game_WarpJudge.estagef == 0 && count >= 40)
                    {
                        Game_WarpJudge.estagef = 1;
                        Application.LoadLevel("storyd_1");
                    }
                    else
                    {
                        Application.LoadLevel("ssel");
                    }
                }
            }
        }
        else
        {
            srt++;
            // Text is checked once per 32 frames; for example, srt 352 reads b_staff[11].
            if(srt % 32 == 0)
            {
                if (b_staff[Mathf.FloorToInt(srt / 32)] == "*****")
                {
                    // Because endf stops srt, the terminator is read only once and the three
                    // closing texts are set a single time.
                    endf = true;
                    GameObject.Find("CharParent_TFP").GetComponent<CharParent>().
                        SetText("THANKS FOR PLAYING!!", 1.0F, 1.0F, 1.0F);
                    GameObject.Find("CharParent_PB").GetComponent<CharParent>().
                        SetText("PRESENTED BY", 1.0F, 1.0F, 1.0F);
                    GameObject.Find("CharParent_TJ").GetComponent<CharParent>().
                        SetText("TJ-ralvedor", 0.25F, 1.0F, 1.0F);
                }
                else if (b_staff[Mathf.FloorToInt(srt / 32)] != string.Empty)
                {
                    int_GO = Resources.Load("Prefabs/CharParent_SR") as GameObject;
                    aa_GO = Instantiate(int_GO);
                    // Moves the start x left from 0.72 by 0.04 for each character beyond the
                    // first; "CAST" (4 characters) starts at 0.60.
                    aa_GO.transform.position = new Vector3(-(b_staff[Mathf.FloorToInt(srt / 32)].Length - 1) * 0.04F + 0.72F, -1.52F, 0.0F);
                    aa_GO.GetComponent<CharParent>().SetText(
                        b_staff[Mathf.FloorToInt(srt / 32)], 1.0F, 1.0F, 1.0F);
                }
            }

            // Every triple is checked each frame, so a cast sprite appears on exactly the frame
            // its entry names, independent of the 32-frame text rhythm.
            for (i = 0; i < 33; i++)
            {
                if (srt == b_object[i * 3])
                {
                    int_GO = Resources.Load("Prefabs/CastObject_SR") as GameObject;
                    aa_GO = Instantiate(int_GO);
                    // Same spawn point as the text lines.
                    aa_GO.transform.position = new Vector3(0.72F, -1.52F, 0.0F);
                    aa_GO.GetComponent<SpriteRenderer>().sprite = srChr[b_object[i * 3 + 1]];
                    if(b_object[i * 3 + 2] == 0)
                        aa_GO.GetComponent<SpriteRenderer>().flipX = false;
                    else
                        aa_GO.GetComponent<SpriteRenderer>().flipX = true;
                }
            }
        }
    }
}
