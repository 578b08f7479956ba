/*
 * Pairs an event type with a Par value and offers one ascending comparison on that value, in which
 * null entries come before every non-null one.
 */
using System;


public class EncountDataList  {
  public int EventType;
  public int EventPar; //エンカウント率？

  public EncountDataList(int EventType, int EventPar) {
    this.EventType = EventType;
    this.EventPar = EventPar;
  }

  /// <summary>
  /// Only EventPar decides the order; two entries with equal EventPar compare as 0 whatever their
  /// EventType.
  /// </summary>
  public static int CompareParAsc(EncountDataList a, EncountDataList b) {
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
                return a.EventPar.CompareTo(b.EventPar); // どっちもnullではない
      }
    }
  }  
}
