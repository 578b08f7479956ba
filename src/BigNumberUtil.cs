using UnityEngine;



public static class BigNumberUtil  {

	/// <summary>
	/// 大きな数字をわかやすい形に変換する
	/// </summary>
	public static string ToBigNumber(string bi)
	{
		
		return ToBigNumber(bi , 0);
		
	}
	
	
	
	
	/// <summary>
	/// 大きな数字をわかやすい形に変換する(内部呼び出し専用)
	/// </summary>
	static string ToBigNumber(string bi , int unitIndex)
	{
		// Keeps three digits of each group and counts the groups dropped. "1234567" becomes "1234"
		// (unitIndex 1), then "1.234" (unitIndex 2), giving "1.234M"; dropped digits are cut, not rounded.
		int totalNum = bi.Length;
		
		if(totalNum >= 6){
			bi = bi.Substring( 0 , totalNum - 3);
			unitIndex++;
			return ToBigNumber(bi , unitIndex);
		}
		
		
		if(totalNum >= 4)
		{
			bi = bi.Substring( 0 , totalNum - 3) + "." + bi.Substring(totalNum - 3 , 3);
			unitIndex++;
		}
		
		return AddUnit(bi , unitIndex);
		
		
		
	}
	
	
	
	/// <summary>
	/// 数字の末尾に単位を加える
	/// </summary>
	static string AddUnit( string bi , int unitIndex)
	{
		
		return bi + GetUnit(unitIndex);
		
	}
	
	
	/// <summary>
	/// 数字に合った単位を追加する。
	/// </summary>
	static string GetUnit(int unitIndex)
	{
		string unit = string.Empty;
		switch(unitIndex){
			
		case 0:
			break;
			
		case 1:
			unit = "K";
			break;
			
		case 2:
			unit = "M";
			break;
			
		case 3:
			unit = "B";
			break;
			
		case 4:
			unit = "T";
			break;

			
			
		}
		
		
		
		string addMoji = string.Empty;
		// Past T the unit is a repeated letter starting at A: unitIndex 5 gives "AA", unitIndex 31 gives
		// "AAA", unitIndex 57 gives "AAAA".
		if(unitIndex > 4 ){
			addMoji = System.Convert.ToChar((unitIndex - 5) % 26 + 65).ToString();
		}
		
		if(unitIndex > 4*14){
			unit = addMoji + addMoji + addMoji + addMoji;
		}else if(unitIndex > 30){
			unit = addMoji + addMoji + addMoji;
		}else if(unitIndex > 4){
			unit = addMoji + addMoji;
		}
		
		
		
		return unit;
	}
	
}
