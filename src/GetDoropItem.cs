/*
 * Picks a dropped item by a weighted roll within one rarity. BuildList sorts the DropItemData rows
 * into five per-rarity lists and totals their weights in maxPar. DropItemCheck rebuilds those
 * lists only when the area changes, then rolls within the list for the given rarity. GetItemRearty
 * supplies a rarity and GetGold a fixed gold amount.
 */
using UnityEngine;
using System.Collections.Generic;

public class GetDoropItem : MonoBehaviour {

	/// <summary>
	/// One list per rarity 0 to 4, filled only by BuildList.
	/// </summary>
	public static List <DropItemDataList> dropItemDataList0 = new List <DropItemDataList>();
	public static List <DropItemDataList> dropItemDataList1 = new List <DropItemDataList>();
	public static List <DropItemDataList> dropItemDataList2 = new List <DropItemDataList>();
	public static List <DropItemDataList> dropItemDataList3 = new List <DropItemDataList>();
	public static List <DropItemDataList> dropItemDataList4 = new List <DropItemDataList>();

	static int maxCount = 15;
	static int SPmaxCount = 15;

	/// <summary>
	/// Total weight of each rarity list, indexed like the lists and used as the exclusive bound of
	/// the roll.
	/// </summary>
	static int[] maxPar = new int[5];
	
	/// <summary>
	/// Columns: item ID, weight, lowest area at which the row can drop, and rarity 0 to 4.
	/// </summary>
	public static int[,] DropItemData = new int[,] {
		{0,1000,0,0},
		{1,1000,0,0},
		{2,750,0,1},
		{3,750,0,1},
		{4,400,0,2},
		{5,400,0,2},
		{6,150,0,3},
		{7,150,0,3},
		{8,50,0,4},
		{9,50,0,4},
		
		{10,1000,0,0},
		{11,1000,0,0},
		{12,750,0,1},
		{13,750,0,1},
		{14,400,0,2},
		{15,400,0,2},
		{16,150,0,3},
		{17,150,0,3},
		{18,50,0,4},
		{19,50,0,4},
		
		{20,1000,0,0},
		{21,1000,0,0},
		{22,750,0,1},
		{23,750,0,1},
		{24,400,0,2},
		{25,400,0,2},
		{26,150,0,3},
		{27,150,0,3},
		{28,50,0,4},
		{29,50,0,4},
		
		{30,1000,0,0},
		{31,1000,0,0},
		{32,750,0,1},
		{33,750,0,1},
		{34,400,0,2},
		{35,400,0,2},
		{36,150,0,3},
		{37,150,0,3},
		{38,50,0,4},
		{39,50,0,4},
		
		{40,1000,0,0},
		{41,1000,0,0},
		{42,750,0,1},
		{43,750,0,1},
		{44,400,0,2},
		{45,400,0,2},
		{46,150,0,3},
		{47,150,0,3},
		{48,50,0,4},
		{49,50,0,4},
		
		{50,1000,0,0},
		{51,1000,0,0},
		{52,750,0,1},
		{53,750,0,1},
		{54,400,0,2},
		{55,400,0,2},
		{56,150,0,3},
		{57,150,0,3},
		{58,50,0,4},
		{59,50,0,4},
		
		{60,1000,0,0},
		{61,1000,0,0},
		{62,750,0,1},
		{63,750,0,1},
		{64,400,0,2},
		{65,400,0,2},
		{66,150,0,3},
		{67,150,0,3},
		{68,50,0,4},
		{69,50,0,4},
		
		{70,1000,0,0},
		{71,1000,0,0},
		{72,750,0,1},
		{73,750,0,1},
		{74,400,0,2},
		{75,400,0,2},
		{76,150,0,3},
		{77,150,0,3},
		{78,50,0,4},
		{79,50,0,4},
		
		{80,1000,0,0},
		{81,1000,0,0},
		{82,750,0,1},
		{83,750,0,1},
		{84,400,0,2},
		{85,400,0,2},
		{86,150,0,3},
		{87,150,0,3},
		{88,50,0,4},
		{89,50,0,4}
	};
	
	/// <summary>
	/// Area the lists were last built for; -1 means never built, so the first DropItemCheck always
	/// builds them.
	/// </summary>
	static int builtAreaNum = -1;
	
	public static void BuildList ( int areaNum ) {
	
		builtAreaNum = areaNum;
		dropItemDataList0.Clear();
		dropItemDataList1.Clear();
		dropItemDataList2.Clear();
		dropItemDataList3.Clear();
		dropItemDataList4.Clear();
		for ( int i = 0; i < maxPar.GetLength(0); i ++ ) {
			maxPar[i] = 0;
		}
			
		// Rows whose column 2 is above areaNum are left out; a rarity outside 0 to 4 matches no
		// case and is dropped.
		for ( int i = 0; i < DropItemData.GetLength(0); i ++ ) {
			if ( DropItemData[i,2] <= areaNum ) {
				
				switch ( DropItemData[i,3] ) {
				case 0:
					dropItemDataList0.Add ( new DropItemDataList( DropItemData[i,0], DropItemData[i,1] ) );
					maxPar[DropItemData[i,3]] += DropItemData[i,1];
					break;
				case 1:
					dropItemDataList1.Add ( new DropItemDataList( DropItemData[i,0], DropItemData[i,1] ) );
					maxPar[DropItemData[i,3]] += DropItemData[i,1];
					break;
				case 2:
					dropItemDataList2.Add ( new DropItemDataList( DropItemData[i,0], DropItemData[i,1] ) );
					maxPar[DropItemData[i,3]] += DropItemData[i,1];
					break;
				case 3:
					dropItemDataList3.Add ( new DropItemDataList( DropItemData[i,0], DropItemData[i,1] ) );
					maxPar[DropItemData[i,3]] += DropItemData[i,1];
					break;
				case 4:
					dropItemDataList4.Add ( new DropItemDataList( DropItemData[i,0], DropItemData[i,1] ) );
					maxPar[DropItemData[i,3]] += DropItemData[i,1];
					break;
				}
			}
		}
	}

	public static int DropItemCheck ( int areaNum, int rearty ) {
		
		if ( builtAreaNum != areaNum ) {
			BuildList(areaNum);
		}
		
		int addPar = 0;
		
		int dropItemID = -1;
		
		int dropRoll = 0;
		List <DropItemDataList> dropList;
		
		// Any rarity other than 1 to 4, including negatives, uses list 0.
		switch ( rearty ) {
	default:
		dropList = dropItemDataList0;
		dropRoll = UnityEngine.Random.Range ( 0, maxPar[0] );
		break;
	case 1:
		dropList = dropItemDataList1;
		dropRoll = UnityEngine.Random.Range ( 0, maxPar[1] );
		break;
	case 2:
		dropList = dropItemDataList2;
		dropRoll = UnityEngine.Random.Range ( 0, maxPar[2] );
		break;
	case 3:
		dropList = dropItemDataList3;
		dropRoll = UnityEngine.Random.Range ( 0, maxPar[3] );
		break;
	case 4:
		dropList = dropItemDataList4;
		dropRoll = UnityEngine.Random.Range ( 0, maxPar[4] );
		break;
		}
		// Walks the running weight until it exceeds the roll. With two items of 1000 the total is
		// 2000, and a roll of 1500 passes 1000, then 2000 > 1500 picks the second item.
		for ( int i = 0; i < dropList.Count; i ++ ) {
			addPar += dropList[i].Par;
			// Returns -1 if the chosen list is empty, because the total is then 0 and nothing
			// passes dropRoll.
			if ( addPar > dropRoll ) {
				dropItemID = dropList[i].ID;
				break;
			}
		}

		
		return dropItemID;
	
	}
	
	public static int GetGold (  ) {
		return 1;
	}

	public static int GetItemRearty (  ) {
		// Roll 0 to 99: under 70 gives rarity 0 (70%), under 85 rarity 1 (15%), under 93 rarity 2
		// (8%), under 98 rarity 3 (5%), and anything else rarity 4 (2%).
		int shotRearty = UnityEngine.Random.Range(0,100);

		int dropRearty = 0;
		
		if ( shotRearty < 70 ) {
			dropRearty = 0;
		} else if ( shotRearty < 85 ) {
			dropRearty = 1;
		} else if ( shotRearty < 93 ) {
			dropRearty = 2;
		} else if ( shotRearty < 98 ) {
			dropRearty = 3;
		} else {
			dropRearty = 4;
		}
		
		return dropRearty;
	}

}
