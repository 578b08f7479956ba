/*
 * Holds a drop entry as an ID and a Par value, plus two static comparison methods with the
 * Comparison signature that order entries by ID ascending or descending. Par plays no part in
 * either.
 */
using System;


public class DropItemDataList  {
  public int ID;
  public int Par;
  public DropItemDataList(int ID, int Par) {
    this.ID = ID;
    this.Par = Par;
  }
  //ソート用
  public static int CompareIDAsc(DropItemDataList a, DropItemDataList b) {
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
                // Equal IDs return 0, so their relative order is left to the sort that uses this
                // comparison.
                return a.ID.CompareTo(b.ID); // どっちもnullではない
      }
    }
  }
  /// <summary>
  /// Each branch inverts CompareIDAsc, so null entries sort after all others; IDs 2 and 5 give
  /// 5.CompareTo(2), a positive value, which places 5 first.
  /// </summary>
  public static int CompareIDDesc(DropItemDataList a, DropItemDataList b) {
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
