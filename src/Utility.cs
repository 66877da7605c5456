/// <summary>
/// Looks up a table entry and extrapolates past the end by the last step. For example, {10,20,35}
/// at index 5 gives 15*3+35 = 80.
/// </summary>
internal static class Utility {
    public static int ExtendedIndexTable(int[] table, int index){
		if(index < table.Length){
		    return table[index];
		}else{
			return (table[table.Length-1]-table[table.Length-2]) * (index-table.Length+1) + table[table.Length-1];
		}
	}
}
