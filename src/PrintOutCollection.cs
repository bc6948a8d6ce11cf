/*
 * Typed list of PrintOut items over CollectionBase; each method forwards to its inner list.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace SELDALIX.SSP
{
	public class PrintOutCollection : System.Collections.CollectionBase
	{
		#region Collection base method overrides
		public int Add(PrintOut value)
		{
			return List.Add(value);
		}

		public void Remove(PrintOut value)
		{
			List.Remove(value);
		}

		public void Insert(int index, PrintOut value)
		{
			List.Insert(index, value);
		}

		public bool Contains(PrintOut value)
		{
			return List.Contains(value);
		}

		public PrintOut this[int index]
		{
			// Read-only indexer; a stored item that isn't a PrintOut comes back as null.
			get { return List[index] as PrintOut; }
		}
		#endregion
	}
}
