// Title rank 0-3 of a party member (SkillPlate.classRank).
public enum RANK_TYPE {
	C,
	R,
	SR,
	UR,
}
