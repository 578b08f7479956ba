// UnitData.ClassAbirtyDetealData rows holding the skill prices of title rank C/R/SR/UR.
public enum UNIT_ABIRTY_RANK {
	C,
	R,
	SR,
	UR,
}
