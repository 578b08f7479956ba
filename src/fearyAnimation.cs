/*
 * Cycles a UISprite through the names in spriteName, one step per interval. The cycle runs while
 * the component is enabled and stops when it is disabled.
 */
using System.Collections;
using UnityEngine;

public class fearyAnimation : MonoBehaviour
{
    public string[] spriteName;
 
    public UISprite texture;  // 画像表示に使うオブジェクト
 
    private int currentClip;  // 現在参照している要素番号
 
    public bool isLoop;       // アニメーションをループするかどうか
 
    public float interval;    // 切り替え間隔

    void Start (){}
 
    /// <summary>
    /// Element 0 is shown only when looping wraps around, because the first wait moves the index
    /// straight to 1. Without looping, the cycle ends past the last name and leaves that sprite
    /// shown.
    /// </summary>
    IEnumerator StartAnimation()
    {
        // 変数初期化
        currentClip = 0;
 
        while(true)
        {
			yield return new WaitForSeconds( interval ); 
 
            currentClip++;
 
            if( spriteName.Length <= currentClip )
            {
                // 終端に到達していたらループするかどうか
                if( isLoop ) {
                    currentClip = 0;  // インデックスを先頭に戻す
                } else {
                    break;            // ループをぬける
                }
            }
 
            texture.spriteName = spriteName[currentClip];  // テクスチャを変更
        }
    }
 
    void OnEnable()
    {
        // Started by name so StopCoroutine can stop it by name; enabling again restarts the cycle
        // from index 0.
        StartCoroutine("StartAnimation");  // コルーチンを開始
    }
 
    void OnDisable()
    {
        StopCoroutine("StartAnimation");   // コルーチンを停止
    }
}
