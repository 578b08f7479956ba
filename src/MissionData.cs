using UnityEngine;

// Gift mission table.
public class MissionData : MonoBehaviour {

	// Row = mission i (progress key GiftMissonProgress{i}): target of clear c at col 2c, its reward in diamonds
	// (ParkPoint) at col 2c+1, col 10 0 = progress stored as int.
	public static int[,] GiftMissionDatas = new int[,] {
		{10, 5, 100, 10, 500, 20, 2000, 30, 10000, 50, 0},	//spells
		{100, 5, 1000, 10, 10000, 20, 50000, 30, 200000, 50, 0},	//kills
		{10, 5, 50, 10, 200, 20, 500, 30, 1000, 50, 0},	//boss kills
		{5, 5, 30, 10, 100, 20, 300, 30, 1000, 50, 0},	//chests
		{50, 5, 300, 10, 1000, 20, 5000, 30, 20000, 50, 0},	//levels bought
		{1, 5, 3, 10, 6, 20, 12, 30, 18, 50, 0},	//titles
		{5, 5, 30, 10, 100, 20, 300, 30, 600, 50, 0},	//skill ups
		{3, 5, 10, 10, 30, 20, 100, 30, 300, 50, 0},	//fairy bonuses
		{10, 5, 25, 10, 50, 20, 100, 30, 200, 50, 0},	//best area
		{1, 5, 3, 10, 10, 20, 30, 30, 100, 50, 0},	//prestiges
		{3, 5, 20, 10, 100, 20, 300, 30, 1000, 50, 0},	//great magic
	};
}
