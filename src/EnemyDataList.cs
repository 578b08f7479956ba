/*
 * Stores an enemy entry as ID, par and rank, with static comparisons that order entries by ID
 * ascending or descending; par and rank never affect either ordering, and nulls go first in
 * ascending order and last in descending order.
 */
using System;


public class EnemyDataList  {
  public int ID;
  public int par;
  public int rank;

  public EnemyDataList(int ID, int par, int rank) {
    this.ID = ID;
    this.par = par;
    this.rank = rank;
  }

  //ソート用
  public static int CompareIDAsc(EnemyDataList a, EnemyDataList b) {
    if (a == null) {
      if (b == null) {
        return 0; // aはnullで, bもnull --> AとBは同じ
      } else {
        return -1; // aはnullてbはnullではない --> Aは小さい
      }
    } else {
      if (b == null) {
        return 1; // aはnullではないが、bはnull --> Aは大きい
      } else {
                return a.ID.CompareTo(b.ID); // どっちもnullではない
      }
    }
  }
  /// <summary>
  /// Each branch mirrors CompareIDAsc, and b.ID is compared against a.ID, so IDs 3 and 7 give a
  /// positive result and 7 is placed first.
  /// </summary>
  public static int CompareIDDesc(EnemyDataList a, EnemyDataList b) {
    if (a == null) {
      if (b == null) {
        return 0; // aはnullで, bもnull --> AとBは同じ
      } else {
        return 1; // aはnullてbはnullではない --> Aは大きい
      }
    } else {
      if (b == null) {
        return -1; // aはnullではないが、bがnull --> Aは小さい
      } else {
                return b.ID.CompareTo(a.ID); // どっちもnullではない
      }
    }
  }
}
