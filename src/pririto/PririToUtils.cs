using System;
using UnityEngine;

using pririto.storage;

namespace pririto {
    /// <summary>
	/// Holds various utility methods for generic functions required in anywhere within the game
	/// </summary>
    public class PririToUtils
    {
        public PririToUtils()
        {
        }
		

		/// <summary>
		/// Extends integer table based on linear increase between the last two values
		/// </summary>
		/// <returns>
		/// The integer table.
		/// </returns>
		/// <param name='table'>
		/// Table.
		/// </param>
		/// <param name='index'>
		/// Index.
		/// </param>
		public static int ExtendIntegerTable(int[] table, int index)
		{
			if (index < table.Length) {
				return table[index];
			}
			
			return (table[table.Length - 1]-table[table.Length-2])*(index-table.Length+1) + table[table.Length-1];
		}
    }
}
