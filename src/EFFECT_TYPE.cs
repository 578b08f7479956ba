// The stat effect types of UnitData.PrestagePowerData col 4 (AbirtyText ids): their value is base + step * level.
public enum EFFECT_TYPE {
	STATUS_OTHER_UP = 52,
	STATUS_ATTACK_UP = 1,
	STATUS_DEFENCE_UP = 2,
	STATUS_HP_UP = 0,
	STATUS_ITEM_UP = 45,
	STATUS_HEAL_UP = 14,
}
