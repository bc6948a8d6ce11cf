/*
 * Builds temperature-versus-heat profiles for a heat exchanger as lists of TPlotPoint, each made
 * from a heat fraction, a primary temperature and a secondary temperature. The condenser and
 * evaporator routines first reject over- or under-specified inputs. They then add up the
 * refrigerant's enthalpy change per unit mass from Fluid property calls and fGlide, fill in
 * whichever of heat load, mass flows and one secondary temperature is missing (Tmiss solves that
 * temperature), and sample the curve. They also change Pressure and IsGAS on the refrigerant Fluid
 * passed in. The single-phase routine packs seven inputs into an SPIndata, lets CheckInput demand
 * exactly five of them, and has DX_SetMissingValues solve the other two, with DX_TempSet iterating
 * the energy balance.
 */
using SSP.Fluids;
using System;
using System.Collections.Generic;
namespace SELDALIX.SSP.UserControls
{
	/// <summary>
	/// All members are static; nothing is kept between calls except changes made to the Fluid
	/// objects passed in.
	/// </summary>
	public class PlotFunctions 
	{
		/// <summary>
		/// Refrigerant enters at TinPrimary with quality Xin and leaves at quality Xout, possibly
		/// subcooled, while the secondary stream is heated from TinSecondary to ToutSecondary. Null
		/// means not given; heat load and mass flows also count as not given when 0. Xin, Xout,
		/// TinPrimary, Tcondensation and SubCooling are all required.
		/// </summary>
		public static List<TPlotPoint> PlotCondenserData(double? HeatLoad, double? MassFlowRef, double? MassFlowSec, double? TinSecondary, double? ToutSecondary, double? TinPrimary, double? Xin, double? Xout, double? Tcondensation, double? SubCooling, bool CounterCurrent, Fluid Fref, Fluid Fsec)
		{
			List<TPlotPoint> res = new List<TPlotPoint>();
			bool hlset =false, mrset = false, msset = false, tisset = false, tosset = false, tpset = false
				,xset=false, txset = false, tcondset = false, subset = false;
			// mrow, lhref and mrin are the desuperheating, latent and subcooling enthalpy changes
			// per unit refrigerant mass; cpref is their sum, so heat load equals refrigerant mass
			// flow times cpref.
			double mrow = 0, mrin = 0, cp1 = 0, cp2 = 0, cpref = 0, lhref = 0, tcond = 0, cpsec = 0;
			try
			{
				//Input check
				if(HeatLoad != null && HeatLoad !=0)
					hlset=true;
				if(MassFlowRef != null && MassFlowRef != 0)
					mrset = true;
				if (MassFlowSec != null && MassFlowSec != 0)
					msset = true;
				if(TinSecondary!=null)
					tisset = true;
				if(ToutSecondary!=null)
					tosset = true;
				if(TinPrimary!=null)
					tpset= true;
				if(TinPrimary!=null)
					tpset = true;
				if(Xin!=null)
					xset= true;
				if(Xout!=null)
					txset= true;
				if(Tcondensation!=null)
					tcondset= true;
				if(SubCooling != null)
					subset= true;

				// Over-specified cases: heat load and refrigerant flow fix each other through
				// cpref, and a secondary flow with both secondary temperatures fixes the load, so
				// giving more than that is rejected.
				if (hlset && mrset)
					return res;
				if( mrset && msset && tisset && tosset)
					return res;
				if(hlset && tisset && tosset && (mrset||msset))
					return res;
				// The lifted comparisons here cannot meet a null, because the set flags in the
				// same condition already require the values; quality must fall (Xout < Xin) and
				// subcooling must not be negative.
				if(!(xset && txset && tpset && subset && !(SubCooling < 0) && tcondset && !(Xout >= Xin)))
					return res;
				// After this check and the next one, a missing secondary flow always comes with
				// both secondary temperatures, which the MassFlowSec calculation below relies on.
				if(!msset && !tisset && !tosset)
					return res;
				if((!msset && tisset && !tosset) || (!msset && !tisset && tosset))
					return res;

				// Qualities are clamped into 0..1 so the glide and latent terms stay in range.
				if (Xin > 1)
					Xin = 1;
				if (Xout<0)
					Xout = 0;
				
				#region initial setup

				mrin = 0;
				cpref = 0;
				cp1 = 0;
				cp2 = 0;

				// Tcondensation is treated as the dew temperature: its dew pressure gives the
				// bubble temperature, and delt is the glide between them, set to 0 when it is 0.1
				// or less so the two-phase line is flat.
				double psat = Fref.DewPressure((double)Tcondensation);
				double tbub = Fref.BubTemperature(psat);
				tcond = 0;
				double delt = ((double)Tcondensation - tbub) > 0.1 ? (double)Tcondensation - tbub : 0;
				cpsec = 0;
				// x is 1
				#region condensation
				if ((double)Xin > .99)
				{
					// Desuperheating only when the refrigerant enters at quality above 0.99: gas
					// cp at the saturation pressure is averaged over 11 equally spaced
					// temperatures, e.g. 40 up to 70 in steps of 3 for Tcondensation 40 and
					// TinPrimary 70. Pressure and IsGAS must be set before SpecificHeat. In the
					// else branch the given TinPrimary is replaced by the glide temperature at
					// Xin.
					double DeltaTp = ((double)TinPrimary - (double)Tcondensation) / 10;
					Fref.Pressure = psat;
					Fref.IsGAS = true;
					for (int i = 0; i <= 10; i++)
						cp1 += Fref.SpecificHeat((double)Tcondensation + i * DeltaTp);
					cp1 /= 11;
					mrow = cp1 * ((double)TinPrimary - (double)Tcondensation);
				} else TinPrimary = (double)Tcondensation - delt * (1 - fGlide((double)Xin));
				#endregion

				#region subcooling
				// x is 0
				if ((double)Xout<.01)
				{
					// Subcooled outlet when Xout is below 0.01: the outlet sits SubCooling below
					// the bubble temperature, with liquid cp taken at the midpoint. Otherwise
					// tcond is the glide temperature at Xout and mrin stays 0, so no subcooling
					// end point is plotted.
					tcond = tbub - (double)SubCooling;
					Fref.IsGAS = false;
					cp2 = Fref.SpecificHeat((tbub + tcond) / 2);
					mrin = cp2 * (double)SubCooling;
				} else tcond = (double)Tcondensation - delt * (1 - fGlide((double)Xout));
				#endregion

				// The latent part scales with the quality change; Xin 1 and Xout 0.2 use 0.8 of
				// the latent heat at Tcondensation.
				lhref = ((double)Xin - (double)Xout) * Fref.LatHeat((double)Tcondensation);
				
				// mrow turns negative, for instance, when TinPrimary is below Tcondensation and
				// the averaged cp is positive.
				if(mrow<0||lhref<0||mrin<0)
					return res;
					
				cpref = mrow + lhref + mrin;
				#endregion
				

				#region	calculating heat load and flow rate
				// The heat load comes from the secondary stream when it is fully given, else from
				// refrigerant flow times cpref. With neither, HeatLoad is still null when it is
				// cast below, which throws and ends in the empty list from the catch.
				if (!hlset && tisset && tosset && msset)
				{
					cpsec = Fsec.SpecificHeat(((double)TinSecondary + (double)ToutSecondary) / 2);
					HeatLoad = (double)MassFlowSec * cpsec * ((double)ToutSecondary - (double)TinSecondary);
				}
				else if (!hlset)
				{
					if (mrset)
						HeatLoad = ((double)MassFlowRef * cpref);
				}

				// Example: heat load 50 over cpref 200 gives a refrigerant flow of 0.25.
				if(!mrset)
					MassFlowRef=((double)HeatLoad / cpref);
				if(!msset)
				{
					// Both secondary temperatures are guaranteed here by the earlier checks;
					// secondary cp is taken at their mean.
					cpsec = Fsec.SpecificHeat(((double)TinSecondary + (double)ToutSecondary) / 2);
					MassFlowSec = (double)HeatLoad / (cpsec * ((double)ToutSecondary - (double)TinSecondary));
				}
				#endregion

				//Members are checked to appropriate values.
				if (HeatLoad <=0 || MassFlowRef <= 0 || MassFlowSec <= 0)
					return res;
				
				#region finding temperatures
				// Reached only with a known secondary flow. Tmiss uses sign -1 to solve the inlet,
				// because a heated stream's inlet lies below its outlet, and +1 to solve the
				// outlet.
				if (!tisset)
					TinSecondary = Tmiss((double)HeatLoad, (double)ToutSecondary, -1, (double)MassFlowSec, Fsec);
				else if(!tosset)
					ToutSecondary = Tmiss((double)HeatLoad, (double)TinSecondary, +1, (double)MassFlowSec, Fsec);
				Double tout = 0, tin = 0, tmin = 0, tvap = 0;
				tin = (double)TinSecondary;
				tout = (double)ToutSecondary;
				// A condenser must warm the secondary stream, so an inlet at or above the outlet
				// rejects the case.
				if(tin >=tout)
					return res;
				#endregion
				
				#region	data filling
				double cpfill = 0;
				// Desuperheating start point at heat fraction 0: the refrigerant at TinPrimary
				// faces the secondary outlet in counter-current flow and the secondary inlet in
				// co-current flow. cpfill then holds the heat already removed, so the two-phase
				// points start at that fraction.
				if (mrow != 0)
				{
					#region initial	point
					TPlotPoint tpp0;
					tmin = (double)TinPrimary;
					if (CounterCurrent)
						tvap = (double)ToutSecondary;
					else tvap = (double)TinSecondary;

					tpp0 = new TPlotPoint(0, tmin, tvap);
					res.Add(tpp0);
					cpfill = (double)MassFlowRef * mrow;
					#endregion
				}

				//start vapor phase
				if (!CounterCurrent)
					tin = (double)TinSecondary;
				else tout = (double)ToutSecondary;

				#region	data collection
				double xvap = (double)Xin;
				double Dx = ((double)Xin - (double)Xout) / 10;				// step in mass fraction
				// qx is the two-phase heat. Example: HeatLoad 100 with 10 desuperheating and 5
				// subcooling gives qx 85 and Dq 8.5, and the loop yields fractions 0.10, 0.185,
				// ... up to 0.95.
				double qx = (double)HeatLoad - (double)MassFlowRef * mrow - (double)MassFlowRef * mrin;
				double Dq = qx / 10;										// step in heat
				double DT = (double)ToutSecondary - (double)TinSecondary;

				//filling phase
				for (int i = 0; i <= 10; i++)
				{
					// q and xvap are read before they advance, so the eleven points cover Xin down
					// to Xout inclusive. Secondary temperature is linear in q: it falls from the
					// outlet in counter-current flow and rises from the inlet in co-current flow.
					double q = cpfill / (double)HeatLoad;
					tmin = ((double)Tcondensation - delt * (1 - fGlide(xvap)));
					if (CounterCurrent)
						tvap = ((double)ToutSecondary - (q * DT));
					else
						tvap = ((double)TinSecondary + (q * DT));
					xvap -= Dx;
					cpfill += Dq;
					TPlotPoint tpp = new TPlotPoint(q, tmin, tvap);
					res.Add(tpp);
				}
				#endregion

				// Subcooling end point at fraction 1. Here tmin carries the x value and tvap the
				// subcooled outlet temperature tcond, while tout is the secondary temperature at
				// the refrigerant outlet end.
				if (mrin != 0)
				{
					#region final point
					TPlotPoint tpp1;
					tmin = 1;
					tvap = tcond;
					if (!CounterCurrent)
						tout = (double)ToutSecondary;
					else tout = (double)TinSecondary;

					tpp1 = new TPlotPoint(tmin, tvap, tout);
					res.Add(tpp1);
					cpfill += ((double)MassFlowRef * mrin);
					#endregion
				}
				// Points are ordered by TPlotPoint's own comparison before they are returned.
				res.Sort();
				#endregion
			}
			catch (Exception)
			{
				// Any exception, from a Fluid call or a cast of a still-null input, becomes an
				// empty list, the same result as rejected input.
				return new List<TPlotPoint>();
			}
			return res;
		}

		/// <summary>
		/// Counterpart of PlotCondenserData for boiling: quality rises from Xin to Xout at Tvap,
		/// and an Xout of 1 adds a superheat section while the secondary stream is cooled. There is
		/// no subcooling part, so mrin stays 0 and the curve starts at heat fraction 0 without a
		/// separate start point.
		/// </summary>
		public static List<TPlotPoint> PlotEvaporatorData(double? HeatLoad, double? MassFlowRef, double? MassFlowSec, double? TinSecondary, double? ToutSecondary, double? Xin, double? Xout, double? Tvap, double? SuperHeat, bool CounterCurrent, Fluid Fref, Fluid Fsec)
		{
			List<TPlotPoint> res = new List<TPlotPoint>();

			bool hlset = false, mrset = false, msset = false, tisset = false, tosset = false, xset = false
				, txset = false, tvapset = false, shtset = false;
			double mrow = 0, mrin = 0, cp1 = 0, cpref = 0, lhref = 0, tvapo = 0, cpsec = 0;

			try
			{
				//NULL and consistency check
				if(HeatLoad != null && HeatLoad !=0)
					hlset=true;
				if(MassFlowRef != null && MassFlowRef !=0)
					mrset = true;
				if(MassFlowSec != null && MassFlowSec != 0)
					msset = true;
				if(TinSecondary!=null)
					tisset = true;
				if(ToutSecondary!=null)
					tosset = true;
				if(Xin!=null)
					xset= true;
				if(Xout!=null)
					txset= true;
				if(Tvap!=null)
					tvapset= true;
				if(SuperHeat != null)
					shtset= true;

				if (hlset && mrset)
					return res;
				if( mrset && msset && tisset && tosset)
					return res;
				if(hlset && tisset && tosset && (mrset||msset))
					return res;
				// Quality must rise (Xout > Xin) and superheat must not be negative; the set flags
				// exclude null before the comparisons.
				if(!(xset && txset && shtset && !(SuperHeat < 0) && tvapset && !(Xout <= Xin)))
					return res;
				if(!msset && !tisset && !tosset)
					return res;
				if((!msset && tisset && !tosset) || (!msset && !tisset && tosset))
					return res;

				if (Xin < 0)
					Xin = 0;
				if (Xout > 1)
					Xout = 1;

				#region initial setup

				mrin = 0;

				// Tvap is taken as the dew temperature; delt is the glide to the bubble
				// temperature at the same pressure, set to 0 when it is 0.1 or less.
				double psat = Fref.DewPressure((double)Tvap);
				double tbub = Fref.BubTemperature(psat);
				cpsec = 0;
				double delt = ((double)Tvap - tbub) > 0.1 ? (double)Tvap - tbub : 0;
				tvapo = 0;

				// Xout was clamped to at most 1, so this branch means full evaporation. Gas cp is
				// averaged over 11 temperatures from Tvap to Tvap + SuperHeat. With SuperHeat 0,
				// mrow is 0 and no end point is added.
				if ((double)Xout >= 1)
				{
					tvapo = (double)Tvap + (double)SuperHeat;
					double Dtvap = ((double)tvapo - (double)Tvap) / 10;
					Fref.Pressure = psat;
					Fref.IsGAS = true;
					for (int i = 0; i <= 10; i++)
						cp1 += Fref.SpecificHeat((double)Tvap + i * Dtvap);
					cp1 /= 11;
					mrow = cp1 * ((double)tvapo - (double)Tvap);
				}
				else
					tvapo = (double)Tvap - delt * (1 - fGlide((double)Xout));
				lhref = ((double)Xout - (double)Xin) * Fref.LatHeat((double)Tvap);


				if(mrow<0||lhref<0||mrin<0)
					return res;
				
				cpref = mrow + lhref + mrin;
				#endregion
				
				#region	calculating heat load and flow rate
				
				if (!hlset && tisset && tosset && msset)
				{
					cpsec = Fsec.SpecificHeat(((double)TinSecondary + (double)ToutSecondary) / 2);
					// The secondary is cooled, so the temperature difference is inlet minus
					// outlet, the reverse of the condenser.
					HeatLoad = (double)MassFlowSec * cpsec * ((double)TinSecondary - (double)ToutSecondary);
				}
				else if (!hlset)
				{
					if (mrset)
						HeatLoad = ((double)MassFlowRef * cpref);
				}

				if(!mrset)
					MassFlowRef=((double)HeatLoad / cpref);
				if(!msset)
				{
					cpsec = Fsec.SpecificHeat(((double)TinSecondary + (double)ToutSecondary) / 2);
					MassFlowSec = (double)HeatLoad / (cpsec * ((double)TinSecondary - (double)ToutSecondary));
				}
				#endregion
				
				//Members are checked to appropriate values.
				if(HeatLoad <=0 || MassFlowRef <= 0 || MassFlowSec <= 0)
					return res;
				
				#region finding temperatures
				// Signs are reversed from the condenser: the missing inlet lies above the known
				// outlet (+1), and the missing outlet lies below the known inlet (-1).
				if (!tisset)
					TinSecondary = Tmiss((double)HeatLoad, (double)ToutSecondary, +1, (double)MassFlowSec, Fsec);
				else if(!tosset)
					ToutSecondary = Tmiss((double)HeatLoad, (double)TinSecondary, -1, (double)MassFlowSec, Fsec);

				Double tout = 0, tin = 0;
				tin = (double)TinSecondary;
				tout = (double)ToutSecondary;
				// A cooled secondary stream must leave colder than it enters.
				if(tin <=tout)
					return res;
				#endregion
				
				#region	data filling
				double cpfill = 0;
				//start vapor phase
				if (!CounterCurrent)
					tin = (double)TinSecondary;
				else tout = (double)ToutSecondary;

				#region	data collection
				double xmix = (double)Xin;
				double Dx = ((double)Xout - (double)Xin) / 10;				// step in mass fraction
				// With mrin 0, qx is the total heat minus the superheat heat, so the eleven
				// two-phase points run from fraction 0 to qx/HeatLoad.
				double qx = (double)HeatLoad - (double)MassFlowRef * mrow - (double)MassFlowRef * mrin;
				double Dq = qx / 10;										// step in heat
				double DT = (double)TinSecondary - (double)ToutSecondary;
				//filling mix point
				for (int i = 0; i <= 10; i++)
				{
					Double heat = cpfill / (double)HeatLoad;
					Double tmix = ((double)Tvap - delt * (1 - fGlide(xmix)));
					// Counter-current: at the refrigerant inlet the secondary is at its outlet and
					// warms along the curve. Co-current: the secondary starts at its inlet and
					// cools.
					Double tref = (CounterCurrent ? ((double)ToutSecondary + heat * DT) : ((double)TinSecondary - heat * DT));
					xmix += Dx;
					cpfill += Dq;
					TPlotPoint tpp = new TPlotPoint(heat, tmix, tref);
					res.Add(tpp);
				}

				// Superheat end point at fraction 1, with the superheated outlet temperature and
				// the secondary temperature at that end.
				if (mrow != 0)
				{
					#region final point
					TPlotPoint tpp1;
					double heat = 1;
					double tmix = tvapo;
					double tref = (CounterCurrent ? (double)TinSecondary : (double)ToutSecondary);
					tpp1 = new TPlotPoint(heat, tmix, tref);
					res.Add(tpp1);
					cpfill = ((double)MassFlowRef * mrow);
					#endregion
				}
				res.Sort();
				#endregion

				#endregion
			}
			catch (Exception)
			{
				return new List<TPlotPoint>();
			}
			return res;
		}
		
		/// <summary>
		/// Gives the weight used as dew temperature minus delt times (1 - fGlide(X)). It returns X
		/// multiplied by 1 plus a small sine term picked by the range of X. X 0 gives 0, so at zero
		/// quality the temperature equals the bubble temperature.
		/// </summary>
		private static double fGlide( double X)
		{
			double z = 0;
			if ( X<0.14)
				z = (1 - 0.0254*Math.Sin (180*X/0.14))*X;
			else if (X<0.25)
				z = (1 + 0.0416*Math.Sin(180*X-25.2*(0.25-X)/0.11))*X;
			else
				z = (1 + 0.0416 * Math.Sin(180 * X))*X;
			return z;
		}
		/// <summary>
		/// Solves the secondary temperature Ti on the other side of T for heat Fi. DT = S*Fi/Msec
		/// is the required cp times temperature change. Ti is first estimated with cp at T, then
		/// refined with cp averaged over 11 points between T and the latest Ti, until two estimates
		/// differ by at most 0.01. Example: Fi 1000, Msec 10, S +1 and constant cp 4 give Ti = T +
		/// 25.
		/// </summary>
		private static double Tmiss(double Fi, double T, int S, double Msec, Fluid Fsec)
		{
			Double cpsec = 0;
			Double DT = S * Fi / Msec;
			Double Ti = T + DT / Fsec.SpecificHeat(T);
			Double oTi;
			do
			{
				oTi = Ti;
				Double DTi = (T - Ti) / 10;
				cpsec = 0;
				for (int i = 1; i <= 11; i++)
				{
					Double Ta = T - (i - 1) * DTi;
					cpsec += Fsec.SpecificHeat(Ta);
				}
				// 11*DT/cpsec is DT divided by the mean of the eleven cp samples.
				Ti = T + 11 * DT / cpsec;
			} while (Math.Abs(Ti - oTi) > .01);
			return Ti;
		}

		/// <summary>
		/// Straight two-point profile without phase change; index 0 is the primary and 1 the
		/// secondary in every array. Flows and heat load count as given only when positive, so a
		/// NaN load counts as not given; temperatures count as given whenever they are not null.
		/// </summary>
		public static List<TPlotPoint> PlotSinglePhaseData (Double? HeatLoad, Double? MassFlowPr, Double? MassFlowSec, Double? TinPrimary,
			Double? ToutPrimary, Double? TinSecondary, Double? ToutSecondary,bool countercurrent, Fluid Fprimary, Fluid Fsecondary )
		{
			List <TPlotPoint> Results = new List<TPlotPoint>();
			bool hlset=false, massflset=false, massflcold=false;
			try
			{
				massflset=MassFlowPr==null || MassFlowPr.Value <=0 ? false : true;
				massflcold=MassFlowSec==null || MassFlowSec.Value<=0 ? false : true;
				hlset = HeatLoad==null || !(HeatLoad.Value>0)? false: true;
				
				double heatload = hlset ? HeatLoad.Value : 0;
				double massflprim = massflset ? MassFlowPr.Value : 0;
				double massflsec = massflcold ? MassFlowSec.Value : 0;
				//vectors
				// 0 = primary; 1=secondary; note that the use of double is only for plotting convenience
				double [] massfluxes = {massflprim,massflsec};
				// vector to define set masflux values, and state of the inut value
				bool [] massfluxset = { massflset, massflcold};

				bool[] flowinlettempset =  { TinPrimary != null, TinSecondary != null};
				bool[] flowoutlettempset = { ToutPrimary != null, ToutSecondary != null };
				//Fluids
				Fluid[] Fluids = {Fprimary,Fsecondary};
				// setting the array of points
				double[] iT = new double[2];
				double[] oT = new double[2];
				// Missing temperatures start at 0 and are overwritten only if a block in
				// DX_SetMissingValues matches this combination of given values.
				iT[0] = flowinlettempset[0] ? TinPrimary.Value : 0;
				iT[1] = flowinlettempset[1] ? TinSecondary.Value : 0;
				oT[0] = flowoutlettempset[0] ? ToutPrimary.Value : 0;
				oT[1] = flowoutlettempset[1] ? ToutSecondary.Value : 0;
				//=======================================
				// Intializing SPindata object
				PlotFunctions.SPIndata TP1 = new PlotFunctions.SPIndata(heatload , iT, oT, massfluxes, hlset, 
				flowinlettempset, flowoutlettempset, massfluxset);

				//=====================================
				bool NotOk = CheckInput(TP1);
				// CheckInput returns true to reject.
				if(NotOk == true)
				{
					return Results;
				}

				// Solves in place: the arrays inside TP1 are iT, oT and massfluxes themselves, so
				// those arrays change too.
				DX_SetMissingValues(TP1, Fluids);
				
				double x = 0;
				double y = TP1.InletTemp[0];
				// Counter-current: the primary inlet faces the secondary outlet. Co-current: both
				// inlets sit at fraction 0.
				double w = countercurrent?  TP1.OutletTemp[1] : TP1.InletTemp[1];
				//first point
				TPlotPoint FirstPoint = new TPlotPoint(x, y, w);
				Results.Add(FirstPoint);
				//Second point
				x = 1;
				y = TP1.OutletTemp[0];
				w = countercurrent ? TP1.InletTemp[1] : TP1.OutletTemp[1];
				TPlotPoint SecondPoint = new TPlotPoint(x,y,w);
				Results.Add(SecondPoint);
			}
			catch(Exception)
			{
				return new List<TPlotPoint>();
			}
			return Results;
		}

		/// <summary>
		/// Holds the single-phase values and their given-flags. The constructor keeps the caller's
		/// array references, not copies, so writes through InletTemp[...] and the other arrays
		/// reach the original arrays.
		/// </summary>
		internal class SPIndata
		{
			double _heatload ;
			double[] _inlettemp = new double[2];
			double[] _outlettemp =new double[2];
			double[] _massflux = new double[2];
			bool _heatloadset;
			bool[] _inlettempset = new bool[2];
			bool[] _outlettempset = new bool[2];
			bool[] _massfluxset = new bool[2];
			internal SPIndata(double heatload, double[] inlettemp, double[] outlettemp, double[] massflux,
				bool heatloadset, bool[] inlettempset, bool[] outlettempset, bool[] massfluxset)
			{
				this._heatload = heatload;
				this._inlettemp = inlettemp; this._outlettemp = outlettemp; this._massflux = massflux;
				this._heatloadset = heatloadset; this._inlettempset = inlettempset; this._outlettempset = outlettempset;
				this._massfluxset = massfluxset;

			}
			public double HeatLoad
			{
				get { return this._heatload; }
				set { this._heatload = value; }
			}
			public double[] InletTemp
			{
				get { return this._inlettemp; }
				set { this._inlettemp = value; }
			}
			public double[] OutletTemp
			{
				get { return this._outlettemp; }
				set { this._outlettemp = value; }
			}
			public double[] MassFlux
			{
				get { return this._massflux; }
				set { this._massflux = value; }
			}
			public bool HeatLoadSet
			{
				get { return this._heatloadset; }
				set { this._heatloadset = value; }
			}
			public bool[] InletTempSet
			{
				get { return this._inlettempset; }
				set { this._inlettempset = value; }
			}
			public bool[] OutletTempSet
			{
				get { return this._outlettempset; }
				set { this._outlettempset = value; }
			}
			public bool[] MassFluxSet
			{
				get { return this._massfluxset; }
				set { this._massfluxset = value; }
			}
		}

		/// <summary>
		/// Solves t1 on side Side from ma1*cp1*(t1 - t2) = ma2*cp*(t4 - t3). cp is the other
		/// fluid's cp at the mean of t3 and t4; cp1 is re-evaluated at the mean of t1 and t2 on
		/// each pass, starting from t1 = t2. The loop stops when t+273 changes by a relative
		/// 0.0001. Example: equal constant cp, ma1 2, ma2 1 and t4 - t3 = 10 give t1 = t2 + 5.
		/// </summary>
		private static void DX_TempSet(int Side, ref double t1, double t2, double t3, double t4, double ma1, double ma2, Fluid[] FluidObject)
		{
			double a = 0, cp=0, tm = 0, cp1 = 0, tm1;

			tm = (t3 + t4) / 2;
			cp = FluidObject[1 - Side].SpecificHeat(tm);
			t1 = t2;
			do
			{
				tm1 = t1;
				a = (t1 + t2) / 2;
				cp1 = FluidObject[Side].SpecificHeat(a);
				t1 = t2 + (ma2 / ma1) * (cp / cp1) * (t4 - t3);
			} while (Math.Abs ( (tm1+273)/(t1+273)-1 )>.0001);
		}

		/// <summary>
		/// Runs a fixed sequence of blocks and writes solved values into TPout; the i loops let
		/// either side be the known one. Each block's condition fixes all seven flags, and the
		/// flags are never updated. So for input that passed CheckInput, at most one block body
		/// runs.
		/// </summary>
		private static void DX_SetMissingValues(PlotFunctions.SPIndata TPout, Fluid[] FluidObject)
		{
			double DQ = 0, cp=0;
			double[] temp = new double[2];
			double[] cps = new double[2];
			for (int i = 0; i < 2; i++)
			{
				//		//======== Calculating Heat load:
				if (!TPout.HeatLoadSet && TPout.InletTempSet[i]
					&& TPout.InletTempSet[1 - i] && TPout.OutletTempSet[i] &&
						TPout.OutletTempSet[1 - i] && TPout.MassFluxSet[i]
					&& !TPout.MassFluxSet[1 - i])	// primary mass flow is given
				{
					// The load comes from the side whose flow is known, then the other flow
					// follows from that load. Math.Abs makes the result independent of which side
					// is hot.
					temp[i] = ((double)TPout.OutletTemp[i] + (double)TPout.InletTemp[i]) / 2;
					temp[1 - i] = ((double)TPout.OutletTemp[1 - i] + (double)TPout.InletTemp[1 - i]) / 2;
					cps[i] = FluidObject[i].SpecificHeat(temp[i]);
					cps[1 - i] = FluidObject[1 - i].SpecificHeat(temp[1 - i]);
					TPout.HeatLoad = (double)TPout.MassFlux[i] * cps[i] * Math.Abs(TPout.OutletTemp[i] - TPout.InletTemp[i]);
					TPout.MassFlux[1 - i] = (double)TPout.HeatLoad / cps[1 - i] / Math.Abs(TPout.OutletTemp[1 - i] - TPout.InletTemp[1 - i]);
				}
			}
			for (int i = 0; i < 2; i++)
			{
				//======== Calculating masss flow rate if it is not given:
				if (!TPout.HeatLoadSet && TPout.InletTempSet[i]
					&& TPout.InletTempSet[1 - i] && TPout.OutletTempSet[i] && TPout.OutletTempSet[1 - i] &&
					TPout.MassFluxSet[i] && TPout.MassFluxSet[1 - i])	// both mass flow are given
				{
					//calculate secondary output temparature
					DX_TempSet(i, ref  TPout.InletTemp[i], (double)TPout.OutletTemp[i],
						 TPout.InletTemp[1 - i], (double)TPout.OutletTemp[1 - i], TPout.MassFlux[i], TPout.MassFlux[1-i], FluidObject);

					temp[i] = ((double)TPout.OutletTemp[i] + (double)TPout.InletTemp[i]) / 2;
					temp[1 - i] = ((double)TPout.OutletTemp[1 - i] + (double)TPout.InletTemp[1 - i]) / 2;
					cps[i] = FluidObject[i].SpecificHeat(temp[i]);
					cps[1 - i] = FluidObject[1 - i].SpecificHeat(temp[1 - i]);
					TPout.HeatLoad = TPout.MassFlux[i] * cps[i] * Math.Abs(TPout.OutletTemp[i] - TPout.InletTemp[i]);
				}
			}

			for (int i = 0; i < 2; i++)
			{
				//============================ finding one temperature if four others values are given
				if (!TPout.HeatLoadSet && TPout.InletTempSet[i] && TPout.InletTempSet[1 - i]
					&& !TPout.OutletTempSet[i] && TPout.OutletTempSet[1 - i] &&
					TPout.MassFluxSet[i] && TPout.MassFluxSet[1 - i])	// both mass flow are given hence we can calculate temparature
				{
					//calculate secondary output temparature
					DX_TempSet(i, ref  TPout.OutletTemp[i], (double)TPout.InletTemp[i],
						 TPout.OutletTemp[1 - i], (double)TPout.InletTemp[1 - i], TPout.MassFlux[i], TPout.MassFlux[1 - i], FluidObject);

					
					//========== now also calculate the heat load
					temp[i] = ((double)TPout.OutletTemp[i] + (double)TPout.InletTemp[i]) / 2;
					temp[1 - i] = ((double)TPout.OutletTemp[1 - i] + (double)TPout.InletTemp[1 - i]) / 2;
					cps[i] = FluidObject[i].SpecificHeat(temp[i]);
					cps[1 - i] = FluidObject[1 - i].SpecificHeat(temp[1 - i]);
					TPout.HeatLoad = TPout.MassFlux[i] * cps[i] * Math.Abs(TPout.OutletTemp[i] - TPout.InletTemp[i]);
					// This assignment replaces the one above, so the stored load comes from side
					// 1-i.
					TPout.HeatLoad = TPout.MassFlux[1 - i] * cps[1 - i] * Math.Abs(TPout.OutletTemp[1 - i] - TPout.InletTemp[1 - i]);
				}
			}

			for (int i = 0; i < 2; i++)
			{
				if (!TPout.HeatLoadSet && TPout.InletTempSet[i] && !TPout.InletTempSet[1 - i]
					 && TPout.OutletTempSet[i] && TPout.OutletTempSet[1 - i] &&
					TPout.MassFluxSet[i] && TPout.MassFluxSet[1 - i])	// both mass flow are given we can calculate heat load
				{
					//calculate secondary output temparature
					temp[i] = ((double)TPout.OutletTemp[i] + (double)TPout.InletTemp[i]) / 2;
					cps[i] = FluidObject[i].SpecificHeat(temp[i]);
					// The load comes from the fully known side i, then the missing inlet of side
					// 1-i comes from the balance against side i.
					TPout.HeatLoad = TPout.MassFlux[i] * cps[i] * Math.Abs(TPout.OutletTemp[i] - TPout.InletTemp[i]);
					DX_TempSet(1 - i, ref  TPout.InletTemp[1 - i], (double)TPout.OutletTemp[1 - i],
						 TPout.InletTemp[i], (double)TPout.OutletTemp[i], TPout.MassFlux[1 - i], TPout.MassFlux[i], FluidObject);

					
					//========== now also calculate the heat load
					temp[1 - i] = ((double)TPout.OutletTemp[1 - i] + (double)TPout.InletTemp[1 - i]) / 2;
					cps[1 - i] = FluidObject[1 - i].SpecificHeat(temp[1 - i]);
				}
			}

			//==========================find inlet temperature if heatloat is given and opposite is calculated& massfluxes
			for (int i = 0; i < 2; i++)
			{
				if (TPout.HeatLoadSet && TPout.InletTempSet[i] && TPout.InletTempSet[1 - i] && TPout.OutletTempSet[i]
					&& !TPout.OutletTempSet[1 - i] && !TPout.MassFluxSet[i] && TPout.MassFluxSet[1 - i])	// i-th mass flow is given we can calculate temperature
				{
					temp[i] = ((double)TPout.OutletTemp[i] + (double)TPout.InletTemp[i]) / 2;
					cps[i] = FluidObject[i].SpecificHeat(temp[i]);
					// Side i has both temperatures but no flow, so its flow follows from the given
					// load. The missing outlet of side 1-i then comes from the balance using that
					// flow.
					TPout.MassFlux[i] = (double)TPout.HeatLoad / cps[i] / Math.Abs((double)TPout.OutletTemp[i] - TPout.InletTemp[i]);
					DX_TempSet(1 - i, ref  TPout.OutletTemp[1 - i], (double)TPout.InletTemp[1 - i],
						 TPout.OutletTemp[i], (double)TPout.InletTemp[i], TPout.MassFlux[1 - i], TPout.MassFlux[i], FluidObject);

					
					//========== now also calculate the heat load
					temp[1 - i] = ((double)TPout.OutletTemp[1 - i] + (double)TPout.InletTemp[1 - i]) / 2;
					cps[1 - i] = FluidObject[1 - i].SpecificHeat(temp[1 - i]);
				}
			}
			for (int i = 0; i < 2; i++)
			{
				if (TPout.HeatLoadSet && TPout.InletTempSet[i] && !TPout.InletTempSet[1 - i] && TPout.OutletTempSet[i]
					&& TPout.OutletTempSet[1-i] && !TPout.MassFluxSet[i] && TPout.MassFluxSet[1 - i])	// i-th mass flow is given we can calculate temperature
				{
					temp[i] = ((double)TPout.OutletTemp[i] + (double)TPout.InletTemp[i]) / 2;
					cps[i] = FluidObject[i].SpecificHeat(temp[i]);
					// Same as the block above, except side 1-i lacks its inlet rather than its
					// outlet.
					TPout.MassFlux[i] = (double)TPout.HeatLoad / cps[i] / Math.Abs((double)TPout.OutletTemp[i] - TPout.InletTemp[i]);
					DX_TempSet(1 - i, ref  TPout.InletTemp[1 - i], (double)TPout.OutletTemp[1 - i],
						 TPout.InletTemp[i], (double)TPout.OutletTemp[i], TPout.MassFlux[1 - i], TPout.MassFlux[i], FluidObject);

					
					//========== now also calculate the heat load
					temp[1 - i] = ((double)TPout.OutletTemp[1 - i] + (double)TPout.InletTemp[1 - i]) / 2;
					cps[1 - i] = FluidObject[1 - i].SpecificHeat(temp[1 - i]);
				}
			}


			// The pattern with both inlets and no outlets is symmetric in i, so running only i = 0
			// avoids solving it twice.
			for (int i = 0; i < 1; i++)
			{
				if (TPout.HeatLoadSet && TPout.InletTempSet[i] && TPout.InletTempSet[1 - i] && !TPout.OutletTempSet[i]
					&& !TPout.OutletTempSet[1 - i] && TPout.MassFluxSet[i] && TPout.MassFluxSet[1 - i])	// both mass flow are given
				{
					//calculate secondary output temparature
					int fctsign = TPout.InletTemp[i] > TPout.InletTemp[1-i] ? 1 : -1;
					for (int j = 0; j < 2; j++)
					{
						TPout.OutletTemp[j] = TPout.InletTemp[j];
						do 
						{
							temp[j] = ((double)TPout.OutletTemp[j] + (double)TPout.InletTemp[j]) / 2.0;
							DQ = TPout.OutletTemp[j];
							cps[j] = FluidObject[j].SpecificHeat(temp[j]);
							// Here cp holds a temperature change, load/(cp*flow), recomputed with
							// cp at the mean of inlet and outlet until the outlet moves by at most
							// 0.01.
							cp = TPout.HeatLoad / cps[j] / TPout.MassFlux[j];
							TPout.OutletTemp[j] = TPout.InletTemp[j] + cp * (2 * j - 1) * fctsign;
						} while (Math.Abs(DQ - TPout.OutletTemp[j]) > 0.01);
							
					}
				}
			}


			for (int i = 0; i < 1; i++)
			{
				if (TPout.HeatLoadSet && !TPout.InletTempSet[i] && !TPout.InletTempSet[1 - i] && TPout.OutletTempSet[i]
					&& TPout.OutletTempSet[1 - i] && TPout.MassFluxSet[i] && TPout.MassFluxSet[1 - i])	// both mass flow are given
				{
					//calculate secondary output temparature
					int fctsign = TPout.OutletTemp[i] > TPout.OutletTemp[1 - i] ? -1 : 1;
					for (int j = 0; j < 2; j++)
					{
						TPout.InletTemp[j] = TPout.OutletTemp[j];
						do
						{
							temp[j] = ((double)TPout.InletTemp[j] + (double)TPout.OutletTemp[j]) / 2.0;
							DQ = TPout.InletTemp[j];
							cps[j] = FluidObject[j].SpecificHeat(temp[j]);
							cp = TPout.HeatLoad / cps[j] / TPout.MassFlux[j];
							TPout.InletTemp[j] = TPout.OutletTemp[j] + cp * (2 * j - 1) * fctsign;
						} while (Math.Abs(DQ - TPout.InletTemp[j]) > 0.01);

					}
				}
			}

			// Both flows are unknown: each is load/(cp*|temperature change|), with cp at that
			// side's mean temperature.
			if (TPout.HeatLoadSet && TPout.InletTempSet[0] && TPout.InletTempSet[1] && TPout.OutletTempSet[0]
				&& TPout.OutletTempSet[1] && !TPout.MassFluxSet[0] && !TPout.MassFluxSet[1])
			{
				temp[0] = ((double)TPout.InletTemp[0] + (double)TPout.OutletTemp[0]) / 2;
				cps[0] = FluidObject[0].SpecificHeat(temp[0]);
				temp[1] = ((double)TPout.InletTemp[1] + (double)TPout.OutletTemp[1]) / 2;
				cps[1] = FluidObject[1].SpecificHeat(temp[1]);

				TPout.MassFlux[0] = TPout.HeatLoad / cps[0] / Math.Abs(TPout.InletTemp[0] - TPout.OutletTemp[0]);
				TPout.MassFlux[1] = TPout.HeatLoad / cps[1] / Math.Abs(TPout.OutletTemp[1] - TPout.InletTemp[1]);
			}

			for (int i = 0; i < 2; i++)
			{
				// Side i lacks its inlet and side 1-i its outlet. If InletTemp[1-i] is above
				// OutletTemp[i], side i is heated, so its inlet lies below its outlet, and side
				// 1-i is cooled, so its outlet lies below its inlet; otherwise both signs flip.
				if (TPout.HeatLoadSet && !TPout.InletTempSet[i] && TPout.InletTempSet[1 - i] && TPout.OutletTempSet[i]
					&& !TPout.OutletTempSet[1 - i] && TPout.MassFluxSet[i] && TPout.MassFluxSet[1 - i])	// both mass flow are given
				{
					//calculate secondary output temparature
					TPout.InletTemp[i] = TPout.OutletTemp[i];
					do
					{
						temp[i] = ((double)TPout.OutletTemp[i] + (double)TPout.InletTemp[i]) / 2.0;
						DQ = TPout.InletTemp[i];
						cp = FluidObject[i].SpecificHeat(temp[i]);
						cp = TPout.HeatLoad / cp / TPout.MassFlux[i];
						TPout.InletTemp[i] = (double)TPout.InletTemp[1 - i] > TPout.OutletTemp[i] ? TPout.OutletTemp[i] - cp : TPout.OutletTemp[i] + cp;
					} while (Math.Abs(DQ - TPout.InletTemp[i]) > 0.01) ;

					temp[i] = ((double)TPout.OutletTemp[i] + (double)TPout.InletTemp[i]) / 2.0;
					TPout.OutletTemp[1 - i] = TPout.InletTemp[1 - i];
					do
					{
						temp[1 - i] = ((double)TPout.OutletTemp[1 - i] + (double)TPout.InletTemp[1 - i]) / 2.0;
						DQ = TPout.OutletTemp[1 - i];
						cp = FluidObject[1 - i].SpecificHeat(temp[1 - i]);
						cp = TPout.HeatLoad / cp / TPout.MassFlux[1 - i];
						TPout.OutletTemp[1 - i] = (double)TPout.InletTemp[1 - i] > TPout.OutletTemp[i] ? TPout.InletTemp[1 - i] - cp : TPout.InletTemp[1 - i] + cp;
					} while (Math.Abs(DQ - TPout.OutletTemp[1 - i]) > 0.01) ;
				}
			}
		}


		/// <summary>
		/// Returns true to reject. Exactly five of the seven values (load, two inlets, two outlets,
		/// two flows) must be given. With the load given, a side that also has its inlet, outlet
		/// and flow is rejected, since the load would then be fixed twice.
		/// </summary>
		private static bool CheckInput(PlotFunctions.SPIndata TPout)
		{
			//================= Checking Input values
			// if heat load is given input values has to be correct;
			PlotFunctions.SPIndata TP1 = TPout;
			bool NotOk = false;
			int SetsToSet = 0;
			if (TP1.HeatLoadSet)
			{
				for (int i = 0; i < 2; i++)
					if (TP1.InletTempSet[i] && TP1.OutletTempSet[i] && TP1.MassFluxSet[i])
						NotOk = true;
			}
			for (int i = 0; i < 2; i++)
			{
				if (TP1.InletTempSet[i])
					SetsToSet++;
				if (TP1.OutletTempSet[i])
					++SetsToSet;
				if (TP1.MassFluxSet[i])
					++SetsToSet;
			}
			if (TP1.HeatLoadSet)
				++SetsToSet;

			//There has to be atleast 5 given input before we can make a consistency of all paramers
			if (SetsToSet < 5)
				NotOk = true;
			if (SetsToSet > 5)
				NotOk = true;
			//============================
			return NotOk;
		}
	}
}
