/*
 * Opens the privacy page in the browser when a click's world position overlaps a collider
 * belonging to this object.
 */
using UnityEngine;

public class Title_PrivacyLink : MonoBehaviour
{
    Vector2 tp;
    Collider2D col;

    void Update()
    {
        //クリック判定
        if (Input.GetMouseButtonDown(0))
        {
            //クリックの取得
            tp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            col = Physics2D.OverlapPoint(tp);
            //ボタンがクリックされたかどうか
            if ((col != null) && (col.gameObject == gameObject))
                Application.OpenURL("https://games.example/unity/privacy");
        }
    }
}
