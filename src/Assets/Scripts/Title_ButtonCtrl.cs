using UnityEngine;
using UnityEngine.UI;

public class Title_ButtonCtrl : MonoBehaviour
{
    int pbn;
    int pbc;
    Vector2 tp;
    Collider2D col;
    SpriteRenderer buttonSR;
    SoundManager soundM;

    // Start is called before the first frame update
    void Start()
    {
        soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
        soundM.bgmStop();
        pbn = -1;
        // A click leads to 60 frames of blinking (pbc 104 down to 46), the fade-out at 45, and
        // then 45 frames before loading.
        pbc = 105;
        GameObject.Find("Copyright").GetComponent<Text>().text = "(C) TJ-ralvedor 2018-" + System.DateTime.Now.Year;
        FadeChange.isFadeIn = true;
    }

    // Update is called once per frame
    void Update()
    {
        //クリック判定
        if (pbn == -1)
        {
            if (Input.GetMouseButtonDown(0))
            {
                //クリックの取得
                tp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // Finds the 2D collider at the click's world position; a click on empty space or
                // on another tag leaves pbn at -1.
                col = Physics2D.OverlapPoint(tp);
                //ボタンがクリックされたかどうか
                if (col != null)
                {
                    if(col.gameObject.tag == "Button_NewGame")
                    {
                        buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
                        soundM.sePlay(1, 0.75F);
                        pbn = 0;
                    }
                    else if(col.gameObject.tag == "Button_STest")
                    {
                        buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
                        soundM.sePlay(1, 0.75F);
                        pbn = 1;
                    }
                }
            }
        }
        else
        {
            //点滅
            pbc--;
            if (pbc > 45)
            {
                // 10-frame blink: pbc 104 gives (104 - 45) % 10 = 9 and greys the button, pbc 99
                // gives 4 and restores white, and this repeats six times.
                if ((pbc - 45) % 10 == 9)
                    buttonSR.color = new Color(0.5F, 0.5F, 0.5F, 1.0F);
                else if ((pbc - 45) % 10 == 4)
                    buttonSR.color = new Color(1.0F, 1.0F, 1.0F, 1.0F);
            }
            //フェードアウト
            else if (pbc == 45)
                FadeChange.isFadeOut = true;
            //BGMを残して遷移
            else if (pbc <= 0)
            {
                // Keeps the SoundManager across the load.
                DontDestroyOnLoad(GameObject.Find("SoundManager"));
                switch (pbn)
                {
                    //ほんへ（たまご）
                    case 0:
                        Application.LoadLevel("fsel");
                        break;
                    //ステージテスト
                    case 1:
                        // Only the stage-test route stops the music before loading.
                        soundM.bgmStop();
                        Application.LoadLevel("stest");
                        break;
                }
            }
        }
    }
}
