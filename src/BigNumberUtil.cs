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
	static string ToBigNumber(string bi , int num)
	{
		// Keeps three digits of each group and counts the groups dropped. "1234567" becomes "1234"
		// (num 1), then "1.234" (num 2), giving "1.234M"; dropped digits are cut, not rounded.
		int totalNum = bi.Length;
		
		if(totalNum >= 6){
			bi = bi.Substring( 0 , totalNum - 3);
			num++;
			return ToBigNumber(bi , num);
		}
		
		
		if(totalNum >= 4)
		{
			bi = bi.Substring( 0 , totalNum - 3) + "." + bi.Substring(totalNum - 3 , 3);
			num++;
		}
		
		return AddUnit(bi , num);
		
		
		
	}
	
	
	
	/// <summary>
	/// 数字の末尾に単位を加える
	/// </summary>
	static string AddUnit( string bi , int num)
	{
		
		return bi + GetUnit(num);
		
	}
	
	
	/// <summary>
	/// 数字に合った単位を追加する。
	/// </summary>
	static string GetUnit(int num)
	{
		string unit = string.Empty;
		switch(num){
			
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
		// Past T the unit is a repeated letter starting at A: num 5 gives "AA", num 31 gives
		// "AAA", num 57 gives "EEEE".
		if(num > 4 ){
			addMoji = System.Convert.ToChar((num - 5) % 26 + 65).ToString();
		}
		
		if(num > 4*14){
			unit = addMoji + addMoji + addMoji + addMoji;
		}else if(num > 30){
			unit = addMoji + addMoji + addMoji;
		}else if(num > 4){
			unit = addMoji + addMoji;
		}
		
		
		
		return unit;
	}
	
}
