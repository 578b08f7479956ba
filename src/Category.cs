// Item sale worth by rarity 0-4: ItemDataGenerate stores it as record [14], the sale price the item
// window shows and pays (the starter items store 1, a Normal item).
public enum Category {
	Normal = 1,
	Rare = 2,
	Super = 4,
	Ultra = 8,
	Legend = 16,
}
