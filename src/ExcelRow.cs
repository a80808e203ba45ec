using System.Collections.Generic;

namespace BrataRen.MergeDragons
{
	public class ExcelRow
	{
		Dictionary<string, int> m_columns;
		string[] m_cells;

		public ExcelRow( Dictionary<string, int> columns, string[] cells )
		{
			m_columns = columns;
			m_cells = cells;
		}

		/// <summary>
		/// A column the sheet lacks, or a cell past the end of the line, reads as empty.
		/// </summary>
		public ExcelCell this[ string column ]
		{
			get
			{
				int index;
				if( m_columns.TryGetValue( column, out index ) && index < m_cells.Length )
					return new ExcelCell( m_cells[ index ] );

				return new ExcelCell( string.Empty );
			}
		}
	}
}
