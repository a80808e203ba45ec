using System.Collections.Generic;

namespace BrataRen.MergeDragons
{
	/// <summary>
	/// A Dictionary that keeps the name and source file it was made for.
	/// </summary>
	public class UberDictionary<TKey, TValue> : Dictionary<TKey, TValue>
	{
		public readonly string Name;
		public readonly string SourceFile;

		public UberDictionary( string name, string sourceFile )
		{
			Name = name;
			SourceFile = sourceFile;
		}
	}
}
