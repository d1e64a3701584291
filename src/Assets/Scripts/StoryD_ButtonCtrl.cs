/*
 * Plays the story cutscenes. Start maps the active scene's name to scenen (storyd_0 to storyd_4,
 * anything else 5), fetches the talk box and SoundManager, and then sets the music and objects for
 * that scene. Update waits for the fade-in to end. It runs the scene's animation while talkf[0] is
 * set, and otherwise hands the scene's dialogue lines to CharaTalk one at a time, advancing on a
 * click or Jump once the talk box is done. The index after each scene's last line starts a
 * fade-out, and when that fade ends the next scene loads with the SoundManager kept alive.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StoryD_ButtonCtrl : MonoBehaviour
{
    int fldw;
    int fldh;
    float[] scrx = new float[3];
    CSVReader csvCB = new CSVReader();
    /// <summary>
    /// Scene index, 0 to 4 from the scene name and 5 otherwise; it selects the setup, animation,
    /// dialogue and next scene.
    /// </summary>
    int scenen;
    /// <summary>
    /// Sea layers and lift in scene 0, a background or island object at index 0 in scenes 1 to 3,
    /// and the five walking characters at indices 1 to 5 in scene 3.
    /// </summary>
    GameObject[] charaGO = new GameObject[7];
    /// <summary>
    /// Index of the next dialogue line in the current scene.
    /// </summary>
    int talkn;
    /// <summary>
    /// [0] is true while a scene animation runs and holds off dialogue; [1] is true from the moment
    /// a line is handed to the talk box until the player advances.
    /// </summary>
    bool[] talkf = new bool[2];
    /// <summary>
    /// Set when the closing fade-out starts; after that Update only waits for the fade to finish
    /// and then loads the next scene.
    /// </summary>
    bool scenelf;
    int lfanit;
    /// <summary>
    /// Walk frame counter for scene 3.
    /// </summary>
    int walkc;
    public Sprite[] chara_Chr;
    CharaTalk storydCT;

    SoundManager soundM;

    // Start is called before the first frame update
    void Start()
    {
        int i;

        //シーン判定
        if (SceneManager.GetActiveScene().name == "storyd_0")
            scenen = 0;
        else if (SceneManager.GetActiveScene().name == "storyd_1")
            scenen = 1;
        else if (SceneManager.GetActiveScene().name == "storyd_2")
            scenen = 2;
        else if (SceneManager.GetActiveScene().name == "storyd_3")
            scenen = 3;
        else if (SceneManager.GetActiveScene().name == "storyd_4")
            scenen = 4;
        else
            scenen = 5;

        storydCT = GameObject.Find("TalkBack").GetComponent<CharaTalk>();

        soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();

        //配置調整
        switch (scenen)
        {
            //0_モナーたちがタイタニック号で来る
            case 0:
                soundM.bgmPlay(0, 0.5F);
                for (i = 0; i < 3; i++)
                    charaGO[i] = GameObject.Find("Sea_" + i.ToString());
                charaGO[3] = GameObject.Find("Lift");
                for (i = 0; i < 3; i++)
                    scrx[i] = 0.0F;
                lfanit = 0;
                talkf[0] = false;
                break;
            //1_8番目の島登場、封印の説明（カバヲ無し）
            case 1:
                soundM.bgmPlay(11, 0.5F);
                charaGO[0] = GameObject.Find("StageSel_darkland");
                talkf[0] = true;
                break;
            //2_ワレックス島へ
            case 2:
                // BGM 11 restarts only if nothing is playing, so the track from storyd_1, which
                // loads this scene without stopping the music, keeps playing.
                if (!soundM.bgmCheck())
                    soundM.bgmPlay(11, 0.5F);
                charaGO[0] = GameObject.Find("BGParent_Main");
                charaGO[0].GetComponent<BGParent>().ChangeScr(12, 8);
                charaGO[0].GetComponent<BGParent>().FillChip(0, 0, 11, 2, 66, 1.0F, 1.0F, 1.0F);
                charaGO[0].GetComponent<BGParent>().FillChip(0, 3, 11, 7, 11, 1.0F, 1.0F, 1.0F);
                talkf[0] = false;
                break;
            //3_エンディング
            case 3:
                soundM.bgmPlay(13, 0.5F);
                //名前登録
                charaGO[0] = GameObject.Find("BGParent_Main");
                charaGO[1] = GameObject.Find("Mona");
                charaGO[2] = GameObject.Find("Giko");
                charaGO[3] = GameObject.Find("Moraler");
                charaGO[4] = GameObject.Find("Ci");
                charaGO[5] = GameObject.Find("Fusa");
                //上下移動先
                charaGO[0].GetComponent<BGParent>().ChangeScr(18, 8);
                //フィル
                charaGO[0].GetComponent<BGParent>().FillChip(0, 0, 17, 7, 11, 1.0F, 1.0F, 1.0F);
                // Scene 3 opens with the walk animation, so dialogue waits until it ends.
                talkf[0] = true;
                break;
            //4_封印
            case 4:
                // Same carry-over as scene 2: storyd_3 loads this scene without stopping BGM 13.
                if (!soundM.bgmCheck())
                    soundM.bgmPlay(13, 0.5F);
                talkf[0] = false;
                break;
        }

        talkn = 0;
        talkf[1] = false;
        scenelf = false;
        // -1 so that the first increment in Update gives 0.
        walkc = -1;

        FadeChange.isFadeIn = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (!scenelf)
        {
            // Nothing advances until FadeChange clears isFadeIn.
            if (!FadeChange.isFadeIn)
            {
                int i;

                //0_モナーたちがタイタニック号で来る
                if (scenen == 0)
                {
                    // Same lift and sea animation as the credits roll, but with the sea layers at
                    // y -0.48, -0.24 and 0.
                    lfanit = (lfanit + 1) % 10;
                    charaGO[3].GetComponent<SpriteRenderer>().sprite = chara_Chr[Mathf.FloorToInt(lfanit / 5)];
                    for (i = 0; i < 3; i++)
                    {
                        scrx[i] += 3 - i;
                        charaGO[i].transform.position = new Vector3((-(scrx[i] % 16) + 8) * 0.01F, (i * 24 - 48) * 0.01F, 0.0F);
                    }
                }

                if (talkf[0])
                {
                    // In scene 1 the island's alpha climbs 0.005 per frame (200 frames from 0 to
                    // 1), and floor(alpha * 200) % 4 == 0 plays SE 22 on every fourth step; in
                    // scene 3 the five characters walk upward.
                    switch (scenen)
                    {
                        //1_8番目の島登場、封印の説明（カバヲ無し）
                        case 1:
                            //だんだん浮上
                            charaGO[0].GetComponent<SpriteRenderer>().color = new Color(1.0F, 1.0F, 1.0F, charaGO[0].GetComponent<SpriteRenderer>().color.a + 0.005F);
                            //SE
                            if (Mathf.FloorToInt(charaGO[0].GetComponent<SpriteRenderer>().color.a * 200) % 4 == 0)
                                soundM.sePlay(22, 0.375f);
                            //ごーる
                            if (charaGO[0].GetComponent<SpriteRenderer>().color.a >= 1.0F)
                            {
                                // Pins alpha at exactly 1 and ends the animation, which lets
                                // dialogue start.
                                charaGO[0].GetComponent<SpriteRenderer>().color = new Color(1.0F, 1.0F, 1.0F, 1.0F);
                                talkf[0] = false;
                            }
                            break;
                        //3_エンディング
                        case 3:
                            walkc++;
                            // Characters 1 to 5 line up at x -0.6, -0.3, 0, 0.3 and 0.6, and all
                            // rise 0.03 per frame.
                            for (i = 0; i < 5; i++)
                                charaGO[i + 1].transform.position = new Vector3(i * 0.3F - 0.6F, charaGO[i + 1].transform.position.y + 0.03F, 0.0F);
                            // Every 5 frames, character i shows sprite i*7 + walkc % 30 / 5,
                            // cycling through positions 0 to 5 of its own 7-sprite block in
                            // chara_Chr.
                            if (walkc % 5 == 0)
                            {
                                for (i = 0; i < 5; i++)
                                    charaGO[i + 1].GetComponent<SpriteRenderer>().sprite = chara_Chr[i * 7 + walkc % 30 / 5];
                            }
                            // walkc runs from 0 to 30, so the walk lasts 31 frames and lifts each
                            // character 0.93 units; the last sprite of each block, i*7+6, is left
                            // showing.
                            if (walkc >= 30)
                            {
                                for (i = 0; i < 5; i++)
                                    charaGO[i + 1].GetComponent<SpriteRenderer>().sprite = chara_Chr[i * 7 + 6];
                                walkc = 0;
                                talkf[0] = false;
                            }
                            break;
                    }
                }

                //会話
                if ((!talkf[0]) && (!talkf[1]))
                {
                    // Issues one line for the current talkn and marks it pending through talkf[1].
                    switch (scenen)
                    {
                        //0_モナーたちがタイタニック号で来る
                        case 0:
                            switch (talkn)
                            {
                                case 0:
                                    storydCT.StartCT(string.Empty, "あの冒険から4ヶ月後…。", true);
                                    break;
                                case 1:
                                    storydCT.StartCT(string.Empty, "モナーたちはモララーの手下のヒッキーに頼まれて、" +
                                        "\n東にあるジャーポット諸島に行くことになった。", true);
                                    break;
                                case 2:
                                    storydCT.StartCT(string.Empty, "しかし、ジャーポット諸島で4度目の冒険が始まるとは、" +
                                        "\n今の5匹は知る由もなかった…。", true);
                                    break;
                                case 3:
                                    // The index after the last line starts the fade-out instead of
                                    // showing text; the other scenes follow the same pattern.
                                    FadeChange.isFadeOut = true;
                                    scenelf = true;
                                    break;
                            }
                            break;
                        //1_8番目の島登場、封印の説明（カバヲ無し）
                        case 1:
                            switch (talkn)
                            {
                                case 0:
                                    storydCT.StartCT(string.Empty, "突如、8番目の島が出現した！", true);
                                    break;
                                case 1:
                                    FadeChange.isFadeOut = true;
                                    scenelf = true;
                                    break;
                            }
                            break;
                        //2_ワレックス島へ
                        case 2:
                            switch (talkn)
                            {
                                case 0:
                                    storydCT.StartCT("ralvedor", "あの島が再び姿を現すとは…。", true);
                                    break;
                                case 1:
                                    storydCT.StartCT("ralvedor", "あのワレックス島はとても危ないから、" +
                                        "\nぼくが封印しておいたのだが、", true);
                                    break;
                                case 2:
                                    storydCT.StartCT("ralvedor", "モナーたちが「TJパネル」を40枚揃えたことによって、" +
                                        "\n封印が解けてしまったようだな。", true);
                                    break;
                                case 3:
                                    storydCT.StartCT("ralvedor", "おそらく5匹は、あの島に足を踏み入れる。" +
                                        "\nみんな、無事に戻って来いよ！", true);
                                    break;
                                case 4:
                                    FadeChange.isFadeOut = true;
                                    scenelf = true;
                                    break;
                            }
                            break;
                        //3_エンディング
                        case 3:
                            switch (talkn)
                            {
                                case 0:
                                    storydCT.StartCT("ralvedor", "よくぞカバヲを退治してくれた！" +
                                        "\nきみ達ならやってくれると信じていたよ！", true);
                                    break;
                                case 1:
                                    storydCT.StartCT("ralvedor", "ぼくから言うことは何もない。きみ達は" +
                                        "\n真の冒険家だ！", true);
                                    break;
                                case 2:
                                    storydCT.StartCT("モナー", "で、あのカバヲとか言うのは何だったのさ？", true);
                                    break;
                                case 3:
                                    storydCT.StartCT("ralvedor", "…カバヲは昔とある5ちゃんねらーの魂の叫びから" +
                                        "\n生まれたんだ。", true);
                                    break;
                                case 4:
                                    storydCT.StartCT("ralvedor", "そいつはすごい一体感を放ってAA達を操る" +
                                        "\n危ない奴だったから、長い間封印されていた。", true);
                                    break;
                                case 5:
                                    storydCT.StartCT("ralvedor", "しかし、ぼくのちょっとしたミスで封印が解けてしまい、" +
                                        "\nこのような騒ぎが起きてしまった。", true);
                                    break;
                                case 6:
                                    storydCT.StartCT("ralvedor", "だがこれで再びカバヲを封じることができる。きみ達には" +
                                        "\nどんなお礼を言ったらいいか分からない。", true);
                                    break;
                                case 7:
                                    storydCT.StartCT("モナー", "とにかく、これで諸島は平和になった。" +
                                        "\n早いところ村に帰らなくてはね。", true);
                                    break;
                                case 8:
                                    storydCT.StartCT("ralvedor", "帰りのボートはぼくが用意しておくから、" +
                                        "\n帰ってこんどこそ休憩するといいよ。", true);
                                    break;
                                case 9:
                                    FadeChange.isFadeOut = true;
                                    scenelf = true;
                                    break;
                            }
                            break;
                        //4_封印
                        case 4:
                            switch (talkn)
                            {
                                case 0:
                                    storydCT.StartCT(string.Empty, "突然やってきたカバヲの脅威を退け、" +
                                        "\nジャーポット諸島を守りぬいた5大AA。", true);
                                    break;
                                case 1:
                                    storydCT.StartCT(string.Empty, "4度目の冒険は終わった。" +
                                        "\nしかし真の冒険家たちに休息のときはない。", true);
                                    break;
                                case 2:
                                    storydCT.StartCT(string.Empty, "次はどんな冒険が、どんな悪の手が5匹を" +
                                        "\n待っているのだろうか。", true);
                                    break;
                                case 3:
                                    storydCT.StartCT(string.Empty, "その時まで、その疲れきった心身を、" +
                                        "\nゆっくりと休めていよう…。", true);
                                    break;
                                case 4:
                                    FadeChange.isFadeOut = true;
                                    scenelf = true;
                                    break;
                            }
                            break;
                    }
                    // Also set on the fade-out step, where scenelf already sends later frames to
                    // the loading branch.
                    talkf[1] = true;
                }
                else if ((!talkf[0]) && (talkf[1]) && (!storydCT.talkf))
                {
                    // This is reached only after the talk box's talkf goes false, so input while a
                    // line is still running is ignored.
                    if ((Input.GetMouseButtonDown(0)) || (Input.GetButtonDown("Jump")))
                    {
                        talkn++;
                        talkf[1] = false;
                    }
                }
            }
        }
        else
        {
            // A cleared isFadeOut marks the end of the fade; only then is the next scene loaded.
            if (!FadeChange.isFadeOut)
            {
                // Keeps the music object across the load; scenes 1 and 3 pass their playing track
                // on to the next scene, while 0, 2 and 4 stop it first.
                DontDestroyOnLoad(GameObject.Find("SoundManager"));

                switch (scenen)
                {
                    //0_モナーたちがタイタニック号で来る
                    //2_ワレックス島へ
                    case 0:
                    case 2:
                        soundM.bgmStop();
                        Application.LoadLevel("ssel");
                        break;
                    //1_8番目の島登場、封印の説明（カバヲ無し）
                    case 1:
                        // Chains to storyd_2 without stopping the music.
                        Application.LoadLevel("storyd_2");
                        break;
                    //3_エンディング
                    case 3:
                        Application.LoadLevel("storyd_4");
                        break;
                    //4_封印
                    case 4:
                        soundM.bgmStop();
                        Application.LoadLevel("staffr");
                        break;
                }
            }
        }
    }
}
