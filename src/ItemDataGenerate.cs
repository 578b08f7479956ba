/*
 * Builds one randomized equipment record from a base item row and a rarity, saves it through
 * GetState.SetGetItemData and returns the id that call gives back. ItemGenerate rolls a level from
 * the mission id and scales the four stats from ItemData.ItemDatas. It then asks CheckAbirity for
 * up to three special abilities, and CheckAbirity uses CheckAddAbrty to keep them from repeating.
 * The record is a 16-int array filled by position, so code that reads the saved data depends on
 * that layout. As side effects it writes the rolled level to GlobalParam.tmpItemLevel and advances
 * the GetItemCount counter in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemDataGenerate : MonoBehaviour {
    // アイテム生成
    public static int ItemGenerate(int itemBaseID, int rearty, int StartMissionID) {
        float posOffset = 0.3f;
        //アイテムのデータ配列を作る
        int[] itemData = new int[16];
        //スタートミッションIDからアイテムレベルを計算
        int itemLevel = StartMissionID / 5;
        
        //アイテムレベル用のランダム
        int ilRandom = Random.Range(0, 100);
        // Range(0,100) yields 0..99, so the bonus is +1 at 70%, +2 at 16%, +3 at 9%, +4 at 4% and
        // +5 at 1%.
        if (ilRandom < 70) {//0 〜 69 Lv+1
            itemLevel += 1;
        }else if (ilRandom < 86) {//70 〜 85 Lv+2
            itemLevel += 2;
        } else if (ilRandom < 95) {//86 〜 94 Lv+3
            itemLevel += 3;
        } else if (ilRandom < 99) {//95 〜 98 Lv+4
            itemLevel += 4;
        } else {//99 Lv+5
            itemLevel += 5;
        }
        //一時的にアイテムのレベルを記録
        GlobalParam.tmpItemLevel = itemLevel;

        //HP、攻撃力、守備力、素早さを作る
        for (int i = 0; i < 4; i++) {
            //基本値+レベルごとの増加量
            int baseValue = ItemData.ItemDatas[itemBaseID, i * 2 + 1] + ItemData.ItemDatas[itemBaseID, i * 2 + 2] * (itemLevel-1);
            // Each stat reads column 2i+1 as its base and 2i+2 as its per-level growth, so base
            // 50, growth 5 and level 3 give 60.
            if (i == 3) {
                //素早さだけはバフォるのであります
                if (ItemData.ItemDatas[itemBaseID, i * 2 + 1] != 0) {
                    // Speed adds a whole bonus from 0 up to but excluding the growth, or from the
                    // growth up to 0 when growth is negative. Growth 0 adds nothing because
                    // Range(0,0) returns 0. A zero base keeps speed at 0 at any level.
                    int extRand = 0;
                    //倍率プラス
                    if (ItemData.ItemDatas[itemBaseID, i * 2 + 2] < 0) {//負のとき
                        extRand = UnityEngine.Random.Range(ItemData.ItemDatas[itemBaseID, i * 2 + 2], 0);
                    } else {
                        extRand = UnityEngine.Random.Range(0, ItemData.ItemDatas[itemBaseID, i * 2 + 2]);
                    }
                    itemData[i + 1] = baseValue + extRand;
                } else {
                    itemData[i + 1] = 0;//ゼロのとき
                }
            } else {
                // The float range is ±15% and the cast truncates toward zero, so base 60 moves by
                // at most 9 either way.
                int randPos = (int)Random.Range(baseValue * -0.15f, baseValue * 0.15f);
                itemData[i + 1] = baseValue + randPos;
            }
        }
        //特殊能力の配列生成masterItem[13]
        int[,] abirtyData = CheckAbirity(itemBaseID, rearty);
        int addAbirCount = 0;//付加した能力数

        //生成した能力を格納
        for (int i = 0; i < 3; i++) {
            // An empty slot stores -1 for both the ID and the value.
            if (abirtyData[i, 0] != -1) {
                itemData[i * 2 + 6] = abirtyData[i, 0];
                itemData[i * 2 + 7] = abirtyData[i, 1];
            } else {
                itemData[i * 2 + 6] = -1;
                itemData[i * 2 + 7] = -1;
            }
        }

        int categoryEnum = 0;
        // Rarities outside 0..4 leave the category at 0.
        switch (rearty) {
            case 0:
                categoryEnum = (int)Category.Normal;
                break;
            case 1:
                categoryEnum = (int)Category.Rare;
                break;
            case 2:
                categoryEnum = (int)Category.Super;
                break;
            case 3:
                categoryEnum = (int)Category.Ultra;
                break;
            case 4:
                categoryEnum = (int)Category.Legend;
                break;
        }

        itemData[5] = itemLevel;
        itemData[0] = ItemData.ItemDatas[itemBaseID, 0];//ベースID
        itemData[12] = rearty;//レアリティ
        // The counter is read before it is incremented, so each item gets the count as it stood
        // before its own generation.
        itemData[13] = PlayerPrefs.GetInt("GetItemCount");//入手数
        itemData[14] = categoryEnum;//ジャンル
        PlayerPrefs.SetInt("GetItemCount", PlayerPrefs.GetInt("GetItemCount") + 1);

        //アイテムをセーブ
        int id = GetState.SetGetItemData(itemData, -1);

        return id;//生成したアイテムのIDを返す
    }
    
    //アビ付
    //まずは装備の生成推奨レアリティによって付与する特殊能力の数を取得
    //付与できる特殊能力全てに対して以下のループを行う
    //　特殊能力の確率を抽選
    //　当選したら基礎値から付与する値をランダムで取得して配列に入れる
    //　付与した特殊能力の数によっては付与されない可能性もある
    private static int[,] CheckAbirity(int itemBaseID, int rearty) {
        // Only the ID column is preset to -1, which marks an empty slot for ItemGenerate and
        // CheckAddAbrty.
        int[,] abirtyData = new int[3, 2];//[特殊能力ID,数値]
        for (int i = 0; i < abirtyData.GetLength(0); i++) {
            abirtyData[i, 0] = -1;
        }

        //現在付与した特殊能力の数
        int checkAbirCount = 0;
        //一つ小さくする(無限ループ対策)
        int abirCountDec = rearty - 1;

        // Rarity 0 gets no abilities. The cap rarity-1 allows one ability at rarity 2, two at
        // rarity 3 and three at rarity 4.
        if (rearty > 0) {
            for (int i = 0; i < 3; i++) {
                // Each draw picks one of 11 four-column slots (ID, min, max, rate) in the ability
                // row named by column 13 of the base item. A slot whose ID is -1 uses up the draw.
                int abirIndex = Random.Range(0, 11);
                if (ItemData.AbirtyData[ItemData.ItemDatas[itemBaseID, 13], abirIndex * 4] != -1) {
                    //他の特殊能力と被らなければ抽選する
                    if (CheckAddAbrty(itemBaseID, abirtyData, abirIndex)) {
                        // The roll ceiling shrinks as rarity rises and as abilities are added.
                        // E.g. rearty 3, none added yet: 100 - 9*7 = 37; after one: 100 - 9*5 =
                        // 55. Lower ceilings make the fixed rate in slot abirIndex*4+3 easier to hit.
                        int rollCeiling = 100 - (rearty * rearty * ((4 + rearty) - checkAbirCount * 2));
                        // At rarity 4 with nothing added the ceiling is 100-128, clamped to 0.
                        // Range(0,0) returns 0, so any positive rate wins.
                        if (rollCeiling < 0) {
                            rollCeiling = 0;
                        }
                        int getRate = UnityEngine.Random.Range(0, rollCeiling);
                        //付与確率に当たらなければスルー
                        if (getRate < ItemData.AbirtyData[ItemData.ItemDatas[itemBaseID, 13], abirIndex * 4 + 3]) {
                            //当選
                            abirtyData[checkAbirCount, 0] = ItemData.AbirtyData[ItemData.ItemDatas[itemBaseID, 13], abirIndex * 4];//付与する特殊能力のIDをデータ配列に入れる
                            //付与する特殊能力の値を特殊能力基礎値の間からランダムで取得
                            int abirValue = UnityEngine.Random.Range(ItemData.AbirtyData[ItemData.ItemDatas[itemBaseID, 13], abirIndex * 4 + 1], ItemData.AbirtyData[ItemData.ItemDatas[itemBaseID, 13], abirIndex * 4 + 2]);//特殊能力の値
                            
                            //ドロップの確率を弄りたかったから小細工する(笑)
                            int powerRoll = UnityEngine.Random.Range(rearty * rearty, 100);
                            // The roll starts at rarity squared, so weakening is rarer higher up.
                            // At rarity 1 the 40% cut has a 20/99 chance; at rarity 4 it has 5/84.
                            // A value of 10 becomes 4 or 6.
                            if (powerRoll <= 20) {
                                abirValue = (int)(abirValue * 0.4f);
                                
                            }else if (powerRoll <= 65) {
                                abirValue = (int)(abirValue * 0.6f);
                            }
                            //最初の数値チェック。0以下に弱体化されたものとかあるから。
                            if (abirValue < 1) {
                                // Truncation can drop small values to 0, for example 1*0.4.
                                abirValue = 1;
                            }
                            abirtyData[checkAbirCount, 1] = abirValue;
                            checkAbirCount++;//付与数増加
                        }
                        // This check runs whether or not the rate roll won, so rarity 1 stops
                        // after its first non-duplicate candidate.
                        if (checkAbirCount >= abirCountDec) {
                            break;
                        }
                    }
                }
            }
        }

        return abirtyData;
    }

    //他の特殊能力と被らないかのチェック
    private static bool CheckAddAbrty(int itemBaseID, int[,] abirtyData, int abirIndex) {
        bool ret = true;
        // A stored -1 never matches, because candidates with ID -1 are rejected before this call.
        if (ItemData.AbirtyData[ItemData.ItemDatas[itemBaseID, 13], abirIndex * 4] == abirtyData[0, 0] ||
            ItemData.AbirtyData[ItemData.ItemDatas[itemBaseID, 13], abirIndex * 4] == abirtyData[1, 0] ||
            ItemData.AbirtyData[ItemData.ItemDatas[itemBaseID, 13], abirIndex * 4] == abirtyData[2, 0]) {
            ret = false;
        }
        return ret;
    }

}
