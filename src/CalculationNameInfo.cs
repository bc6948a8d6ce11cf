/*
 * Two plain data holders: CalculationOutputInfo bundles a calculation's internal and display names
 * with its value collection and fluid inputs, all settable after construction, and
 * CalculationNameInfo pairs a full name with a UI display name through public fields.
 */
using System;

namespace SELDALIX.SSP
{
	public class CalculationOutputInfo
	{
		private SSPValueCollection m_CalcValueCollection = null;
		private FluidInputCollection m_CalcFluidInputs = null;
		public FluidInputCollection FluidInputs {

			get {return m_CalcFluidInputs;}
			set {m_CalcFluidInputs = value;}

		}

		private string m_CalculationName = String.Empty;
		private string m_CalculationDisplayName = String.Empty;

		/// <summary>
		/// Arguments are stored as given, with no null checks; the display name goes through its
		/// property setter, which does the same plain assignment as the direct field writes.
		/// </summary>
		public CalculationOutputInfo(string CalculationDisplayName,
							  string CalculationName,
			SSPValueCollection CalcValueCollection,
			FluidInputCollection CalcFluidInputs)
		{
			this.CalculationDisplayName = CalculationDisplayName;
			m_CalculationName = CalculationName;
			m_CalcValueCollection = CalcValueCollection;
			m_CalcFluidInputs = CalcFluidInputs;
			}

		public string CalculationDisplayName
		{
			get {
				return m_CalculationDisplayName;
			}
			set{
				m_CalculationDisplayName = value;
			}

		}

		public string CalculationName
		{
			get {
				return m_CalculationName;

			}
			set {
				m_CalculationName = value;
			}

		}

		public SSPValueCollection CalcValueCollection
		{
			get {
				return m_CalcValueCollection;

			}
			set {
				m_CalcValueCollection = value;
			}

		}



	}

	public class CalculationNameInfo
	{
		public string FullName;
		public string DisplayNameUI;
		
		public CalculationNameInfo()
		{
		}
	}
}
